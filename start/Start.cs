using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: sets up the engine stand-in, creates the game as its first scene
/// would, runs the frames, and types each line of standard input into the developer console.
/// End of input quits the game through its own quit path.
/// </summary>
public static class Start
{
    const float frameSeconds = 1f / 60f;

    public static int Main(string[] args)
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        // Arguments: [persistent data folder] [build info type, e.g. localhost to play offline].
        string dataDir = args.Length > 0 ? args[0] : Path.Combine(baseDir, "PersistentData");
        EngineHost.Initialize(Path.Combine(baseDir, "Resources"), dataDir);

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = System.Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        // The first scene holds the game object with its inspector values; Awake runs once it is active.
        var scene = new GameObject("Game");
        scene.SetActive(false);
        Game game = scene.AddComponent<Game>();
        game.menuScene = "Menus";
        if (args.Length > 1)
            game.buildInfoType = (Game.BuildInfoType)Enum.Parse(typeof(Game.BuildInfoType), args[1]);
        scene.SetActive(true);
        var clock = Stopwatch.StartNew();
        double next = 0;
        while (!EngineHost.QuitRequested)
        {
            EngineHost.Frame(frameSeconds);
            if (game.currentState == GameState.Authenticated || clock.Elapsed.TotalSeconds > 60)
            {
                string line;
                if (lines.TryTake(out line))
                    Type(line);
                else if (lines.IsCompleted)
                    Application.Quit();
            }
            next += frameSeconds;
            double wait = next - clock.Elapsed.TotalSeconds;
            if (wait > 0)
                Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
        EngineHost.Shutdown();
        return EngineHost.ExceptionCount == 0 ? 0 : 1;
    }

    /// <summary>
    /// Opens the console when it is closed, puts the line into its input field and submits it.
    /// </summary>
    static void Type(string line)
    {
        global::Console.Show(true);
        var console = global::Console.mInstance;
        console.input.text = line;
        console.OnSubmit();
    }
}
