// The title menu and the chase camera.
using UnityEngine;
using Xunit;

/// <summary>
/// Clicks through the Title scene's music, sound, start and quit buttons. It checks the plain prefs
/// and the helicopter audio they drive, and times the chase camera in the Game scene.
/// </summary>
public class TitleTests : Play
{
    [Fact]
    public void MusicAndSoundButtonsFlipSavedFlagsAndTheHelicoptersFollowMusic()
    {
        // Both buttons save False, and the helicopters' audio turns off with the music; musicOff
        // turns it back on and saves True.
        Start("Title", "click musicOn", "click texSoundOn");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.False(GameObject.Find("Apache").audio.enabled);
        Assert.False(GameObject.Find("apache5").audio.enabled);
        Do("click musicOff");
        Assert.True(GameObject.Find("apache1").audio.enabled);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
    }

    [Fact]
    public void AStoredValueOtherThanFalseBecomesTrue()
    {
        // The odd value is saved before the first frame, which rewrites it and the sound flag as
        // True.
        Scenes.Start("Title");
        PlayerPrefs.SetString("MusicOn", "off");
        Host.Frame();
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void StartShowsTheIndicatorAndLoadsLevelOne()
    {
        Start("Title", "click start");
        Assert.True(Heard("loading indicator shown"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EscapeOpensTheQuitConfirmationWhoseButtonsQuitOrClose()
    {
        // Escape swaps the start button for the quit confirmation. A tap at 800,430 closes it, and
        // one at 400,430 quits.
        Start("Title", "esc");
        Assert.True(Drawn("texQuit"));
        Assert.False(Drawn("start"));
        Do("tap 800 430");
        Assert.False(menu.isQuit);
        Assert.True(Drawn("start"));
        Do("esc", "tap 400 430");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void ChaseCameraSpeedsUpThenTrailsBehindTheTarget()
    {
        Start("Game");
        var camera = GameObject.Find("ChaseCamera").transform;
        var target = GameObject.FindWithTag("AI").transform;
        // Distance on the ground only, leaving height out.
        float Flat() => new Vector3(target.position.x - camera.position.x, 0, target.position.z - camera.position.z).magnitude;
        float start = Flat();
        Do("wait 1");
        // The camera closes 8 to 11 units in the first second, and over three seconds more than
        // three times that, so it speeds up.
        float first = start - Flat();
        Do("wait 2");
        Assert.InRange(first, 8, 11);
        Assert.True(start - Flat() > 3 * first);
        Do("wait 10");
        // After 13 seconds it rests at x 50, z 90, about 5 high, facing a yaw near 0.
        Assert.InRange(camera.position.x, 49.9f, 50.1f);
        Assert.InRange(camera.position.z, 89.9f, 90.1f);
        Assert.InRange(camera.position.y, 4.5f, 5.5f);
        Assert.InRange(camera.eulerAngles.y, 0, 1);
    }
}
