/*
 * Checks the title, menu, shot choice and upgrade shop through typed commands, reading scene
 * numbers and texts from the show command and levels from PlayerPrefs. The scene prefixes asserted
 * here give 0 for the title, 1 the menu, 2 the game and 3 the shop. The shop tests trace rising
 * costs, caps and debug buttons through the saved Power, and the last test only inspects the ad
 * library's types by reflection.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The title, the menu, the special-shot choice, the upgrade shop and its debug buttons.</summary>
public class MenuTests
{
    [Fact]
    public void TitleSetsUpTheWindowStartsTheMenuAndEscapeQuits()
    {
        using var play = new Play();
        play.Frames(1);
        // The title's first frame sets a 540 × 960 window, not full screen, with the cursor
        // confined.
        Assert.Equal((540, 960, false, CursorLockMode.Confined), (Screen.width, Screen.height, Screen.fullScreen, Cursor.lockState));
        play.Do("click MainMenu StartGame", "frames 1");
        Assert.StartsWith("scene 1,", play.Do("show"));
        // Loads the title straight back, where Escape requests quit.
        Engine.Load(0);
        play.Do("key Escape", "frames 1");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuStartsTheGameOpensTheShopAndEscapeGoesBackToTheTitle()
    {
        using var play = new Play();
        play.Do("click MainMenu StartGame", "frames 1", "click StartButton UpgradeMenu", "frames 1");
        Assert.StartsWith("scene 3,", play.Do("show"));
        // Escape in the shop leads to the menu, whose StartGame opens scene 2 with the player.
        play.Do("key Escape", "frames 1", "click StartButton StartGame", "frames 2");
        Assert.StartsWith("scene 2,", play.Do("show"));
        Assert.NotNull(GameObject.Find("Player(Clone)"));
        Engine.Load(1);
        play.Do("key Escape", "frames 1");
        // Escape in the menu returns to the title without quitting.
        Assert.StartsWith("scene 0,", play.Do("show"));
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void ChosenShotIsPreviewedAndFiredByFire2()
    {
        using var play = new Play();
        // Shot2 previews Bullet3 and Shot1 Bullet2.
        play.Do("click Shot2 ShotSelect", "frames 1");
        Assert.Contains("selected shot: Bullet3\n", play.Do("show"));
        play.Do("click Shot1 ShotSelect", "frames 1");
        Assert.Contains("selected shot: Bullet2\n", play.Do("show"));
        play.Do("click Shot2 ShotSelect");
        play.StartGame();
        // A full gauge of 30 with nothing saved; Fire2 spends all of it on Bullet3 alone.
        Play.Player.specialattack = 30;
        play.Do("fire2 on", "frames 1");
        Assert.NotNull(GameObject.Find("Bullet3(Clone)"));
        Assert.Null(GameObject.Find("Bullet2(Clone)"));
        Assert.Equal(0, Play.Player.specialattack);
    }

    /// <summary>
    /// Title, menu, shop, then two frames so the shop's texts are set.
    /// </summary>
    static void EnterShop(Play play) => play.Do("click MainMenu StartGame", "frames 1", "click StartButton UpgradeMenu", "frames 2");

    [Fact]
    public void UpgradesSpendPowerAtTheirRisingCostUpToTheirCaps()
    {
        using var play = new Play();
        EnterShop(play);
        // With no Power the button changes nothing.
        play.Do("click HPUpgrade HPUpgradeButton", "frames 1");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("HpUp"), PlayerPrefs.GetInt("Power")));

        // One GetMoney gives 10000. Shown costs rise by 1000, 2000 and 3000 per level: HP 1000 +
        // 2000, move 2000 and cooldown 3000 spend 8000, and the 2000 left cannot pay cooldown's
        // 6000, so CoolUp stays 1.
        play.Do("click Debug GetMoney", "frames 1", "click HPUpgrade HPUpgradeButton", "frames 1",
            "click HPUpgrade HPUpgradeButton", "frames 1", "click MoveSpeedUpgrade MoveSpeedUpgradeButton", "frames 1",
            "click CoolUpgrade CoolUpgradeButton", "frames 1", "click CoolUpgrade CoolUpgradeButton", "frames 1");
        Assert.Equal((2, 1, 1, 2000), (PlayerPrefs.GetInt("HpUp"), PlayerPrefs.GetInt("MoveUp"), PlayerPrefs.GetInt("CoolUp"), PlayerPrefs.GetInt("Power")));
        var screen = play.Do("show");
        Assert.Contains("text Text_HPUP: HP UPGRADE 2 / 40\ntext Text_HPUPDESC: HP + 4 | COST : POWER 3000\n", screen);
        Assert.Contains("text Text_MOVEUP: MOVE SPEED UPGRADE 1 / 5\ntext Text_MOVEUPDESC: MOVE SPEED + 20% | COST : POWER 4000\n", screen);
        Assert.Contains("text Text_CoolUP: SP COOLDOWN UPGRADE 1 / 5\ntext Text_CoolUPDESC: SP COOLDOWN - 2 | COST : POWER 6000\n", screen);
        Assert.Contains("text PowerText: POWER : 2000\n", screen);

        PlayerPrefs.SetInt("CoolUp", 5);
        PlayerPrefs.SetInt("Power", 100000);
        // CoolUp at its cap of 5 refuses even with 100000 Power.
        play.Do("frames 1", "click CoolUpgrade CoolUpgradeButton", "frames 1", "click StartButton MainMenu", "frames 1");
        Assert.Equal((5, 100000), (PlayerPrefs.GetInt("CoolUp"), PlayerPrefs.GetInt("Power")));
        Assert.StartsWith("scene 1,", play.Do("show"));
        play.Do("click StartButton UpgradeMenu", "frames 2");
        // HP 10 + 2 × 2 = 14, move +1, cooldown 30 - 5 × 2 = 20.
        Assert.Contains("text Stat: STAT | HP : 14 | ATTACK SPEED +0 | MOVE SPEED +1 | SP COOLDOWN :20\n", play.Do("show"));
    }

    [Fact]
    public void DebugButtonsAddPowerAndResetTheLevels()
    {
        using var play = new Play();
        EnterShop(play);
        foreach (var key in new[] { "HpUp", "MoveUp", "ASUP", "CoolUp" }) PlayerPrefs.SetInt(key, 3);
        // Two GetMoney give 20000; ResetStat zeroes all four levels and leaves Power.
        play.Do("click Debug GetMoney", "click Debug GetMoney", "click Debug ResetStat", "frames 1");
        Assert.Contains("prefs: ASUP=0, CoolUp=0, HpUp=0, MoveUp=0, Power=20000\n", play.Do("show"));
    }

    [Fact]
    public void AdTypesServeTheAdInterfaces()
    {
        // Reflection on the Google Mobile Ads types: LoadAd's first parameter is an AdRequest and
        // OnAdFailedToLoad carries AdFailedToLoadEventArgs.
        var load = typeof(GoogleMobileAds.Common.IAdLoaderClient).GetMethod("LoadAd");
        Assert.Equal(typeof(GoogleMobileAds.Api.AdRequest), load.GetParameters()[0].ParameterType);
        Assert.Equal(typeof(EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>),
            typeof(GoogleMobileAds.Common.IAdLoaderClient).GetEvent("OnAdFailedToLoad").EventHandlerType);
    }
}
