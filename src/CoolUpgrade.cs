/*
 * A shop upgrade for special-attack cooldown, with its level saved in PlayerPrefs under CoolUp and
 * paid for from the saved Power total. Update refreshes the cost and labels every frame, and the
 * button spends Power and raises the level up to a cap of five.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolUpgrade : MonoBehaviour
{
    Text CoolUpgradeText;
    Text CoolUpgradeDescText;
    int CoolUpgradeCost;
    int CoolUpgradeMax = 5;
    void Awake()
    {

    }
    void Start()
    {
        CoolUpgradeText = GameObject.Find("Text_CoolUP").GetComponent<Text>();
        CoolUpgradeDescText = GameObject.Find("Text_CoolUPDESC").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: at level 2 the next level costs (2 + 1) * 3000 = 9000 Power.
        CoolUpgradeCost = (PlayerPrefs.GetInt("CoolUp", 0) + 1) * 3000;

        CoolUpgradeText.text = "SP COOLDOWN UPGRADE " + PlayerPrefs.GetInt("CoolUp", 0) + " / " + CoolUpgradeMax;
        CoolUpgradeDescText.text = "SP COOLDOWN - " + PlayerPrefs.GetInt("CoolUp", 0) * 2 + "\nCOST : POWER " + CoolUpgradeCost;
    }

    public void CoolUpgradeButton()
    {
        if (PlayerPrefs.GetInt("Power", 0) >= CoolUpgradeCost && PlayerPrefs.GetInt("CoolUp", 0) < CoolUpgradeMax)
        {
            PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 0) - CoolUpgradeCost);
            PlayerPrefs.SetInt("CoolUp", PlayerPrefs.GetInt("CoolUp", 0) + 1);
        }
    }

}
