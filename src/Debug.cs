using UnityEngine;

public class Debug : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetMoney()
    {
        // Adds 10000 Power to the saved total.
        PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 0) + 10000);
    }

    public void ResetStat()
    {
        // Resets the upgrade levels to 0 but does not refund the Power that was spent on them.
        PlayerPrefs.SetInt("HpUp", 0);
        PlayerPrefs.SetInt("MoveUp", 0);
        PlayerPrefs.SetInt("ASUP", 0);
        PlayerPrefs.SetInt("CoolUp", 0);
    }
}
