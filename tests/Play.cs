// Test helper: starts one of the example's scenes and plays a player's typed input through its start.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class. Its constructor clears the game's static state; Start and Load bring
/// up a scene and run one frame. Typed input lines go through Program.Run, and the test fails on
/// any reply. The helpers then read the host's output lines, drawn labels, live objects and secure
/// prefs.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        // Sets each static field of Global except strings to zero, false or null, so one test's
        // flags and scores don't carry into the next.
        foreach (var field in typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType != typeof(string)))
            field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
        menu.isQuit = false;
    }

    protected static void Start(string scene, params string[] input)
    {
        Scenes.Start(scene);
        // One frame runs so that the scene's start-up code has run before any input.
        Host.Frame();
        Do(input);
    }

    protected static void Load(string scene)
    {
        Host.Load(scene);
        Host.Frame();
    }

    protected static void Do(params string[] input)
    {
        // An empty reply means the line was understood and done; any other text fails the test.
        foreach (var line in input) Assert.Equal("", Program.Run(line));
    }

    protected static bool Heard(string line) => Host.Output.Contains(line);
    protected static int Count(string line) => Host.Output.Count(l => l == line);
    protected static bool Drawn(string label) => Host.Screen.Any(d => d.label == label);
    protected static bool Shown(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Uses the game's password, and gives null when the key is missing.
    /// </summary>
    protected static string Saved(string key) => SecurePlayerPrefs.GetString(key, null, Global.PASSWORD);
    protected static void Save(string key, object value) => SecurePlayerPrefs.SetString(key, value.ToString(), Global.PASSWORD);
}
