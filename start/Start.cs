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
    public const float frameSeconds = 1f / 60f;

    /// <summary>
    /// Arguments: [persistent data folder] [build info type, e.g. localhost to play offline].
    /// </summary>
    public static int Main(string[] args)
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string dataDir = args.Length > 0 ? args[0] : Path.Combine(baseDir, "PersistentData");
        Game game = CreateGame(Path.Combine(baseDir, "Resources"), dataDir, args.Length > 1 ? args[1] : null);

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
        // A player ends its process on quit, whatever threads the game left running.
        Environment.Exit(0);
        return 0;
    }

    /// <summary>
    /// Sets up the engine and loads the first scene: the game object with its inspector values,
    /// which wakes once it is active.
    /// </summary>
    public static Game CreateGame(string resourcesPath, string dataDir, string buildInfoType)
    {
        EngineHost.Initialize(resourcesPath, dataDir);
        var scene = new GameObject("Game");
        scene.SetActive(false);
        Game game = scene.AddComponent<Game>();
        game.menuScene = "Menus";
        if (buildInfoType != null)
            game.buildInfoType = (Game.BuildInfoType)Enum.Parse(typeof(Game.BuildInfoType), buildInfoType);
        scene.SetActive(true);
        return game;
    }

    /// <summary>
    /// Opens the console when it is closed (it starts on the next frame) or brings it back when
    /// another menu hid it, puts the line into its input field and submits it.
    /// </summary>
    public static void Type(string line)
    {
        if (global::Console.mInstance == null)
        {
            global::Console.Show(true);
            EngineHost.Frame(frameSeconds);
        }
        else if (!global::Console.mInstance.gameObject.activeInHierarchy)
        {
            Menu.Display<global::Console>();
        }
        var console = global::Console.mInstance;
        console.input.text = line;
        // As Unity does with an exception in a UI event: log it and go on.
        try
        {
            console.OnSubmit();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }
}
