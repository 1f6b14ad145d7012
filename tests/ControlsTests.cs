// The touch shooter controls (FPSInputController, TouchScreenVal, FPSController, GunHanddle).
using UnityEngine;
using Xunit;

/// <summary>
/// Plays level 3 by touch: a drag turns the sniper, the fire button counts shots and kills, and the
/// zoom button toggles the field of view on release. Touches are ignored while paused, for a moment
/// after resuming, and once the game is over.
/// </summary>
public class ControlsTests : Play
{
    /// <summary>
    /// The level is saved before play is pressed, so play starts on level 3; the input lines then
    /// run inside the level.
    /// </summary>
    static void PlayLevel3(params string[] input)
    {
        Start("Game");
        Save("selectedLevel", 3);
        Do("press btnPlay");
        Do(input);
    }

    [Fact]
    public void DragAimsTheShootButtonFiresAndAHitEnemyCountsAKill()
    {
        PlayLevel3("touch 600 300", "drag 826 300", "release");
        // A 226-pixel drag to the right turns the sniper to a yaw between 10.9 and 11.7 degrees.
        Assert.InRange(GameObject.Find("Sniper").transform.eulerAngles.y, 10.9f, 11.7f);
        Do("touch 1100 450", "release");
        Assert.Equal(1, Global.totalKill);
        Assert.Equal(1, Global.totalBulletShot);
        Assert.True(Global.isBulletFired);
        Assert.False(Shown("Enemy2"));
        Assert.True(Shown("Enemy1"));
        // Enemy2 is gone, so a second shot at the same point counts a shot but no kill.
        Do("touch 1100 450", "release");
        Assert.Equal(new[] { 1, 2 }, new[] { Global.totalKill, Global.totalBulletShot });
        var sniper = GameObject.Find("Sniper").transform;
        var before = sniper.position;
        // Holding the touch at 128,400 for a second moves the sniper more than two units.
        Do("touch 128 400", "wait 1", "release");
        Assert.True((sniper.position - before).magnitude > 2);
    }

    [Fact]
    public void ZoomTogglesOnRelease()
    {
        PlayLevel3("touch 1180 260");
        var view = GameObject.Find("Sniper").GetComponent<Camera>();
        Assert.Equal(60, view.fieldOfView);
        Do("release");
        Assert.Equal(20, view.fieldOfView);
        Do("touch 1180 260", "release");
        Assert.Equal(60, view.fieldOfView);
    }

    [Fact]
    public void NoInputWhilePausedNorForAFifthOfASecondAfterAndNoButtonsDrawn()
    {
        PlayLevel3("esc");
        Assert.False(Drawn("shoot"));
        Do("touch 1100 450", "release", "esc");
        Assert.True(Drawn("shoot"));
        // This shot comes right after resuming and fires nothing; the same touch 0.2 seconds later
        // fires.
        Do("touch 1100 450", "release");
        Assert.Equal(0, Global.totalBulletShot);
        Do("wait 0.2", "touch 1100 450", "release");
        Assert.Equal(1, Global.totalBulletShot);
    }

    [Fact]
    public void NoInputOnceTheGameIsOver()
    {
        // An enemy reaching the finish ends the game before the touch.
        PlayLevel3("enter Finish AI", "touch 1100 450", "release");
        Assert.Equal(0, Global.totalBulletShot);
        Assert.False(Drawn("shoot"));
    }
}
