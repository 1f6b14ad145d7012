// Level setup (levelHandler, Timer) and the play flow (GamePlay, GamePlayMenuBtnClick).
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the levels of the Game scene. It checks each level's targets and objects, the car levels'
/// timer, and pause and resume. It also covers success, failure with its share offer, going back to
/// the menu, and how often the pause interstitial shows.
/// </summary>
public class PlayTests : Play
{
    static void PlayLevel(int level, params string[] input)
    {
        Start("Game");
        Save("selectedLevel", level);
        Do("press btnPlay");
        Do(input);
    }

    [Fact]
    public void EachLevelSetsItsKillTargetTimeAndTorqueAndShowsItsObjects()
    {
        // Kill targets cover all 20 levels; target times and torques cover levels 1 to 10 only.
        // Level 5, for example, expects 3 kills, 9 as its time and 10 as its torque.
        int[] kills = { 1, 1, 2, 1, 3, 1, 2, 1, 1, 2, 11, 11, 3, 9, 9, 8, 9, 8, 8, 5 };
        int[] times = { 23, 20, 17, 13, 9, 11, 10, 13, 13, 13 };
        int[] torques = { 6, 7, 8, 10, 10, 12, 12, 12, 12, 12 };
        for (int level = 1; level <= 20; level++)
        {
            PlayLevel(level);
            Assert.Equal(kills[level - 1], Global.targetKill);
            if (level <= 10)
            {
                Assert.Equal(times[level - 1], Global.targetTime);
                Assert.Equal(torques[level - 1], HitCarControler.MaxTorque);
                Assert.True(Shown("Sniper") && Shown("Enemy3"));
            }
            // Levels 11 to 20 run on the timer and levels 1 to 10 do not.
            Assert.Equal(level > 10, Global.useTimer);
        }
    }

    [Fact]
    public void CarLevelsSpawnTheCarWhoseTimerEndsTheGame()
    {
        PlayLevel(15);
        // The newest Player-tagged object is the spawned PlayerCar clone, which carries the timer.
        var timer = GameObject.FindWithTag("Player").GetComponent<Timer>();
        Assert.Equal("PlayerCar(Clone)", timer.gameObject.name);
        // The target of 70 is compared to one decimal place.
        Assert.Equal(70, timer.targetTime, 1);
        Assert.True(Heard("sound: clock ticking (looping)"));
        // At 69.5 seconds the game goes on; by 70.1 it is over and the ticking stops.
        Do("wait 69.5");
        Assert.False(Global.isGameOver);
        Do("wait 0.6");
        Assert.True(Global.isGameOver);
        Assert.False(timer.audioSource.isPlaying);
        // The game over screen appears 2.1 seconds later.
        Do("wait 2.1");
        Assert.True(Shown("GameOver(Clone)"));
    }

