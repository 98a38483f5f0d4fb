using UnityEngine;

public class SelectShot : MonoBehaviour
{
    public GameObject player;
    public Player playerscript;
    public GameObject shot1;
    public GameObject shot2;
    private void Awake()
    {
        playerscript = player.GetComponent<Player>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The button's own GameObject name picks the shot. Any name other than "Shot1" or "Shot2"
    /// makes it do nothing.
    /// </summary>
    public void ShotSelect()
    {
        if (name == "Shot1")
            playerscript.bulletlist[1] = shot1;
        else if (name == "Shot2")
            playerscript.bulletlist[1] = shot2;

    }
}
