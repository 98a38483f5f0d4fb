/*
 * Shows the HP upgrade level and cost each frame and spends stored Power to raise the HpUp level,
 * up to 40.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPUpgrade : MonoBehaviour
{
    Text HpUpgradeText;
    Text HpUpgradeDescText;
    int HpUpgradeCost;
    int HpUpgradeMax = 40;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        HpUpgradeText = GameObject.Find("Text_HPUP").GetComponent<Text>();
        HpUpgradeDescText = GameObject.Find("Text_HPUPDESC").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cost grows linearly with the level: level 0 costs 1000 and level 3 costs 4000. The HP
        // shown is level × 2, the same value Player adds to its health.
        HpUpgradeCost = (PlayerPrefs.GetInt("HpUp", 0) + 1) * 1000;
        HpUpgradeText.text = "HP UPGRADE " + PlayerPrefs.GetInt("HpUp", 0) + " / " + HpUpgradeMax;
        HpUpgradeDescText.text = "HP + " + (PlayerPrefs.GetInt("HpUp", 0) * 2) + "\nCOST : POWER " + HpUpgradeCost;
    }
    public void HPUpgradeButton()
    {
        // Uses the cost computed in the last Update, and only buys below the cap.
        if (PlayerPrefs.GetInt("Power", 0) >= HpUpgradeCost && PlayerPrefs.GetInt("HpUp", 0) < HpUpgradeMax)
        {
            PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 0) - HpUpgradeCost);
            PlayerPrefs.SetInt("HpUp", PlayerPrefs.GetInt("HpUp", 0) + 1);
        }
    }
}