    [Fact]
    public void MusicOffMutesTheLevelAndOneBannerShows()
    {
        Start("Game");
        // Music off is saved before play, so the level starts muted.
        Save("MusicOn", "False");
        Do("press btnPlay");
        Assert.Equal(0, AudioListener.volume);
        // Exactly one banner shows, from either network.
        Assert.Equal(1, Count("ad: AdMob banner") + Count("ad: StartApp banner"));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        PlayLevel(1, "esc");
        Assert.True(Global.isPause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("GamePause(Clone)"));
        Do("esc");
        Assert.False(Global.isPause);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("GameOn(Clone)"));
        Assert.False(Shown("GamePause(Clone)"));
        // The pause button, then the ClosePause animation event, also returns to the in-game HUD.
        Do("press btnPause", "event ClosePause");
        Assert.True(Shown("GameOn(Clone)"));
    }

    [Fact]
    public void ReachingTheKillTargetShowsSuccessUnlocksAndSelectsTheNextLevel()
    {
        // Level 1 needs one kill, and one shot gives it; 2.1 seconds later the success screen
        // shows its buttons.
        PlayLevel(1, "touch 1100 450", "release", "wait 2.1");
        Assert.True(Global.isSuccess);
        Assert.True(Shown("GameSucces(Clone)/ButtonPannel"));
        Assert.False(Shown("GameSucces(Clone)/SuccessRateUsDIalog"));
        // Unlock and selection both move to level 2, and gun 1 is saved as selected.
        Assert.Equal(new[] { "2", "2", "1" }, new[] { Saved("unlockLevel"), Saved("selectedLevel"), Saved("selectedGunIndex") });
        Do("press btnNext", "wait 0.4");
        Assert.True(Shown("Sniper"));
        Assert.False(Shown("MainMenu(Clone)"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothingAndFromLevelTwoAsksForARating()
    {
        // Replaying level 2 with 5 unlocked keeps the unlock at 5 and selects level 3. From level
        // 2 on, the rate dialog shows instead of the buttons.
        Start("Game");
        Save("unlockLevel", 5);
        Save("selectedLevel", 2);
        Do("press btnPlay", "touch 1100 450", "release", "wait 2.1");
        Assert.Equal(new[] { "5", "3" }, new[] { Saved("unlockLevel"), Saved("selectedLevel") });
        Assert.True(Shown("GameSucces(Clone)/SuccessRateUsDIalog"));
        Assert.False(Shown("GameSucces(Clone)/ButtonPannel"));
        Do("press btnNotNowRate");
        Assert.True(Shown("GameSucces(Clone)/ButtonPannel"));
        // The rate flag may not be saved at all, which counts as false here.
        Assert.Equal("false", Saved("gamePlayRateUs") ?? "false");
        Load("Game");
        Save("selectedLevel", 2);
        // Rating saves the flag, opens the store link and brings the buttons back.
        Do("press btnPlay", "touch 1100 450", "release", "wait 2.1", "press btnRateus");
        Assert.Equal("true", Saved("gamePlayRateUs"));
        Assert.True(Heard("open URL: " + Global.MarkeetLink));
        Assert.True(Shown("GameSucces(Clone)/ButtonPannel"));
        Do("event RatusClose");
        Assert.True(Heard("level loaded: Game"));
    }

    [Fact]
    public void GameOverIsCountedAndTheSecondAsksToShareForCoins()
    {
        // The failure sound comes after one second. The game over screen and its sound come by 2.1
        // seconds, with the turn counter saved as 1.
        PlayLevel(1, "enter Finish AI", "wait 1");
        Assert.True(Heard("sound: mission failed"));
        Assert.False(Shown("GameOver(Clone)"));
        Do("wait 1.1");
        Assert.True(Heard("sound: game over"));
        Assert.Equal("1", Saved("gameOverTurn"));
        Do("event GameOverClose");
        // Closing reloads Game, so two loads are heard: the start and this one.
        Assert.Equal(2, Count("level loaded: Game"));
        // On the second game over the share animation is set.
        Do("press btnPlay", "enter Finish AI", "wait 2.1", "event GameOverClose");
        Assert.True(GameObject.Find("GameOver(Clone)/Share").GetComponent<Animator>().GetBool("Rateus"));
        Do("press btnShare");
        // Sharing saves 500 coins and starts an Android intent that carries the share text.
        Assert.Equal("500", Saved("totalCoins"));
        Assert.Contains(Host.Output, l => l.Contains("startActivity(android.content.Intent") && l.Contains(Global.shareText));
        Do("press btnNotNowShare");
        // Not now resets the turn counter to 0, and continue reloads the scene a third time.
        Assert.Equal("0", Saved("gameOverTurn"));
        Do("press btnContinue");
        Assert.Equal(3, Count("level loaded: Game"));
    }

    [Fact]
    public void BackToMenuClearsTheStateAndReloadsToTheMainMenu()
    {
        // Back to menu from the pause clears the pause and returns to the main menu.
        PlayLevel(1, "esc", "press btnbcMenu");
        Assert.False(Global.isPause);
        Assert.True(Shown("MainMenu(Clone)"));
        Assert.False(Shown("GamePlay"));
    }

    [Fact]
    public void PauseInterstitialComesFirstThenOnEveryThirdCount()
    {
        PlayLevel(1);
        // Three pause and resume pairs give one interstitial from each network and save both
        // counters as 4.
        for (int pause = 1; pause <= 3; pause++) Do("esc", "esc");
        Assert.Equal(1, Count("ad: StartApp interstitial"));
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        Assert.Equal(new[] { "4", "4" }, new[] { Saved("totalIntertitialShown"), Saved("totalIntertitials") });
    }
}
