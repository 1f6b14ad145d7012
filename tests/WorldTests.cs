// The world's scripts: triggers, walkers, the HUD, the rock trap, menu music, the intro's end,
// the gear button, and the secure prefs that the game saves through.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Sends objects into the world's triggers and checks the outcome. It covers the finish, the lap
/// line, walker spawns, the HUD alert, the rock trap, the menu music delay, the intro's end or
/// skip, the gear button, and the secure prefs.
/// </summary>
public class WorldTests : Play
{
    /// <summary>
    /// Counts live objects named after a prefab with the (Clone) suffix.
    /// </summary>
    static int Clones(string name) => Host.Live().Count(go => go.name == name + "(Clone)");

    [Fact]
    public void PlayerAtTheFinishWinsAndTheListsAreShownAndHidden()
    {
        // The player at the finish wins, shows the flag and hides the arrow.
        Start("Game", "press btnPlay", "enter Finish IntroCar");
        Assert.True(Global.isSuccess);
        Assert.True(Shown("FinishFlag"));
        Assert.False(Shown("FinishArrow"));
    }

    [Fact]
    public void LapTriggerCountsToTheTargetLap()
    {
        Start("Game", "press btnPlay");
        // A show/hide trigger whose Start runs after the lap line's leaves the lap target alone.
        new GameObject("Checkpoint").AddComponent<GameSucess>().colliderControl = true;
        // Two crossings against a target of 3 laps count two without a win; the third wins.
        Do("enter LapLine Player", "enter LapLine Player");
        Assert.Equal(3, Global.targetLap);
        Assert.Equal(2, Global.totalLap);
        Assert.False(Global.isSuccess);
        Do("enter LapLine Player");
        Assert.True(Global.isSuccess);
    }

    [Fact]
    public void AnEnemyAtTheFinishFirstEndsTheGameAndThePlayerCanNoLongerWin()
    {
        // Once the AI finishes first, the player's finish no longer sets success.
        Start("Game", "press btnPlay", "enter Finish AI", "enter Finish Player");
        Assert.True(Global.isGameOver);
        Assert.False(Global.isSuccess);
        Assert.True(Shown("FinishFlag"));
    }

    [Fact]
    public void AWalkerComesEveryFiveSecondsWalkingItsRouteUntilSuccess()
    {
        // No walker at 4.9 seconds, one by 5.1, already patrolling.
        Start("Game", "wait 4.9");
        Assert.Equal(0, Clones("Walker"));
        Do("wait 0.2");
        var walker = GameObject.Find("Walker(Clone)");
        Assert.True(walker.GetComponent<PatrolBehavior>().enabled);
        Do("wait 1");
        // One second of walking puts it between z 31 and 32.
        Assert.InRange(walker.transform.position.z, 31, 32);
        // Twelve seconds after the success, two walker clones exist.
        Do("press btnPlay", "touch 1100 450", "release", "wait 12");
        Assert.Equal(2, Clones("Walker"));
    }

    [Fact]
    public void HudShowsTheLevelAndTheAlertUntilTheCarIsAttacked()
    {
        Start("Game", "press btnPlay", "press btnSkip");
        // The HUD labels read LEVEL and the level number 1.
        Assert.Equal("LEVEL", GameObject.Find("GameOn(Clone)/LapText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("1", GameObject.Find("GameOn(Clone)/LevelNumber").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Shown("GameOn(Clone)/AlertPanel") && Shown("Arrow"));
        // The attack flag is set directly; within 0.1 seconds the fire text replaces the alert and
        // the arrow.
        Global.attckOncar = true;
        Do("wait 0.1");
        Assert.True(Shown("GameOn(Clone)/FireText"));
        Assert.False(Shown("GameOn(Clone)/AlertPanel") || Shown("Arrow"));
    }

    [Fact]
    public void ThePlayerEnteringTheTrapDropsTheRock()
    {
        // Entering the trap turns on the rock's gravity, and a second later it is below height 16.
        Start("Game", "enter RockTrap IntroCar", "wait 1");
        var rock = GameObject.Find("Rock");
        Assert.True(rock.rigidbody.useGravity);
        Assert.True(rock.transform.position.y < 16);
    }

    [Fact]
    public void MenuMusicStartsAfterThreeSecondsLooping()
    {
        Start("Game");
        // The music plays on the source it is given, here on another object.
        GameObject.Find("MenuSound").GetComponent<SoundControlerMenu>().audioSource = new GameObject("Speaker").AddComponent<AudioSource>();
        // Nothing plays at 2.9 seconds; by 3.1 the looping music is heard.
        Do("wait 2.9");
        Assert.False(Heard("sound: menu music (looping)"));
        Do("wait 0.2");
        Assert.True(Heard("sound: menu music (looping)"));
    }

    [Fact]
    public void ReachingTheIntroEndStartsPlayWithTheCarAndRemovesTheIntro()
    {
        // Reaching the intro's end spawns one player car, starts the timer at full health and
        // removes the intro objects and the AI cars. It also saves that the first time is over.
        Start("Game", "press btnPlay", "enter IntroEnd IntroCar");
        Assert.True(Shown("GameOn(Clone)") && Shown("HealthBar"));
        Assert.Equal(1, Clones("PlayerCar"));
        Assert.True(Global.useTimer);
        Assert.Equal(100, Global.playerHealth);
        Assert.Empty(GameObject.FindGameObjectsWithTag("AI_Car"));
        Assert.False(Shown("btnSkip") || Shown("IntroCar") || Shown("IntroPoint") || Shown("Checkpoints"));
        Assert.Equal("false", Saved("isfirstTime"));
    }

    [Fact]
    public void SkipStartsPlayTooAndShowsTheSkipObjects()
    {
        // Skip also starts play but keeps the checkpoints and the intro car, and saves nothing
        // about the first time.
        Start("Game", "press btnPlay", "press btnSkip");
        Assert.True(Shown("GameOn(Clone)") && Shown("Checkpoints") && Shown("IntroCar"));
        Assert.Equal(1, Clones("PlayerCar"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("AI_Car"));
        Assert.False(Shown("btnSkip"));
        Assert.Null(Saved("isfirstTime"));
        // A later trigger at the intro's end spawns no second car and keeps the intro car.
        Do("enter IntroEnd IntroCar");
        Assert.Equal(1, Clones("PlayerCar"));
        Assert.True(Shown("IntroCar"));
    }

    [Fact]
    public void GearButtonSwitchesReverseAndItsPicture()
    {
        // Each click flips reverse and the picture drawn for it.
        Start("Game", "click gear forward");
        Assert.True(GameObject.Find("Car").GetComponent<jCar>().geri);
        Assert.True(Drawn("gear reverse"));
        Do("click gear reverse");
        Assert.False(GameObject.Find("Car").GetComponent<jCar>().geri);
    }

    [Fact]
    public void SecurePrefsKeepAValueApartFromThePlainKeyAndOtherPasswords()
    {
        Start("Title");
        Save("MusicOn", "False");
        // The secure value is kept apart from the plain MusicOn, which the title scene keeps as
        // True.
        Assert.Equal("False", Saved("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        // Another password finds nothing and gives the default.
        Assert.Equal("none", SecurePlayerPrefs.GetString("MusicOn", "none", "another password"));
        // A missing key gives the string default parsed as a number.
        Assert.Equal(7, SecurePlayerPrefs.GetInt("missing", "7", Global.PASSWORD));
    }
}
