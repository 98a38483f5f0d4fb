/*
 * Shows the move-speed upgrade level and cost each frame and spends stored Power to raise the
 * MoveUp level, up to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveSpeedUpgrade : MonoBehaviour
{
    Text MoveSpeedUpgradeText;
    Text MoveSpeedUpgradeDescText;
    int MoveSpeedUpgradeCost;
    int MoveSpeedUpgradeMax = 5;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        MoveSpeedUpgradeText = GameObject.Find("Text_MOVEUP").GetComponent<Text>();
        MoveSpeedUpgradeDescText = GameObject.Find("Text_MOVEUPDESC").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Level 0 costs 2000 and level 2 costs 6000. The shown bonus is 20% per level, which
        // matches Player's MoveBonus of 1 + level × 0.2, so level 5 doubles speed.
        MoveSpeedUpgradeCost = (PlayerPrefs.GetInt("MoveUp", 0) + 1) * 2000;
        MoveSpeedUpgradeText.text = "MOVE SPEED UPGRADE " + PlayerPrefs.GetInt("MoveUp", 0) + " / " + MoveSpeedUpgradeMax;
        MoveSpeedUpgradeDescText.text = "MOVE SPEED + " + (PlayerPrefs.GetInt("MoveUp", 0) * 20) + "%" + "\nCOST : POWER " + MoveSpeedUpgradeCost;
    }
    public void MoveSpeedUpgradeButton()
    {
        // Both Power and the level cap must allow the purchase. Otherwise nothing changes.
        if (PlayerPrefs.GetInt("Power", 0) >= MoveSpeedUpgradeCost && PlayerPrefs.GetInt("MoveUp", 0) < MoveSpeedUpgradeMax)
        {
            PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power", 0) - MoveSpeedUpgradeCost);
            PlayerPrefs.SetInt("MoveUp", PlayerPrefs.GetInt("MoveUp", 0) + 1);
        }
    }
}
