// The start: plays the Unity host's part. It starts a scene, reads a player's input a line at a time,
// runs the frames and prints what the game shows and plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any unknown command; SaveFile can be joined in here
    /// because both strings are constants.
    /// </summary>
    const string Help = @"Input, one a line (points are screen pixels from the top left of 1280x720):
  show               what the screen shows: what OnGUI drew, the buttons, texts and the game's state
  tap X Y            tap a point          click LABEL   tap the button drawn with that label
  esc                the back key         press NAME    press a uGUI button by name
  event NAME         an animation event   enter TRIGGER WHO   an object (name or tag) enters a trigger
  touch X Y | drag X Y | release          a finger on the touch screen
  where NAME         where each object whose name starts with NAME is, and its heading
  wait SECONDS       let time pass        quit
The saved game is kept in " + SaveFile + @"; delete it to start afresh.";
    /// <summary>
    /// Handed to Host.PrefsFile in Main and named in Help.
    /// </summary>
    const string SaveFile = "savegame.json";

    public static void Main(string[] args)
    {
        Host.CatchErrors = true;
        Host.Echo = line => Console.WriteLine("  " + line);
        Console.WriteLine(Help);
        Host.PrefsFile = SaveFile;
        // The first argument picks the scene by name. Without one the game opens on "Menu", which
        // is scene 0 in Scenes.Names.
        Scenes.Start(args.Length > 0 ? args[0] : "Menu");
        // One frame runs before any input is read, so the scene's start has already been played
        // when the player first types.
        Host.Frame();
        string line;
        // Stops when the host reports a quit, when input ends (ReadLine returns null), or when the
        // "quit" line is read.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            var answer = Run(line);
            // Commands that have nothing to say return "", and nothing is printed for them.
            if (answer != "") Console.WriteLine(answer);
        }
    }

    /// <summary>Plays one line of a player's input, then a frame that shows its result; returns what it has to say back.</summary>
    public static string Run(string line)
    {
        var answer = Play(line);
        // A "show" line runs no frame, so looking at the screen never lets game time pass. The
        // test is on the untrimmed line.
        if (!line.StartsWith("show")) Host.Frame();
        return answer;
    }

    static string Play(string line)
    {
        // Splits into at most two parts, the command and the rest. For example, "tap 640 360"
        // gives "tap" and "640 360".
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // Each space-separated word of the rest is read as a number in the invariant culture, and
        // a word that isn't a number gives NaN. For example, "640 x" gives [640, NaN].
        float[] n = rest.Split(' ').Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
        switch (words[0])
        {
            case "show": return Show();
            case "tap": Host.Tap(n[0], n[1]); return "";
            case "click":
                // Matches labels without regard to case, among entries whose kind ends in
                // "button". LastOrDefault makes the last entry in Host.Screen win when two share a
                // label.
                var button = Host.Screen.LastOrDefault(d => d.kind.EndsWith("button") && d.label.Equals(rest, StringComparison.OrdinalIgnoreCase));
                if (button == null) return "no button \"" + rest + "\" on the screen";
                // Taps the button's centre. For example, rect x 100, y 200, width 80, height 40 is
                // tapped at (140, 220).
                Host.Tap(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
                return "";
            case "esc": Host.Key(KeyCode.Escape); return "";
            case "press":
            // Both commands go through Host.Press; a false result means no listener matched the
            // name.
            case "event": return Host.Press(rest) ? "" : "nothing answers to \"" + rest + "\"";
            case "touch": Host.TouchDown(n[0], n[1]); return "";
            case "drag": Host.TouchMove(n[0], n[1]); return "";
            case "release": Host.TouchUp(); return "";
            case "enter":
                var names = rest.Split(' ');
                var trigger = GameObject.Find(names[0]);
                // The second word is looked up first as an object name. Failing that, it takes the
                // last live object with that tag that has a Collider. With only one word, who
                // stays null.
                var who = names.Length > 1 ? GameObject.Find(names[1]) ?? Host.Live().LastOrDefault(go => go.tag == names[1] && go.GetComponent<Collider>() != null) : null;
                if (trigger == null || who == null) return "no such trigger or object";
                return Host.Trigger(trigger, who) ? "" : names[0] + " has no trigger collider";
            case "wait": Host.Wait(n[0]); return "";
            case "where": return Where(rest);
            case "": return "";
            default: return Help;
        }
    }

    static string Show()
    {
        // Starts from what Host.Screen holds, then adds lines for each live object.
        var lines = Host.Screen.Select(d => "  " + d).ToList();
        var events = new List<string>();
        foreach (var go in Host.Live())
        {
            foreach (var text in Host.ComponentsOf<Text>(go)) lines.Add($"  text {Path(go)}: \"{text.text}\"");
            foreach (var listener in Host.ComponentsOf<HostButton>(go))
                if (listener.key == null) lines.Add("  button " + Path(go)); else events.Add(listener.key);
            // Only shown while Global.useTimer is set; Math.Ceiling rounds up, so 12.3 seconds
            // shows as 13.
            if (go.GetComponent<Timer>() is Timer timer && Global.useTimer) lines.Add($"  time left {Math.Ceiling(timer.targetTime)} s");
            if (go.GetComponent<Camera>() is Camera view) lines.Add($"  view of {go.name}: {view.fieldOfView} degrees");
        }
        // The status line appears only while GamePlay or the spawned main menu exists. Level and
        // coins are read from the saved prefs, with defaults "1" and "0".
        if (GameObject.Find("GamePlay") != null || GameObject.Find("MainMenu(Clone)") != null)
            lines.Add($"  level {SecurePlayerPrefs.GetInt("selectedLevel", "1", Global.PASSWORD)}, kills {Global.totalKill}/{Global.targetKill}, shots {Global.totalBulletShot}"
            + $", coins {SecurePlayerPrefs.GetInt("totalCoins", "0", Global.PASSWORD)}"
            + (Global.isPause ? ", paused" : "") + (Global.isGameOver ? ", game over" : "") + (Global.isSuccess ? ", mission complete" : ""));
        if (events.Count > 0) lines.Add("  animation events: " + string.Join(", ", events));
        // Distinct drops repeated lines, such as two objects with the same path and text.
        return string.Join(Environment.NewLine, lines.Distinct());
    }

    // The world a player sees: each active object whose name starts with the given one, where it is and which way it heads.
    static string Where(string name)
    {
        // The name match is case-sensitive. The heading is the y Euler angle, rounded to whole
        // degrees.
        var found = Host.Live().Where(go => go.name.StartsWith(name)).Select(go =>
            $"  {Path(go)} at {go.transform.position}, heading {Math.Round(go.transform.eulerAngles.y)} degrees").ToList();
        return found.Count > 0 ? string.Join(Environment.NewLine, found) : "no object whose name starts with \"" + name + "\"";
    }

    /// <summary>
    /// Builds the path from the root down, joined by "/", for example "GameOn/LapText".
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
}
