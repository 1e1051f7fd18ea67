using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

public class Console : Menu
{
	public static readonly HashSet<string> activeMetadataCheats = new HashSet<string>();

    public Text textTemplate;

    public int maxLogs = 100;

    public InputField input;

    public GameObject commandButton;

    int previousCommandIndex = 0;

    ConsoleCommandInvoker invoker;

    List<string> previousCommands = new List<string>();

    List<GameObject> recents = new List<GameObject>();

    static List<string> outputs = new List<string>();

    #region Magic Declarations

    public static Console mInstance;

    #endregion

    static Guid godmodeid = Guid.Empty;
    static Guid quakemodeID = Guid.Empty;

	static Console()
	{
        ApplicationLogger.OnLog += Debug.Log;
        ApplicationLogger.OnWarning += Debug.LogWarning;
        ApplicationLogger.OnError += Debug.LogError;
        ApplicationLogger.OnException += Debug.LogException; 
	}

    public static void Show(bool show)
    {
        if (!show && mInstance != null)
        {
            mInstance.Close();
        }
        else if (show && mInstance == null)
        {
            mInstance = Menu.Display<Console>();
        }
    }

    public static void LogException(Exception e)
    {
        Debug.LogException(e);
        ExceptionHandler.eQueue.Enqueue(e);
    }

    public static void HandleLog(string logString, string stackTrace, LogType type)
    {
        string finalLog = string.Empty;
        switch (type)
        {
            case LogType.Error:
            case LogType.Exception:
                logString = logString + "\n" + stackTrace;
                logString = logString.UIColorString("red");
                finalLog = logString;
                break;
            case LogType.Warning:
                logString = logString.UIColorString("orange");
                finalLog = logString;
                break;
            default:
                finalLog = logString;
                break;
        }
        outputs.Insert(0, finalLog);

        ThreadedDelegate.InvokeOnMainThread(() =>
        {
            if (mInstance != null)
            {
                try
                {
                    var oldVerticalScroll = mInstance.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition;

                    int childCount = mInstance.textTemplate.transform.parent.childCount - mInstance.maxLogs;
                    for (int i = 1; i < childCount; i++)
                    {
                        Transform child = mInstance.textTemplate.transform.parent.GetChild(1);

                        if (child.gameObject != mInstance.textTemplate.gameObject)
                        {
                            GameObject.Destroy(child.gameObject);
                        }
                    }

                    Text nt = mInstance.AddChild(mInstance.textTemplate.gameObject).GetComponent<Text>();
                    nt.gameObject.SetActive(true);
                    nt.text = finalLog;

                    if (oldVerticalScroll < 0.05f)
                    {
                        ThreadedDelegate.ExecuteNextFrame(() =>
                        {
                            if (mInstance)
                                mInstance.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 0;
                        });
                    }
                }
                catch
                {
                }
            }
        });
    }

    public static void Write(string s)
    {
        WriteLine(s);
    }

    public static void WriteLine(string s)
    {
        Debug.Log(s);
    }

    public override void Close()
    {
        base.Close();
    }

    public void OnSubmit()
    {
        if (string.IsNullOrEmpty(input.text))
        {
            return;
        }

        string text = input.text.Trim();

        input.text = string.Empty;

        var p = text.Split(';');
        for (int i = 0; i < p.Length; i++)
        {
            string str = p[i].Trim();
            previousCommands.Add(str);
            previousCommandIndex = previousCommands.Count;
            Debug.Log(str);
            ParseCommand(str);
            AddToRecent(str);
        }
    }

    protected override void Start()
    {
        base.Start();

        mInstance = this;

        input.text = string.Empty;

        invoker = mGameObject.AddComponent<ConsoleCommandInvoker>();

        for (int i = Mathf.Min(outputs.Count - 1, maxLogs); i >= 0; i--)
        {
            Text nt = mInstance.AddChild(mInstance.textTemplate.gameObject).GetComponent<Text>();
            nt.gameObject.SetActive(true);
            nt.text = outputs[i];
        }

        textTemplate.gameObject.SetActive(false);

        mInstance.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 0;
    }

