using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the Player does (its scenes, the shipped data, a preferences file of the
/// test's own) and runs its frames; `Do` and `Look` are the Player's typed commands.
/// </summary>
static class GameRun
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
        return dir.FullName;
    }

    /// <summary>
    /// A new start; fresh wipes the saved preferences first (a first start).
    /// </summary>
    public static void Start(bool fresh, bool stageEditor = false)
    {
        Resources.Folder = Path.Combine(Root, "001_CompleteProject", "Resources");
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        if (fresh) File.Delete(PlayerPrefs.FilePath);
        PlayerPrefs.Reload();
        Scenes.Register(stageEditor);
        SceneManager.Open("dcm");
    }

    /// <summary>
    /// Runs frames until the condition holds (true) or the seconds pass (false); real time passes
    /// too, for the network.
    /// </summary>
    public static bool RunUntil(Func<bool> done, float seconds)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < until)
        {
            Engine.Frame(Program.FrameTime);
            if (done()) return true;
            System.Threading.Thread.Sleep(1);
        }
        return false;
    }

    public static string Look()
    {
        var output = new StringWriter();
        new PlayerConsole(output).Run("look");
        return output.ToString();
    }

    public static string Do(string line)
    {
        var output = new StringWriter();
        new PlayerConsole(output).Run(line);
        return output.ToString();
    }
}
