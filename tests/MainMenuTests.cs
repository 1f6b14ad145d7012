// The main menu, its weapon menu and ManuManger (scene "Game").
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Presses through the main menu of the Game scene: play, the settings toggles saved to prefs, the
/// quit dialog, animation events, restart, and buying and upgrading guns with saved coins. The
/// interstitials on play and on quit are counted.
/// </summary>
public class MainMenuTests : Play
{
    /// <summary>
    /// Reads the Text of the object at a Parent/Child path. It throws if nothing is found there.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    [Fact]
    public void PlayStartsPlayThroughManuMangerAndRemovesTheMenu()
    {
        Start("Game");
        // The menu is found by its clone name.
        Assert.True(Shown("MainMenu(Clone)"));
        Assert.False(Shown("GamePlay"));
        Do("press btnPlay");
        Assert.False(Shown("MainMenu(Clone)"));
        Assert.True(Shown("GamePlay"));
        Assert.True(GameObject.Find("LevelHandler").GetComponent<levelHandler>().enabled);
        // Play also keeps the screen from sleeping.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void SettingsTogglesAreSavedAndShown()
    {
        // One press of each toggle turns sound off and control to tilt. Both are saved, and sound
        // off pauses the listener.
        Start("Game", "press btnSettings", "press btnToggleSound", "press btnToggleControl");
        Assert.Equal("OFF", Text("SettingsMenu/txtSoundStatus"));
        Assert.Equal("TILT", Text("SettingsMenu/txtControllStatus"));
        Assert.Equal(new[] { "False", "tilt" }, new[] { Saved("MusicOn"), Saved("ControlStatus") });
        Assert.True(AudioListener.pause);
        // After a reload the label still reads OFF, so it comes from the saved value.
        Load("Game");
        Do("press btnSettings");
        Assert.Equal("OFF", Text("SettingsMenu/txtSoundStatus"));
        // A second press flips each back: sound ON and control Steering Wheel.
        Do("press btnToggleSound", "press btnToggleControl");
        Assert.Equal("ON", Text("SettingsMenu/txtSoundStatus"));
        Assert.Equal("Steering Wheel", Text("SettingsMenu/txtControllStatus"));
        Do("press Cridet", "press BackSetting", "press btnCloseSetting", "press BtnHelp");
        Assert.True(Shown("HelpPanel"));
        // More games and rate us each open their link.
        Do("press BtnHelpBack", "press btnMoreGame", "press rateUs");
        Assert.True(Heard("open URL: " + Global.MoreappsLink));
        Assert.True(Heard("open URL: " + Global.MarkeetLink));
    }

    [Fact]
    public void QuitDialogOpensFromTheButtonAndEscapeAndEscapeClosesIt()
    {
        Start("Game", "press btnQuit");
        Assert.True(Shown("QuiteMenu"));
        Assert.False(Shown("FirstMenu"));
        // Escape closes the open dialog; the next escape opens it again.
        Do("esc");
        Assert.False(Shown("QuiteMenu"));
        Do("esc", "press btnNoQuite");
        Assert.True(Shown("FirstMenu"));
        // By the time Yes quits, one AdMob and two StartApp interstitials have shown and the end
        // counter is saved as 4.
        Do("esc", "press btnYesQuite");
        Assert.True(Host.HasQuit);
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        Assert.Equal(2, Count("ad: StartApp interstitial"));
        Assert.Equal("4", Saved("menuIntertitialOnEndShown"));
    }

    [Fact]
    public void AnimationEventsStopTheirAnimations()
    {
        // The upgrade event sets the animator's upgarde flag, and the stop events clear it.
        Start("Game", "press btnGuns", "event Upgardebtn");
        Assert.True(GameObject.Find("GunSelection").GetComponent<Animator>().GetBool("upgarde"));
        Do("event StopUpgardeanim", "event animStopGunDetail");
        Assert.False(GameObject.Find("GunSelection").GetComponent<Animator>().GetBool("upgarde"));
        // The settings menu's deactivate event hides it and brings back the first menu.
        Do("press btnGoToMainMenu", "press btnSettings", "event animDeactivSettingMenu");
        Assert.True(Heard("animation: GunDetail playAnimation=False"));
        Assert.True(Shown("FirstMenu"));
        Assert.False(Shown("SettingsMenu"));
    }

    [Fact]
    public void PlayInterstitialComesOnTheSecondAndThirdPlayAlternatingNetworks()
    {
        // Four plays from a fresh start show each network once, from the second and third play.
        // The play counter is saved as 5 and the on-start counter as 4.
        Start("Game");
        for (int play = 1; play <= 4; play++)
        {
            Load("Game");
            Do("press btnPlay");
            Assert.Equal(play >= 2 ? 1 : 0, Count("ad: AdMob interstitial"));
            Assert.Equal(play >= 3 ? 1 : 0, Count("ad: StartApp interstitial"));
        }
        Assert.Equal(new[] { "5", "4" }, new[] { Saved("menuIntertitialShown"), Saved("menuIntertitialOnStartShown") });
    }

    [Fact]
    public void RestartGoesStraightIntoPlay()
    {
        // Restart from the pause menu, given 0.4 seconds to reload, enters play without the menu.
        // The restart flag is cleared again, the listener is unpaused, and two click sounds are
        // heard.
        Start("Game", "press btnPlay", "esc", "press btnRestart", "wait 0.4");
        Assert.False(Global.restartLevel);
        Assert.False(Shown("MainMenu(Clone)"));
        Assert.True(Shown("GamePlay"));
        Assert.True(Shown("Sniper"));
        Assert.Equal(2, Count("sound: click"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void WeaponMenuBuysAndUpgradesWithCoinsOrOpensTheDialog()
    {
        // With no coins, buy and start on the unbought gun both open the dialog.
        Start("Game", "press btnGuns", "press Gun1", "press btnBuy");
        Assert.True(Shown("DaligBox"));
        Do("press btnBack", "press btnStart");
        Assert.True(Shown("DaligBox"));
        Do("press btnBack");
        // 1700 coins pay for the gun and its first upgrade and leave 100.
        Save("totalCoins", 1700);
        Do("press btnBuy", "press btnUpgrade");
        Assert.Equal(new[] { "true", "1", "100" }, new[] { Saved("gunBought1"), Saved("gunLevel1"), Saved("totalCoins") });
        Assert.False(Shown("DaligBox"));
        // 100 coins are not enough for the next upgrade.
        Do("press btnUpgrade");
        Assert.True(Shown("DaligBox"));
        // Playing with the gun shows the reward panel first. Continue then saves gun 1 and starts
        // play.
        Do("press btnBack", "press btnWeaponPlay");
        Assert.True(Shown("RewardPanel"));
        Do("press btnCountinue");
        Assert.Equal("1", Saved("selectedGunIndex"));
        Assert.True(Shown("GamePlay"));
        Assert.False(Shown("MainMenu(Clone)"));
    }
}
