using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one global scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a freshly loaded scene and empty PlayerPrefs, and drives the game with the
/// example's commands, as a user does.
/// </summary>
public abstract class GameTest
{
    protected const string UI = "UI Canvas/", GAME = "UI Canvas/Page_InGame/";

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "dino-tests-prefs.txt");
        Restart();
    }

    /// <summary>Writes the PlayerPrefs file ("key=value" lines), then starts the game anew.</summary>
    protected static void Restart(params string[] prefs)
    {
        File.WriteAllLines(PlayerPrefs.path, prefs);
        Reload();
    }

    protected static void Reload()
    {
        PlayerPrefs.Reset();
        Scene.Load();
    }

    protected static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Program.Execute(command, output);
        return output.ToString();
    }

    protected static GameObject Find(string path) { return Scene.Find(path); }

    protected static T Get<T>(string path) { return Scene.Find(path).GetComponent<T>(); }
}
