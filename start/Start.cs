using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: sets up the engine stand-in, creates the game as its first scene
/// would, runs the frames, and takes each line of standard input as a player's hands: a line is typed
/// into the developer console, a line beginning with '!' is a touch. What the console shows is printed.
/// End of input quits the game through its own quit path a few seconds later.
/// </summary>
public static class Start
{
    public const float frameSeconds = 1f / 60f;

    // Frames between two lines, as a person types; seconds the game runs on after the last line.
    public const int framesBetweenLines = 10;
    public const float secondsAfterInput = 5f;
    public const float dragSeconds = 0.5f;

    static readonly HashSet<Text> shownLines = new HashSet<Text>();
    static readonly List<string> loggedLines = new List<string>();

    /// <summary>
    /// Arguments: [persistent data folder] [build info type, e.g. localhost to play offline].
    /// </summary>
    public static int Main(string[] args)
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string dataDir = args.Length > 0 ? args[0] : Path.Combine(baseDir, "PersistentData");
        Application.logMessageReceived += (text, stack, type) =>
        {
            loggedLines.Add(text);
            if (loggedLines.Count > 200)
                loggedLines.RemoveAt(0);
        };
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

        bool reachedMenus = false;
        int pause = 0;
        float quitAt = -1;
        while (!EngineHost.QuitRequested)
        {
            Step();
            reachedMenus |= game.currentState == GameState.Authenticated;
            if (reachedMenus && --pause <= 0)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    Input(line);
                    pause = framesBetweenLines;
                }
                else if (lines.IsCompleted && quitAt < 0)
                    quitAt = Time.unscaledTime + secondsAfterInput;
            }
            if (quitAt >= 0 && Time.unscaledTime >= quitAt)
                Application.Quit();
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
    /// One line of a player's input: '!tap Path', '!type Path=text', '!drag From To' and '!focus false|true'
    /// are touches; any other line is typed into the console.
    /// </summary>
    public static void Input(string line)
    {
        if (!line.StartsWith("!"))
        {
            Type(line);
            return;
        }
        string[] words = line.Substring(1).Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            switch (words[0])
            {
                case "tap":
                    Tap(Find(rest));
                    break;
                case "type":
                    int split = rest.IndexOf('=');
                    TypeInto(Find(rest.Substring(0, split)), rest.Substring(split + 1));
                    break;
                case "drag":
                    string[] ends = rest.Split(new[] { ' ' }, 2);
                    Drag(Find(ends[0]), Find(ends[1].Trim()));
                    break;
                case "focus":
                    bool focused = bool.Parse(rest);
                    if (focused)
                        EngineHost.SendApplicationPause(false);
                    EngineHost.SendApplicationFocus(focused);
                    if (!focused)
                        EngineHost.SendApplicationPause(true);
                    break;
                default:
                    UnityEngine.Debug.LogWarning("Unknown touch: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // As Unity does with an exception in a UI event: log it and go on.
            UnityEngine.Debug.LogException(e);
        }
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
            // A new console shows again what the console has shown: those lines are printed already.
            PrintConsole(false);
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

    /// <summary>
    /// The active object whose hierarchy path ends with the given path; of several, the one made last,
    /// which is drawn on top; 'Path#n' is the n-th of them in the order they were made, as a person taps the
    /// n-th tile of a row. As a person waits for a screen to show, the frames run until it is there.
    /// </summary>
    static GameObject Find(string path)
    {
        float giveUpAt = Time.unscaledTime + secondsAfterInput;
        int hash = path.LastIndexOf('#'), nth = 0;
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth))
            path = path.Substring(0, hash);
        while (true)
        {
            // The event system sends a touch in a frame, after the objects that came up in the last one have started.
            Step();
            List<GameObject> found = UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + path.Trim('/')))
                .Select(t => t.gameObject).ToList();
            if (found.Count >= Math.Max(nth, 1))
                return nth > 0 ? found[nth - 1] : found[found.Count - 1];
            if (Time.unscaledTime >= giveUpAt)
                throw new ArgumentException("Nothing to touch at " + path);
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // As the graphic raycaster does: a canvas group on the way up that blocks no raycasts lets the touch through.
    static bool BlocksRaycasts(GameObject target)
    {
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled)
            {
                if (!group.blocksRaycasts)
                    return false;
                if (group.ignoreParentGroups)
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// As Unity's event system sends an event: to the handlers on the nearest object, the target or a parent, that has one.
    /// </summary>
    static void Send<T>(GameObject target, Action<T> handle) where T : class, IEventSystemHandler
    {
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.GetComponents<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
            if (handlers.Length > 0)
            {
                foreach (T handler in handlers)
                    handle(handler);
                return;
            }
        }
    }

    static PointerEventData Pointer(GameObject at)
    {
        return new PointerEventData(EventSystem.current) { position = RectTransformUtility.WorldToScreenPoint(null, at.transform.position) };
    }

    static void Tap(GameObject target)
    {
        if (!BlocksRaycasts(target))
            return;
        PointerEventData data = Pointer(target);
        // As Unity's touch input does: the finger enters the object as it presses and leaves it after the click.
        Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
        Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        Send<IPointerExitHandler>(target, h => h.OnPointerExit(data));
    }

    static void TypeInto(GameObject target, string text)
    {
        InputField field = target.GetComponentInParent<InputField>() ?? target.GetComponentInChildren<InputField>();
        if (EventSystem.current != null)
            EventSystem.current.SetSelectedGameObject(field.gameObject);
        field.text = text;
        field.onEndEdit.Invoke(field.text);
    }

    static void Drag(GameObject from, GameObject to)
    {
        if (!BlocksRaycasts(from))
            return;
        PointerEventData data = Pointer(from);
        Send<IPointerDownHandler>(from, h => h.OnPointerDown(data));
        Send<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
        Step();
        data.position = Pointer(to).position;
        Send<IDragHandler>(from, h => h.OnDrag(data));
        // A person holds a drag for about half a second before letting go.
        for (float releaseAt = Time.unscaledTime + dragSeconds; Time.unscaledTime < releaseAt; )
            Step();
        Send<IDropHandler>(to, h => h.OnDrop(data));
        Send<IEndDragHandler>(from, h => h.OnEndDrag(data));
        Send<IPointerUpHandler>(from, h => h.OnPointerUp(data));
    }

    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    /// <summary>
    /// One frame, at the pace of the frame rate in real time (the network and the game's threads run in real time),
    /// and what it showed on the console.
    /// </summary>
    static void Step()
    {
        EngineHost.Frame(frameSeconds);
        PrintConsole(true);
        nextFrame = Math.Max(nextFrame + frameSeconds, clock.Elapsed.TotalSeconds - frameSeconds);
        double wait = nextFrame - clock.Elapsed.TotalSeconds;
        if (wait > 0)
            Thread.Sleep(TimeSpan.FromSeconds(wait));
    }

    /// <summary>
    /// Prints each new line that the console shows and that the log has not printed already.
    /// </summary>
    static void PrintConsole(bool print)
    {
        global::Console console = global::Console.mInstance;
        if (console == null || console.textTemplate == null)
            return;
        foreach (Text text in console.textTemplate.transform.parent.GetComponentsInChildren<Text>())
        {
            if (text == console.textTemplate || !shownLines.Add(text) || !print)
                continue;
            if (!loggedLines.Any(logged => text.text == logged || (text.text.StartsWith("<color") && text.text.Contains(logged))))
                System.Console.WriteLine(text.text);
        }
        shownLines.RemoveWhere(text => text == null);
    }
}
