using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject player;
    public Player playerscript;
    public GameObject Selectedshot;
   
    private void Awake()
    {
      

    }

    // Start is called before the first frame update
    void Start()
    {
       playerscript = player.GetComponent<Player>();
        Selectedshot = GameObject.Find("SelectedShot");
    }

    // Update is called once per frame
    void Update()
    {
        // The preview shows whatever prefab is in bulletlist[1], so it follows SelectShot changes
        // every frame.
        Selectedshot.GetComponent<SpriteRenderer>().sprite = playerscript.bulletlist[1].GetComponent<SpriteRenderer>().sprite;
        
    }
    public void StartGame()
    {
        // Loads build index 1, the same index GameOver uses for its title button.
        SceneManager.LoadScene(1);
    }
}
