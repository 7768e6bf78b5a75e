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
        PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "game-tests-prefs.txt");
        if (fresh) File.Delete(PlayerPrefs.FilePath);
        PlayerPrefs.Reload();
        // A new process starts at normal time.
        Time.timeScale = 1;
        GData.g_PlayerData = null;
        Scenes.Register(stageEditor);
        SceneManager.Open("dcm");
    }

    /// <summary>
    /// Runs frames, at most as fast as real time (as the Player does, so the network keeps up),
    /// until the condition holds (true) or the seconds pass (false).
    /// </summary>
    public static bool RunUntil(Func<bool> done, float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int frame = 1; frame <= seconds * 60; ++frame)
        {
            Engine.Frame(1f / 60);
            if (done()) return true;
            int ahead = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
        return false;
    }

    static GameServer g_Server;

    /// <summary>
    /// The game-server stand-in, in this process, on the address of the shipped server list.
    /// </summary>
    public static GameServer Server
    {
        get
        {
            if (g_Server == null) g_Server = GameServer.Start();
            return g_Server;
        }
    }

    public static string Look()
    {
        var output = new StringWriter();
        new PlayerConsole(output).Run("look");
        return output.ToString();
    }

    /// <summary>
    /// A typed line; a tap while input is blocked waits (up to 5 s) as the user would.
    /// </summary>
    public static string Do(string line)
    {
        for (int tries = 0; ; ++tries)
        {
            var output = new StringWriter();
            new PlayerConsole(output).Run(line);
            if (!output.ToString().Contains(PlayerConsole.Blocked) || tries == 50) return output.ToString();
            RunUntil(() => false, 0.1f);
        }
    }
}