    protected override void OnEnable()
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.canPlayerControl = false;
        }

        GenerateRecentCommands();
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.canPlayerControl = true;
        }

        base.OnDisable();
    }

    private string[] GetRecentCommands()
    {
        return PlayerPrefs.GetString("ConsoleRecentCommands", string.Empty).Split(',');
    }

    private void AddToRecent(string command)
    {
        var current = new List<string>(GetRecentCommands());
        current.RemoveAll((q) => q == command);
        current.Insert(0, command);
        if (current.Count > 50)
        {
            current.RemoveRange(50, current.Count - 50);
        }
        PlayerPrefs.SetString("ConsoleRecentCommands", string.Join(",", current.ToArray()));
        GenerateRecentCommands();
    }

    private void GenerateRecentCommands()
    {
        for (int i = 0; i < recents.Count; i++)
        {
            Destroy(recents[i]);
        }
        recents.Clear();
        var cmds = GetRecentCommands();
        for (int i = 0; i < cmds.Length; i++)
        {
            var cmd = cmds[i];
            var obj = AddChild(commandButton).GetComponent<Button>();
            obj.SetText(cmd);
            obj.onClick.AddListener(() =>
            {
                this.input.text = cmd;
            });
            recents.Add(obj.gameObject);
        }
        commandButton.SetActive(false);
    }

    private void ParseCommand(string input)
    {
        try
        {
            if (input == string.Empty)
            {
                return;
            }

            Regex regex = new Regex(@"\s");
            var results = regex.Split(input);
            invoker.InvokeCommand(results);
        }
        catch (Exception e)
        {
            LogException(e);
        }
    }

    private bool ParseBoolean(string input)
    {
        if (input == "on" || input == "1" || input == "true")
            return true;
        if (input == "off" || input == "0" || input == "false")
            return false;

        throw new ArgumentException(input + " cannot be converted to a boolean");
    }

    void Update()
    {
    }

    static T GetArgumentEnum<T>(string arg) where T : struct, IComparable, IConvertible, IFormattable
    {
        foreach (var v in EnumData<T>.values)
        {
            if (v.ToString().ToLowerInvariant() == arg.ToLowerInvariant())
            {
                return v;
            }
        }
        return default(T);
    }

    static void DoFullClose(Action onClose = null)
    {
        mInstance.Close();
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            Close<Menu_Spawner>();
            if (onClose != null)
            {
                ThreadedDelegate.ExecuteNextFrame(onClose);
            }
        });
    }

    #region Commands

    [ConsoleCommand("cmds", "List all available commands", "debug")]
    public static void ListCommands()
    {
        var builder = new System.Text.StringBuilder();
        builder.AppendLine("List of console commands:");
        for (int i = 0; i < ConsoleCommandInvoker.commandsList.Length; i++)
        {
            builder.AppendLine(ConsoleCommandInvoker.commandsList[i]);
        }
        Debug.Log(builder.ToString());
    }

    [ConsoleCommand("version", "Get build version.", "debug")]
    public static void Version()
    {
        TextAsset svnVersion = Resources.Load<TextAsset>("SVNInfo");
        if (svnVersion)
        {
            Write(svnVersion.text);
            Resources.UnloadAsset(svnVersion);
        }
    }

    [ConsoleCommand("systeminfo", "Show system info", "debug")]
    public static void ShowSystemInfo()
    {
    }

    [ConsoleCommand("logunitinfo", "Logs all spawned unit's info", "debug")]
    public static void LogUnitInfo()
    {
        var builder = new System.Text.StringBuilder();
        foreach (var kvp in GameUnit.units)
        {
            var unit = kvp.Value;
            builder.AppendLine(unit.GetInfo());
            builder.AppendLine();
        }
        Debug.Log(builder.ToString());
    }

    [ConsoleCommand("skiptutorial", "Skips all the tutorials", "debug")]
    public static void SkipTutorial()
    {
        CompleteFunnel(FunnelEvent.tutorial_airlock.ToString());
        CompleteFunnel(FunnelEvent.tutorial_autoinjector.ToString());
        CompleteFunnel(FunnelEvent.tutorial_level1.ToString());
        CompleteFunnel(FunnelEvent.tutorial_level2.ToString());
    }

    [ConsoleCommand("completefunnel", "Sets the specified funnel to completed", "debug")]
    public static void CompleteFunnel(string funnelType)
    {
        foreach (var evt in EnumData<FunnelEvent>.values)
        {
            if (evt.ToString().ToLowerInvariant() == funnelType.ToLowerInvariant())
            {
                Game.BroadcastMessage(GameEvent.FUNNEL_EVENT).SetData(evt);
            }
        }
    }

    [ConsoleCommand("setlang", "Sets the specified language", "debug")]
    public static void SetLanguage(string language)
    {
        foreach (var evt in EnumData<Localization.Languages>.values)
        {
            if (evt.ToString().ToLowerInvariant() == language.ToLowerInvariant())
            {
                LocalizationSetter.SetLanguage(evt);
            }
        }
    }

    [ConsoleCommand("timescale", "Sets the timescale", "debug")]
    public static void Timescale(float timeScale)
    {
        timeScale = Mathf.Max(timeScale, 0.1f);
        Time.timeScale = timeScale;
    }

    [ConsoleCommand("addability", "Adds the ability to the character", "debug")]
    public static void AddAbility(int abilityId)
    {
        GameUnit.selectedUnit.AddAbility(abilityId, null, false);
    }

    [ConsoleCommand("randomaccount", "Uses a random new account", "debug")]
    public static void RandomAccount()
    {
        Game.deviceIdentifier = Guid.NewGuid().ToString();
        Game.Instance.DisconnectFromServer();
        Game.playerData = null;
        Game.Subscribe(GameEvent.GAME_DISCONNECT, (m) =>
        {
            Game.SwitchState(GameState.SignInStart);
        });
    }

    [ConsoleCommand("useaccount", "Uses the specified account", "debug")]
    public static void UseAccount(string accountIdentifier)
    {
        Game.deviceIdentifier = accountIdentifier;
        Game.Instance.DisconnectFromServer();
        Game.playerData = null;
        Game.Subscribe(GameEvent.GAME_DISCONNECT, (m) =>
        {
            Game.SwitchState(GameState.SignInStart);
        });
        mInstance.Close();
    }

    /// <summary>
    /// This command creates a fake client.
    /// This client listens to your commands but won't send anything to the server.
    /// This is useful for testng lag and interpolation without having a second client.
    /// </summary>
    [ConsoleCommand("makenetclone", "Creates a fake networked clone of the current unit that recieves it's netview calls", "debug")]
    public static void MakeNetClone(float latency)
    {
        if (GameUnit.selectedUnit == null)
        {
            Debug.LogError("You must spawn a unit");
            return;
        }
        GameUnit current = GameUnit.selectedUnit;
        NetRoomPlayerData npd = new NetRoomPlayerData
        {
            playerId = Guid.NewGuid()
        };
        npd.SetProperty(PlayerProperty.SELECTED_UNIT_TYPE, current.dataID);
        npd.SetProperty(PlayerProperty.PLAYER_DATA, Game.playerData);
        npd.SetProperty(PlayerProperty.AUTO_PLAY_ENABLED, false);
        NetService.Instance.AddPlayerToRoom(NetService.room.missionId, npd);
        GameUnit clonedUnit = AssetLoader.SpawnUnit(npd.playerId, current.dataID, current.transform.position, current.level, (int)current.mNetworkView.instantiationData[1],
            current.transform.rotation);
        clonedUnit.mNetworkView.instantiationData[2] = npd.playerId;
        clonedUnit.mNetworkView.SetOwner(npd);
        clonedUnit.gameObject.name += "_REMOTE";
        clonedUnit.SetData(current.dataID, 1);
        current.mNetworkView.AddMockClient(clonedUnit.mNetworkView.id);
        current.mNetworkView.updateRate = latency;
        current.mNetworkView.enabled = false;
        current.mNetworkView.enabled = true;
    }

    [ConsoleCommand("setteam", "Sets the selected character to the specified team", "debug")]
    public static void SetTeam(string team)
    {
        if (GameUnit.selectedUnit == null)
        {
            Debug.LogError("You must spawn a unit");
            return;
        }
        Team t = GetArgumentEnum<Team>(team);
        GameUnit.selectedUnit.SetTeam(t);
    }

    [ConsoleCommand("wipe", "Kills all player units", "debug")]
    public static void WipePlayers()
    {
        foreach (var playerUnit in GameUnit.playerUnits)
        {
            var damage = new AbilityDamage();
            damage.values.Add(UnitStatType.HEALTH, -playerUnit.maxHealth);
            playerUnit.RPC(NetRPCMethod.Damage_GameUnit, damage);
        }
    }

    [ConsoleCommand("monsterkill", "Kills all enemy units", "debug")]
    public static void MonsterKill()
    {
        foreach (var monster in GameUnit.units.Values)
        {
            if (monster.data.npc)
            {
                var damage = new AbilityDamage();
                damage.values.Add(UnitStatType.HEALTH, -monster.maxHealth);
                monster.RPC(NetRPCMethod.Damage_GameUnit, damage);
            }
        }
        mInstance.Close();
        GLog.Log(GLogCategory.BROADCAST, "M-M-M-M-MONSTER KILL...ILL...ILL..ILL");
    }

    [ConsoleCommand("writelog", "Write's out the current log information", "debug")]
    public static void WriteLog()
    {
        var filePath = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString().Replace('\\', '.').Replace('/', '.').Replace(' ', '.').Replace(':', '.') + ".log");
        outputs.Reverse();
        File.WriteAllLines(filePath, outputs.ToArray());
        outputs.Reverse();
        Debug.LogFormat("Log saved to {0}", filePath);
    }

    [ConsoleCommand("skybox", "Disable/enable the skybox", "debug")]
    public static void Skybox(bool enabled)
    {
        GameCamera.Cam.clearFlags = enabled ? CameraClearFlags.Skybox : CameraClearFlags.SolidColor;
    }

    [ConsoleCommand("rendermode", "Set the camera rendering mode (UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3)", "debug")]
    public static void SetRenderMode(int path)
    {
        GameCamera.Cam.renderingPath = (RenderingPath)path;
    }

    [ConsoleCommand("rendersize", "Set the camera render size", "debug")]
    public static void SetRenderSize(float percentage)
    {
        var w = Screen.width * percentage;
        var h = Screen.height * percentage;
        Screen.SetResolution((int)w, (int)h, true);
    }

    [ConsoleCommand("debuginfo", "Shows debug info at the top of the screen", "debug")]
    public static void DebugInfo(bool enabled)
    {
        OnGUIModularDebugger.DebugConsoleEnabled = enabled;
        if (enabled)
            OnGUIModularDebugger.CreateInstance();

        if (enabled)
        {
            NetDebugger netDebug = UnityEngine.Object.FindObjectOfType<NetDebugger>();
            if (!netDebug)
            {
                netDebug = new GameObject("NetDebugger").AddComponent<NetDebugger>();
                GameObject.DontDestroyOnLoad(netDebug.gameObject);
            }
        }
    }

    [ConsoleCommand("destroyobject", "Destroys all objects with the target name", "debug")]
    public static void DestroyObject(string name)
    {
        while (GameObject.Find(name))
        {
            GameObject.DestroyImmediate(GameObject.Find(name));
        }
    }

    [ConsoleCommand("setachievement", "Set the achievement to the specified progress 0-100, -1 to reset", "debug")]
    public static void SetAchievement(int id, float progress)
    {
        AchievementData achievement = null;
        if (Game.dataModel.achievements.TryGetValue(id, out achievement))
        {
            if (progress == -1)
            {
                Game.playerData.achievementProgress.Remove(id);
                if (SocialManager.IsLoggedIntoSocial)
                {
                    string network = string.Empty;
                    if (achievement.platformIdentifiers.TryGetValue(SocialManager.ActiveNetwork, out network))
                    {
                        Social.ReportProgress(network, 0, (result) =>
                        {
                            Debug.LogFormat("Reset achievement result {0}", result);
                        });
                    }
                }
            }
            else
            {
                Game.BroadcastMessage(GameEvent.ACHIEVEMNET_COMPLETED).
                    SetData((Achievement)id, Mathf.Clamp((int)(achievement.maxProgress * progress), 0, achievement.maxProgress));
            }
        }
    }

    [ConsoleCommand("hud", "Show/Hide the hud", "debug")]
    public static void ShowHUD(bool show)
    {
        HUD.Instance.gameObject.GetComponentInChildren<Canvas>().enabled = show;
    }

    [ConsoleCommand("fps", "Show/Hide the fps counter", "debug")]
    public static void ShowFPS(bool show)
    {
        HUD.Instance.fpsCounter.gameObject.SetActive(show);
    }

    [ConsoleCommand("highcontrastdebug", "Enables high contrast debug in the editor.", "debug")]
    public static void HighContrastDebug(bool use)
    {
    
    }

    [ConsoleCommand("ingamedebug", "Enables editor debug in-game.", "debug")]
    public static void InGameDebug(bool enabled)
    {
        GameUnit.showDebugInGame = enabled;
        Console.mInstance.Close();
    }

    [ConsoleCommand("graph", "Show/Hide the fps graph", "debug")]
    public static void ShowGraph(bool show)
    {
        if (GameCamera.Cam)
        {
            GameCamera.Cam.GetComponent<FPSGraphC>().enabled = show;
        }
    }

    [ConsoleCommand("maxfps", "Set the max fps", "debug")]
    public static void SetMaxFPS(int fps)
    {
        Application.targetFrameRate = fps;
    }

    [ConsoleCommand("mem", "Show memory usage", "debug")]
    public static void ShowMemoryUsage()
    {
        Debug.Log(@"    Mono heap: " + string.Format("{0:n0}", UnityEngine.Profiler.GetMonoHeapSize()).UIColorString("cyan"));
        Debug.Log(@"    Mono used: " + string.Format("{0:n0}", UnityEngine.Profiler.GetMonoUsedSize()).UIColorString("cyan"));
        Debug.Log(@"    Allocated: " + string.Format("{0:n0}", UnityEngine.Profiler.GetTotalAllocatedMemory()).UIColorString("cyan"));
        Debug.Log(@"    Reserved: " + string.Format("{0:n0}", UnityEngine.Profiler.GetTotalReservedMemory()).UIColorString("cyan"));
        Debug.Log(@"    Unused: " + string.Format("{0:n0}", UnityEngine.Profiler.GetTotalUnusedReservedMemory()).UIColorString("cyan"));
        Debug.Log(@"    Used Heap: " + string.Format("{0:n0}", UnityEngine.Profiler.usedHeapSize).UIColorString("cyan"));
    }

    [ConsoleCommand("spawner", "Open the unit spawner", "debug")]
    public static void ShowSpawner()
    {
        Menu.Display<Menu_Spawner>();
    }

    [ConsoleCommand("clearfunnels", "Reset the funnel events", "debug")]
    public static void ClearFunnels()
    {
        Game.playerData.completedFunnels.Clear();
        Game.SaveGame();
    }

    [ConsoleCommand("clearfunnel", "Reset the funnel event", "debug")]
    public static void ClearFunnel(string funnelType)
    {
        foreach (var evt in EnumData<FunnelEvent>.values)
        {
            var e = evt;
            if (e.ToString().ToLowerInvariant() == funnelType.ToLowerInvariant())
            {
                Game.playerData.completedFunnels.RemoveAll((q) => q == e);
            }
        }
        Game.SaveGame();
    }

    [ConsoleCommand("load", "Load the named level", "debug")]
    public static void LoadLevel(string levelName)
    {
        Game.LoadMission(levelName);
    }

    [ConsoleCommand("menu", "Load the named menu", "debug")]
    public static void LoadMenu(string menuName)
    {
        var menu = Menu.Display(menuName);
        menu.mGameObject.SetActive(true);
        Console.mInstance.Close();
    }

    [ConsoleCommand("scene", "Load the named scene", "debug")]
    public static void LoadScene(string scene)
    {
        Console.mInstance.Close();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }

    [ConsoleCommand("particles", "Show/Hide particles", "debug")]
    public static void ShowParticles(bool show)
    {
        List<GameObject> allObjects = World.GetAllObjectsInScene(false);
        foreach (GameObject go in allObjects)
        {
            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            if (ps)
            {
                ps.gameObject.SetActive(show);
            }
        }
    }

    [ConsoleCommand("noshade", "Replace all shaders with default material", "debug")]
    public static void NoShade()
    {
        Console.mInstance.Close();
        ThreadedDelegate.ExecuteDelayed(0.1f, () =>
        {
            var allRenderers = UnityEngine.Object.FindObjectsOfType<Renderer>();

            var unlitGo = GameObject.CreatePrimitive(PrimitiveType.Cube);
            var unlitMat = unlitGo.GetComponent<Renderer>().sharedMaterial;
            GameObject.Destroy(unlitGo);

            for (int i = 0; i < allRenderers.Length; i++)
            {
                allRenderers[i].sharedMaterial = unlitMat;
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
        });
    }

    [ConsoleCommand("followme", "Shows player character in scene view.", "debug")]
    public static void FollowMe()
    {
        #if UNITY_EDITOR
        if (GameUnit.selectedUnit)
            UnityEditor.Selection.objects = new UnityEngine.Object[] { GameUnit.selectedUnit.gameObject };
        #endif
    }

    [ConsoleCommand("snap", "Takes screenshot and saves it in the persistent datapath.", "debug")]
    public static void Snap()
    {
        SSnap(1);
    }

    [ConsoleCommand("ssnap", "Takes supersized screenshot and saves it in the persistent datapath.", "debug")]
    public static void SSnap(int supersize)
    {
        DoFullClose(() =>
        {
            string time = DateTime.Now.ToString();
            time = Regex.Replace(time, @"[^0-9a-zA-Z]", "_") + ".png";
            var filePath = Path.Combine(Application.persistentDataPath, "Screenshots");
            Directory.CreateDirectory(filePath);
            filePath = Path.Combine(filePath, time);
            Application.CaptureScreenshot(filePath, supersize);
            Debug.LogFormat("Saved x{0} screenshot '{1}'", supersize, time);
        });
    }

    [ConsoleCommand("overdraw", "Replace all shaders with overdraw material", "debug")]
    public static void Overdraw()
    {
        Console.mInstance.Close();
        ThreadedDelegate.ExecuteDelayed(0.1f, () =>
        {
            var allRenderers = UnityEngine.Object.FindObjectsOfType<Renderer>();

            var unlitMat = new Material(Shader.Find("Overdraw"));

            for (int i = 0; i < allRenderers.Length; i++)
            {
                allRenderers[i].sharedMaterial = unlitMat;
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
        });
    }

    [ConsoleCommand("inventory", "Prints out the players inventory", "debug")]
    public static void PrintInventory()
    {
        if (Game.playerData.inventory.Count == 0)
        {
            Console.HandleLog("Player inventory is empty", string.Empty, LogType.Log);
            return;
        }
        Console.HandleLog("Player Inventory:", string.Empty, LogType.Log);
        foreach (var kvp in Game.playerData.inventory)
        {
            var log = kvp.Value.ToString();
            Console.HandleLog(log, string.Empty, LogType.Log);
        }
    }

    [ConsoleCommand("listunits", "Print a list of all the units", "debug")]
    public static void ListUnits()
    {
        var builder = new System.Text.StringBuilder();
        var units = Game.dataModel.units.OrderBy(q => q.Key);
        foreach (var kvp in units)
        {
            builder.AppendLine(kvp.Value.ToString());
        }
        Debug.Log(builder.ToString());
    }

    [ConsoleCommand("listabilities", "Print a list of all the abilities", "debug")]
    public static void ListAbilities()
    {
        var builder = new System.Text.StringBuilder();
        var abilities = Game.dataModel.abilities.OrderBy(q => q.Key);
        foreach (var kvp in abilities)
        {
            builder.AppendLine(kvp.ToString());
        }
        Debug.Log(builder.ToString());
    }

    [ConsoleCommand("clear", "Clear the console", "debug")]
    public static void ClearConsole()
    {
        outputs.Clear();
    }

    [ConsoleCommand("showinput", "Show debug input information", "debug")]
    public static void ShowInput(bool show)
    {
        if (show)
        {
            new GameObject("InputDebug").AddComponent<InControl.TestInputManager>();
        }
        else
        {
            GameObject.Destroy(GameObject.Find("InputDebug"));
        }
    }

    [ConsoleCommand("listenum", "Prints all enum values", "debug")]
    public static void ListEnums(string type)
    {
        foreach (var assmb in AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (var t in assmb.GetTypes())
            {
                if (t.Name.ToLowerInvariant() == type.ToLowerInvariant())
                {
                    var builder = new System.Text.StringBuilder();
                    var enumData = EnumData.Get(t);
                    foreach (var e in enumData.values)
                    {
                        builder.AppendLine(string.Format("{0} = {1}", e, Convert.ToInt32(e)));
                    }
                    Debug.Log(builder.ToString());
                    return;
                }
            }
        }
    }

    [ConsoleCommand("listenumtypes", "Prints all enums in the project", "debug")]
    public static void ListAllEnums()
    {
        var b = new System.Text.StringBuilder();
        var enums = new List<string>();
        for (int i = 0; i < AppDomain.CurrentDomain.GetAssemblies().Length; i++)
        {
            var asm = AppDomain.CurrentDomain.GetAssemblies()[i];
            if (asm.FullName.Contains("TorlaNex") || asm.FullName.Contains("CSharp"))
            {
                foreach (var t in asm.GetTypes())
                {
                    if (t.IsEnum)
                    {
                        enums.Add(t.Name);
                    }
                }
            }
        }

        enums.Sort();

        for (int i = 0; i < enums.Count; i++)
        {
            b.AppendLine(enums[i]);
        }
        Debug.Log(b.ToString());
    }

    [ConsoleCommand("testnotification", "Send a local test notification.", "debug")]
    public static void TestNotification(int timeInSeconds, string header, string content)
    {
        PushNotificationManager.SchedulePushNotification(DateTime.Now.AddSeconds(timeInSeconds), header, content);
    }

    [ConsoleCommand("clearnotifications", "Clear local notification.", "debug")]
    public static void ClearNotifications()
    {
        PushNotificationManager.ClearNotifications();
    }

    [ConsoleCommand("setobjective", "Sets the current objective.", "debug")]
    public static void SetObjective(string objective)
    {
        DoFullClose(() =>
        {
            HUD.SetObjective(objective, true);
        });
    }

    [ConsoleCommand("printplayerdata", "Prints all player data if true, or just current unit if false", "debug")]
    public static void PrintPlayerData(bool allUnits)
    {
        var builder = new System.Text.StringBuilder();

        builder.AppendLine();
        foreach (var kvp in Game.playerData.units)
        {
            if (allUnits || kvp.Key == GameUnit.selectedUnit.data.id)
            {
                var unitData = Game.dataModel.units[kvp.Key];
                builder.AppendLineFormat("Name: {0}", unitData.name);
                builder.AppendLineFormat("ID: {0}", kvp.Value.unitId); ;
                builder.AppendLineFormat("Level: {0}", kvp.Value.level); ;
                builder.AppendLineFormat("XP: {0}", kvp.Value.experience); ;
                builder.AppendLine();
                if (!allUnits)
                    break;
            }
        }
        GLog.Log(GLogCategory.BROADCAST, builder.ToString().TrimEnd());
    }

    [ConsoleCommand("setunitperks", "Sets the selected player unit perk slot value", "debug")]
    public static void SetUnitPerks(int slot, int perkCount)
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.playerUnitData.perkUpgrades.Remove((AbilityPerkSlot)slot);
            for (int i = 0; i < perkCount; i++)
            {
                Game.BroadcastMessage(GameEvent.PERK_UPGRADED, GameUnit.selectedUnit.data.id, (AbilityPerkSlot)slot);
            }
        }
    }

    #endregion

    #region Gameplay

    [ConsoleCommand("autoplayme", "Enable auto-play for the selected character", "gameplay")]
    public static void AutoPlayMe()
    {
        Menu.Find<Console>().Close();
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.AUTO_PLAY_ENABLED, true);
    }

    [ConsoleCommand("autoplayall", "Enable auto-play for all characters", "gameplay")]
    public static void AutoPlayAll()
    {
        Menu.Find<Console>().Close();
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.AUTO_PLAY_ENABLED, true);
    }

    [ConsoleCommand("nocooldown", "All abilities have no cooldown", "gameplay")]
    public static void NoCooldown()
    {
        foreach (var kvp in Game.dataModel.abilities)
        {
            kvp.Value.abilityCooldown = 0.1f;
        }
		activeMetadataCheats.Add("NoCooldown");
    }

    [ConsoleCommand("noautotarget", "All abilities have no autotarget", "gameplay")]
    public static void NoAutoTarget()
    {
        foreach (var kvp in Game.dataModel.abilities)
        {
            kvp.Value.autoTargetedAbility = false;
            kvp.Value.defaultTargeter.lockOnTarget = false;
            foreach (var callbackKVP in kvp.Value.callbacks)
            {
                if (callbackKVP == null || callbackKVP.callback == null)
                    continue;
                var prop = callbackKVP.callback.GetType().GetProperty("target");
                if (prop != null)
                {
                    var val = (DataDrivenAbilityTargeter)prop.GetValue(callbackKVP.callback, null);
                    val.lockOnTarget = false;
                }
            }
        }
		activeMetadataCheats.Add("NoAutoTarget");
	}

    [ConsoleCommand("win", "Win the mission", "gameplay")]
    public static void WinGame()
    {
        DoFullClose(() =>
        {
            Game.SwitchState(GameState.MissionWin);
        });
    }

    [ConsoleCommand("lose", "Lose the mission", "gameplay")]
    public static void LoseGame()
    {
        DoFullClose(() =>
        {
            WipePlayers();
            Game.SwitchState(GameState.MissionFail);
        });
    }

    [ConsoleCommand("setxp", "Set the earned xp in the mission", "gameplay")]
    public static void SetRoomExperience(int xp)
    {
        if (!NetService.inRoom)
        {
            Debug.LogError("Must be in a room to use this command");
            return;
        }

        NetService.Instance.SetRoomProperty(RoomProperty.EXPERIENCE, xp);
    }

    [ConsoleCommand("killme", "Kill the selected character", "gameplay")]
    public static void KillMe()
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.RPC(NetRPCMethod.Die_GameUnit, -1);
        }
        mInstance.Close();
    }

    [ConsoleCommand("removebots", "Remove bots from the game", "gameplay")]
    public static void RemoveBots()
    {
        var unitsToRemove = new List<GameUnit>();
        foreach (var unit in GameUnit.units.Values)
        {
            if (unit.isBot)
            {
                unitsToRemove.Add(unit);
            }
        }
        foreach (var unit in unitsToRemove)
        {
            unit.mNetworkView.RPC(NetRPCMethod.NetworkDestroy_NetView);
        }
    }

    [ConsoleCommand("godmode", "Set yourself to resist all damage", "gameplay")]
    public static void GodMode(bool onOff)
    {
        if (GameUnit.selectedUnit)
        {
            if (onOff)
            {
                GameUnit.selectedUnit.RPC(NetRPCMethod.RemoveModifier_GameUnit, godmodeid);
                godmodeid = Guid.NewGuid();
                GameUnit.selectedUnit.RPC(NetRPCMethod.AddModifier_GameUnit, godmodeid,
                new DataDrivenAbilityModifierProperty
                {
                    applyType = StatApplyType.Boost,
                    isBuff = true,
                    isPurgable = false,
                    isPassive = true,
                    type = UnitStatType.DAMAGE_IN,
                    value = 9999999f,
                });
                GameUnit.selectedUnit.health = GameUnit.selectedUnit.maxHealth;
            }
            else
            {
                GameUnit.selectedUnit.RPC(NetRPCMethod.RemoveModifier_GameUnit, godmodeid);
            }
        }
    }

    [ConsoleCommand("haxors", "Combo of godmode, goldengun, nocooldown and quakemode.", "gameplay")]
    public static void Haxors(bool onOff)
    {
        GodMode(onOff);
        GoldenGun();
        QuakeMode(onOff);
        NoCooldown();
    }

    [ConsoleCommand("goldengun", "Do one-hit kills", "gameplay")]
    public static void GoldenGun()
    {
        if (GameUnit.selectedUnit)
        {
            foreach (var ab in GameUnit.selectedUnit.abilities)
            {
                foreach (var mod in ab.abilityData.modifiers)
                {
                    if (!mod.name.Equals("Damage", StringComparison.CurrentCultureIgnoreCase))
                        continue;
                    foreach (var prop in mod.properties)
                    {
                        prop.value = -999f;
                    }
                }
            }
        }
    }

    [ConsoleCommand("quakemode", "Move super fast", "gameplay")]
    public static void QuakeMode(bool onOff)
    {
        if (GameUnit.selectedUnit)
        {
            if (onOff)
            {
                GameUnit.selectedUnit.RPC(NetRPCMethod.RemoveModifier_GameUnit, quakemodeID);
                quakemodeID = Guid.NewGuid();
                GameUnit.selectedUnit.RPC(NetRPCMethod.AddModifier_GameUnit, quakemodeID,
                    new DataDrivenAbilityModifierProperty
                    {
                        applyType = StatApplyType.Boost,
                        isBuff = true,
                        isPurgable = false,
                        isPassive = true,
                        type = UnitStatType.RUN_SPEED,
                        value = 20f,
                    });
            }
            else
            {
                GameUnit.selectedUnit.RPC(NetRPCMethod.RemoveModifier_GameUnit, quakemodeID);
            }
        }
    }

    [ConsoleCommand("immune", "Set yourself immune (enemies will ignore you)", "gameplay")]
    public static void Immunity(bool onOff)
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.isImmune = onOff;
        }
    }

    [ConsoleCommand("dropitem", "Drop a random item", "gameplay")]
    public static void DropItem(int lootTableId, bool addToInventory)
    {
        var lootTable = Game.dataModel.lootTables[lootTableId];
        var item = lootTable.ChooseRandomItem(Game.dataModel.gameMetaData).CreateLootedItem(Game.dataModel.gameMetaData);
        if (!NetService.inRoom)
        {
            Game.playerData.inventory.Add(item.id, item);
            var str = JsonConvert.SerializeObject(item, Formatting.Indented);
            #if UNITY_EDITOR
            UnityEditor.EditorPrefs.SetString("ConsoleCommand_LastItemDropped", str);
            #endif
            Debug.Log(str);
            Game.BroadcastMessage(GameEvent.INVENTORY_CHANGED).SetData(item);
        }
        else
        {
            var allDrops = NetService.room.GetProperty<List<LootedItem>>(RoomProperty.LOOT);
            if (allDrops == null)
            {
                allDrops = new List<LootedItem>();
            }

            allDrops.Add(item);
            NetService.Instance.SetRoomProperty(RoomProperty.LOOT, allDrops);

            SerializedVector3 posVector = (GameUnit.selectedUnit ? GameUnit.selectedUnit.mTransform.position : Vector3.zero).ToSerializedVector();

            NetService.Instance.SendEvent(NetEventCode.ROOM_DROPITEM, posVector, item);
            Debug.LogFormat("Dropped item: {0} and copied it to the clipboard", item.id);
            GUIUtility.systemCopyBuffer = item.id.ToString();
            if (addToInventory)
            {
                Game.playerData.inventory.Add(item.id, item);
                NetService.localClient.SetProperty(PlayerProperty.PLAYER_DATA, Game.playerData);
            }
            var str = JsonConvert.SerializeObject(item, Formatting.Indented);
            #if UNITY_EDITOR
            UnityEditor.EditorPrefs.SetString("ConsoleCommand_LastItemDropped", str);
            #endif
            Debug.Log(str);
        }
    }

    [ConsoleCommand("giveitem", "Add an item to the inventory", "account")]
    public static void GiveItem(int lootItemId, int level)
    {
        var item = Game.dataModel.lootTableItems[lootItemId].CreateLootedItem(level, Game.dataModel.gameMetaData);
        Game.BroadcastMessage(GameEvent.INVENTORY_CHANGED).SetData(item);
    }

    [ConsoleCommand("dropitemwithability", "Drop a random item that has a specified ability id", "gameplay")]
    public static void DropItemWithAbility(int abilityId, bool addToInventory)
    {
        foreach (var kvp in Game.dataModel.lootTableItems)
        {
            if (!kvp.Value.possibleAbilities.Contains(abilityId))
                continue;
            var uClass = GameUnit.selectedUnit ? GameUnit.selectedUnit.data.classType : UnitClassType.VANGUARD;
            var item = kvp.Value.CreateLootedItem(uClass, 1, Game.dataModel.gameMetaData);
            item.abilityId = abilityId;
            if (!NetService.inRoom)
            {
                Game.playerData.inventory.Add(item.id, item);
                var str = JsonConvert.SerializeObject(item, Formatting.Indented);
                #if UNITY_EDITOR
                UnityEditor.EditorPrefs.SetString("ConsoleCommand_LastItemDropped", str);
                #endif
                Debug.Log(str);
                Game.BroadcastMessage(GameEvent.INVENTORY_CHANGED).SetData(item);
            }
            else
            {
                var allDrops = NetService.room.GetProperty<List<LootedItem>>(RoomProperty.LOOT);
                if (allDrops == null)
                {
                    allDrops = new List<LootedItem>();
                }

                allDrops.Add(item);
                NetService.Instance.SetRoomProperty(RoomProperty.LOOT, allDrops);

                SerializedVector3 posVector = (GameUnit.selectedUnit ? GameUnit.selectedUnit.mTransform.position : Vector3.zero).ToSerializedVector();

                NetService.Instance.SendEvent(NetEventCode.ROOM_DROPITEM, posVector, item);
                Debug.LogFormat("Dropped item: {0} and copied it to the clipboard", item.id);
                GUIUtility.systemCopyBuffer = item.id.ToString();
                if (addToInventory)
                {
                    Game.playerData.inventory.Add(item.id, item);
                    NetService.localClient.SetProperty(PlayerProperty.PLAYER_DATA, Game.playerData);
                }
                var str = JsonConvert.SerializeObject(item, Formatting.Indented);
                #if UNITY_EDITOR
                UnityEditor.EditorPrefs.SetString("ConsoleCommand_LastItemDropped", str);
                #endif
                Debug.Log(str);
            }
        }
    }

    [ConsoleCommand("itemtypedroptest", "Drops items of all types", "gameplay")]
    public static void ItemTypeDropTest(bool addToInventory)
    {
        List<int> abilityIds = new List<int>();
        foreach (var kvp in Game.dataModel.abilities)
        {
            if (kvp.Value.name.StartsWith("item", StringComparison.OrdinalIgnoreCase) && !abilityIds.Contains(kvp.Value.id))
            {
                abilityIds.Add(kvp.Value.id);
                DropItemWithAbility(kvp.Value.id, true);
            }
        }
    }

    [ConsoleCommand("clearinventory", "Sells all items in inventory.", "gameplay")]
    public static void ClearInventory()
    {
        Game.playerData.inventory.Clear();
        Game.SaveGame();
    }

    [ConsoleCommand("equipitem", "Equip the specified item", "gameplay")]
    public static void EquipItem(string equipmentId)
    {
        Guid id = new Guid(equipmentId);
        if (Game.playerData.inventory.ContainsKey(id))
        {
            if (GameUnit.selectedUnit == null)
            {
                Debug.LogError("Spawn a unit first");
                return;
            }
            var item = Game.playerData.inventory[id];
            var playerUnit = Game.playerData.units[GameUnit.selectedUnit.dataID];
            if (playerUnit.items.Contains(id))
            {
                Debug.LogError("Item is already equipped");
                return;
            }
            Game.BroadcastMessage(GameEvent.ITEM_EQUIP)
                .SetData(item)
                .SetData(GameUnit.selectedUnit.dataID)
                .SetData((int)item.slotType)
                .OnSuccess(() =>
                {
                    NetService.localClient.SetProperty(PlayerProperty.PLAYER_DATA, Game.playerData);
                    GameUnit.selectedUnit.SetData(GameUnit.selectedUnit.dataID, GameUnit.selectedUnit.level);
                    var str = JsonConvert.SerializeObject(item, Formatting.Indented);
                    Debug.LogFormat("Equipped item {0} to {1}", item.id, GameUnit.selectedUnit.dataID);
                    Debug.Log(str);
                    Game.BroadcastMessage(GameEvent.ITEM_EQUIP)
                        .SetData(item)
                        .SetData(GameUnit.selectedUnit.dataID)
                        .SetData((int)item.slotType);
                });
        }
        else
        {
            Debug.LogErrorFormat("Inventory does not contain item {0}", equipmentId);
        }
    }

    [ConsoleCommand("setscore", "Set the score of the mission", "gameplay")]
    public static void SetScore(int score)
    {
        NetService.Instance.SetRoomProperty(RoomProperty.SCORE, score);
    }

    [ConsoleCommand("enableplayerai", "Turns on AI for player characters", "gameplay")]
    public static void EnablePlayerAI(bool myUnitAlso)
    {
        foreach (var unit in GameUnit.playerUnits)
        {
            if (unit == GameUnit.selectedUnit && !myUnitAlso)
                continue;
            var playerData = (NetService.room.playerData.Values.FirstOrDefault((q) => q.GetProperty<bool>(PlayerProperty.AUTO_PLAY_ENABLED)));
            if (playerData != null)
            {
                unit.owningPlayer = playerData;
            }
            unit.EnableAI(true);
            Debug.LogFormat("Added AI to {0}", unit);
        }
    }

    [ConsoleCommand("disableplayerai", "Turns off AI for player characters", "gameplay")]
    public static void DisablePlayerAI()
    {
        foreach (var unit in GameUnit.playerUnits)
        {
            unit.DisableAI();
        }
    }

    [ConsoleCommand("gameunitrefresh", "Refreshes gameunit data.", "gameplay")]
    public static void GameUnitRefresh()
    {
        foreach (var unit in GameUnit.units)
        {
            unit.Value.RecalculateUnitStats();
            unit.Value.RecacheComponents();
            unit.Value.RecacheAbilities();
        }
    }

    [ConsoleCommand("teleport", "Teleport to a location.", "gameplay")]
    public static void TeleportUnit(float x, float y, float z)
    {
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.RPC(NetRPCMethod.Teleport_GameUnit, new Vector3(x, y, z));
            mInstance.Close();
        }
    }

    [ConsoleCommand("teleportsel", "Teleport to the selected object.", "gameplay")]
    public static void TeleportUnitToSel()
    {
        #if UNITY_EDITOR
        if (!UnityEditor.Selection.activeGameObject)
        {
            Debug.LogError("Nothing selected.");
            return;
        }
        if (GameUnit.selectedUnit)
        {
            GameUnit.selectedUnit.RPC(NetRPCMethod.Teleport_GameUnit, UnityEditor.Selection.activeGameObject.transform.position);
            mInstance.Close();
        }
        #endif
    }

    #endregion

    #region Account

    [ConsoleCommand("premsoft", "Add premium soft currency", "account")]
    public static void AddCurrency_PremiumSoft(int amount)
    {
        Game.BroadcastMessage(GameEvent.CURRENCY_AWARDED, CurrencyType.PREMIUM_SOFT, amount);
    }

    [ConsoleCommand("levelup", "Set the level of the specified unit", "account")]
	public static void LevelUpUnit(int unit, int level)
	{
        Game.playerData.units[unit].experience = 0;
        Game.BroadcastMessage(GameEvent.UNIT_LEVEL_UP).SetData(unit).SetData(StatFunctions.GetXPForLevel(level, Game.dataModel.globals));
    }

    [ConsoleCommand("soft", "Add soft currency", "account")]
    public static void AddCurrency_Soft(int amount)
    {
        Game.BroadcastMessage(GameEvent.CURRENCY_AWARDED, CurrencyType.SOFT, amount);
    }

    [ConsoleCommand("hard", "Add hard currency", "account")]
    public static void AddCurrency_Hard(int amount)
    {
        Game.BroadcastMessage(GameEvent.CURRENCY_AWARDED, CurrencyType.HARD, amount);
    }

    [ConsoleCommand("redeemcode", "Redeem the specified code", "account")]
    public static void RedeemCode(string code)
    {
        NetService.Instance.RedeemCode(code);
        mInstance.Close();
    }

    [ConsoleCommand("givecrate", "Give the player a crate of the specified id", "account")]
    public static void GiveCrate(int crateId)
    {
        Game.BroadcastMessage(GameEvent.REWARDS_AWARDED, new List<ItemInfo>() {
            new ItemInfo { itemType = ItemType.CRATE, itemId = crateId }
        } , false);
    }

    [ConsoleCommand("resetdailyrewards", "Reset the daily rewards counter", "account")]
    public static void ResetDailyRewards()
    {
        Game.playerData.dailyRewardCounter = 0;
        Game.playerData.latestLogins.Clear();
        Game.SaveGame();
        Debug.Log("Cleared logins and daily reward counter");
    }

    [ConsoleCommand("setdailyrewardcounter", "Set the daily rewards counter", "account")]
    public static void SetDailyRewards(int day)
    {
        Game.playerData.dailyRewardCounter = day;
        Game.playerData.latestLogins.RemoveAll((q) => q.Date >= Game.utcNow.Date);
        Game.SaveGame();
        Debug.LogFormat("Set the daily reward counter to {0}", day);
    }

    [ConsoleCommand("lockcharacter", "Unlock/lock a specific character", "account")]
    public static void LockCharacter(int id, bool locked)
    {
        Game.playerData.units[id].hired = !locked;
        Game.SaveGame();
        Debug.LogFormat("Set character {0} to {1}", id, locked ? "locked" : "unlocked");
    }

    #endregion

    #region Server

    [ConsoleCommand("queue", "Queue for a specific level", "server")]
    public static void JoinQueue(string mission)
    {
        NetService.Instance.JoinQueue(new string[] { mission }, false);
    }

    [ConsoleCommand("setremotedata", "Sets remote metadata.", "server")]
    public static void SetRemoteData()
    {
        NetService.Instance.SetMetadata(Game.dataModel.metaData.text);
    }

    [ConsoleCommand("getremotedata", "Reloads remote metadata.", "server")]
    public static void ReloadRemoteData()
    {
        NetService.Instance.RefreshMetadata();
    }

    [ConsoleCommand("setqueue", "Set the matchmaking queue size", "server")]
    public static void SetQueue(int size)
    {
        NetService.Instance.SetQueueSize(size);
    }

    [ConsoleCommand("setqueuetime", "Set the matchmaking queue wait time before bots", "server")]
    public static void SetQueueTime(int seconds)
    {
        NetService.Instance.SetQueueTimeout(seconds);
    }

    [ConsoleCommand("setserver", "Set the server to connect to:\n" +
        "    localhost = 0, studio_local = 1, dashgalactic_dev = 2, dashgalactic_live = 3\n", "server")]
    public static void SetServer(int id)
    {
        Game.BuildInfoType type = (Game.BuildInfoType)id;
        Debug.Log("Server set to: " + type);
        Game.Instance.buildInfoType = type;
        Game.Instance.DisconnectFromServer();
    }

    [ConsoleCommand("reset", "Reset the device and account", "server")]
    public static void ResetGame()
    {
        var oldPlayerData = Game.playerData;
        NetService.Instance.ResetPlayer();
        Game.ResetGame();
        NetService.forceOffline = true;
        Game.Instance.DisconnectFromServer();
        Debug.Log("Clearing data....");
        ThreadedDelegate.ExecuteDelayed(1.0f, () =>
        {
            Debug.Log("Player data has been reset. Please restart your game.");
        });

        try
        {
            foreach (var achievement in Game.dataModel.achievements)
            {
                try
                {
                    string network = string.Empty;
                    if (achievement.Value.platformIdentifiers.TryGetValue(SocialManager.ActiveNetwork, out network))
                    {
                        if (achievement.Value.isIncremental)
                        {
                            int progress = 0;
                            if (oldPlayerData.achievementProgress.TryGetValue(achievement.Key, out progress))
                            {
                                GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(network, -progress, (success) =>
                                {
                                    if (success)
                                    {
                                        Debug.LogFormat("Decremented progress {0} {1}", Localization.GetStringFormat("ACHIEVEMENT_NAME_{0}", achievement.Key), network);
                                    }
                                });
                            }
                        }
                        Social.ReportProgress(network, 0, (success) =>
                        {
                            if (success)
                            {
                                Debug.LogFormat("Reset achievement {0} {1}", Localization.GetStringFormat("ACHIEVEMENT_NAME_{0}", achievement.Key), network);
                            }
                        });
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        Game.BroadcastMessage(GameEvent.ACHIEVEMENT_RESET);
        SocialManager.SetPreferredNetwork(ThirdPartyIdentifiers.NONE);
    }

    [ConsoleCommand("sethostname", "Set the build info hostname", "server")]
    public static void SetHostName(string name)
    {
        Game.buildInfo.serverIPv4Address = name;
        Game.buildInfo.serverIPv6Address = name;
        Game.Instance.DisconnectFromServer();
        Game.Instance.ConnectToServer();
    }

    [ConsoleCommand("sethostport", "Set the build info port", "server")]
    public static void SetHostPort(int port)
    {
        Game.buildInfo.serverPort = port;
        Game.Instance.DisconnectFromServer();
        Game.Instance.ConnectToServer();
    }

    #endregion
}
