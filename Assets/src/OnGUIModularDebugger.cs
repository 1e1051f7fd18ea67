/*
 * Keeps a static list of modules, each a header plus a callback that appends its own lines to a
 * shared StringBuilder. Every OnGUI pass, while DebugConsoleEnabled is set, rebuilds the text in
 * list order and draws it as one label covering the screen; CreateInstance makes a single
 * persistent host object for this.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Draws the text of registered debug modules at the top of the screen while DebugConsoleEnabled
/// is set. Modules register at any time, also before the instance exists.
/// </summary>
public class OnGUIModularDebugger : MonoBehaviour
{
    public class Module
    {
        public string name;
        public string group;
        public Action<StringBuilder> draw;
        public Transform targetTransform;
    }

    public static bool DebugConsoleEnabled;

    static readonly List<Module> modules = new List<Module>();
    static OnGUIModularDebugger instance;

    readonly StringBuilder builder = new StringBuilder();

    /// <summary>
    /// The returned module is the handle RemoveModule needs; adding the same name twice makes two
    /// entries.
    /// </summary>
    public static Module AddModule(string name, Action<StringBuilder> draw, string group = "Default", Transform targetTransform = null)
    {
        var module = new Module { name = name, draw = draw, group = group, targetTransform = targetTransform };
        modules.Add(module);
        return module;
    }

    public static void RemoveModule(Module module)
    {
        modules.Remove(module);
    }

    public static void CreateInstance()
    {
        if (instance != null)
        {
            return;
        }
        var go = new GameObject("OnGUIModularDebugger");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<OnGUIModularDebugger>();
    }

    void OnGUI()
    {
        if (!DebugConsoleEnabled)
        {
            return;
        }

        // Reusing one builder avoids a new allocation each GUI pass; each module writes "[group]
        // name" and then its callback's lines.
        builder.Length = 0;
        for (int i = 0; i < modules.Count; i++)
        {
            builder.AppendFormat("[{0}] {1}", modules[i].group, modules[i].name).AppendLine();
            modules[i].draw(builder);
        }
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), builder.ToString());
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
