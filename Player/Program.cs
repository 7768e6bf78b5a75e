using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds scene "dcm" (or, with "StageEditor", the same with the stage editor flag),
/// runs frames at about 60 a second, and between frames carries out the user's typed lines (see
/// Console.cs).
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60;

    public static int Main(string[] args)
    {
        bool stageEditor = Array.IndexOf(args, "StageEditor") >= 0;
        Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        Scenes.Register(stageEditor);
        SceneManager.Open("dcm");

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = System.Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        var console = new PlayerConsole(System.Console.Out);
        var clock = Stopwatch.StartNew();
        long frames = 0;
        while (!Application.QuitRequested && !console.Quit)
        {
            if (console.Idle)
            {
                string line;
                if (lines.TryTake(out line)) console.Run(line);
                else if (lines.IsCompleted) break;
            }
            Engine.Frame(FrameTime);
            ++frames;
            int ahead = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
        return 0;
    }
}
