/*
 * Fills a label once at start with stats worked out from saved upgrade counts; HpUp 3 shows HP 16,
 * and CoolUp 3 shows cooldown 24.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stat : MonoBehaviour
{
    public Text stat;
    void Start()
    {
        stat.text = "STAT\nHP : " + (10+PlayerPrefs.GetInt("HpUp",0)*2) + "\nATTACK SPEED +" + PlayerPrefs.GetInt("ASUP", 0) + "\nMOVE SPEED +" + PlayerPrefs.GetInt("MoveUp",0) + "\nSP COOLDOWN :" + (30 - PlayerPrefs.GetInt("CoolUp",0)*2);
    }

    void Update()
    {
        
    }
}
