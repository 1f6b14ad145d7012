// The level menu (scene "Menu").
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Menu scene by its drawn labels. It covers the mission list against the saved unlock
/// level, the sound, help and quit panels, and the interstitial counters saved on play and on quit.
/// </summary>
public class LevelMenuTests : Play
{
    [Fact]
    public void UnlockedMissionSavesTheLevelAndLoadsItsSceneWhileLockedOnesShowTheLock()
    {
        Start("Menu", "click Play", "click MISSION", "click MISSION 3");
        Assert.Equal("1", Saved("unlockLevel"));
        // The selected mission is drawn as a marked button and the others as plain buttons.
        Assert.Equal("marked button", Host.Screen.Single(d => d.label == "MISSION 3").kind);
        Assert.Equal("button", Host.Screen.Single(d => d.label == "MISSION 1").kind);
        Assert.True(Drawn("locked"));
        // Play on a locked mission loads nothing, so the loaded level stays 0.
        Do("tap 1000 440");
        Assert.Equal(0, Application.loadedLevel);
        // Mission 1 is unlocked, so play saves it as the selected level and loads scene 1.
        Do("click MISSION 1", "tap 1000 440");
        Assert.Equal("1", Saved("selectedLevel"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Heard("loading indicator shown"));
    }

    [Fact]
    public void ASavedUnlockBelowOneIsSavedBackAsOneAndAboveTheListIsClamped()
    {
        // The scene is loaded again after the 0 is saved, so its start-up reads the 0 and writes
        // it back as 1.
        Scenes.Start("Menu");
        Save("unlockLevel", 0);
        Host.Load("Menu");
        Assert.Equal("1", Saved("unlockLevel"));
        // With 99 saved, mission 20 still plays and is saved as the selected level.
        Save("unlockLevel", 99);
        Load("Menu");
        Do("click Play", "click MISSION", "click MISSION 20", "tap 1000 440");
        Assert.Equal("20", Saved("selectedLevel"));
    }

    [Fact]
    public void SoundFlipsMusicHelpCloseOnATapAndQuitOpensItsDialog()
    {
        Start("Menu", "click Play", "click SOUND", "click music on");
        Assert.Equal("False", Saved("MusicOn"));
        Assert.True(AudioListener.pause);
        Do("click Close", "click HELP");
        Assert.True(Drawn("help screen"));
        Do("tap 5 5");
        Assert.False(Drawn("help screen"));
        Do("click QUIT");
        foreach (var label in new[] { "Yes", "No", "SHARE APP", "RATE APP" }) Assert.True(Drawn(label));
        Do("click No", "esc");
        Assert.True(Drawn("Yes"));
        Do("click SHARE APP", "click RATE APP", "click Yes");
        // Sharing shows in the host output as an Android ACTION_SEND line.
        Assert.Contains(Host.Output, l => l.StartsWith("android: ") && l.Contains("ACTION_SEND"));
        Assert.True(Heard("open URL: " + Global.MarkeetLink));
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void InterstitialsOnPlayFollowTheirCounterAndOnQuitAlternate()
    {
        Start("Menu");
        // Over four plays each network shows one interstitial: one from the second play, the other
        // from the third. The counters saved end at 5 and 3.
        for (int play = 1; play <= 4; play++)
        {
            Load("Menu");
            Do("click Play", "wait 2.1");
            Assert.Equal(play >= 2 ? 1 : 0, Count("ad: StartApp interstitial"));
            Assert.Equal(play >= 3 ? 1 : 0, Count("ad: AdMob interstitial"));
        }
        Assert.Equal(new[] { "5", "3" }, new[] { Saved("menuIntertitialShown"), Saved("menuIntertitialOnStartShown") });
        // Each quit waits 1.1 seconds. The two quits together add one interstitial from each
        // network, bringing both to two.
        Do("click QUIT", "wait 1.1", "click No", "click QUIT", "wait 1.1");
        Assert.Equal(2, Count("ad: AdMob interstitial"));
        Assert.Equal(2, Count("ad: StartApp interstitial"));
        Assert.Equal("3", Saved("menuIntertitialOnEndShown"));
    }
}
