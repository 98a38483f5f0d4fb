using UnityEngine;
using UnityEngine.UI;

public class PowerText : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so upgrade purchases show at once.
        text.text = "POWER : " + PlayerPrefs.GetInt("Power", 0);
    }
}
