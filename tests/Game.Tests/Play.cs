using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the game inside a sandbox as the player (stubs/UnityPlayer) does: its scenes and prefabs,
/// its typed commands, and saved prefs in a file of the test's own.
/// </summary>
static class Play
{
    public static string PrefsPath;

    /// <summary>Loads a scene of the player's; prefs from the given file (a new one when null).</summary>
    public static void Start(string scene, string prefsPath = null)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        Host.PlayerPrefsPath = PrefsPath;
        Host.Log = TextWriter.Null;
        Scenes.Register();
        Host.LoadScene(scene);
    }

    /// <summary>Starts scene "game" and runs frames until the start screen is up.</summary>
    public static void StartGame(string prefsPath = null)
    {
        Start(Scenes.Game, prefsPath);
        Host.Frames(5);
    }

    /// <summary>
    /// Restarts the player: the static method body of type (taking the prefs path) runs in a fresh
    /// context, as a new process would, on this test's saved prefs.
    /// </summary>
    public static void Restart(Type type, string body)
    {
        Sandbox.Run(type, body, PrefsPath);
    }

    /// <summary>Runs typed commands of the player; returns what they print.</summary>
    public static string Cmd(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
            Program.Run(line, output);
        return output.ToString();
    }

    /// <summary>The active object at a path, or null.</summary>
    public static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    /// <summary>The text of the label at a path.</summary>
    public static string Label(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }
}
