using System;
using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class SpriteMap : ScriptableObject
{
    #region Inner Classes
    [Serializable]
    public class ModuleSprite
    {
        public string name;
        public string module;
    }
    #endregion

    #region Constants/Readonly
    public const string path = "SpriteMap";
    public const string modulePath = "SpriteMapModule";
    public const string moduleFormat = "SpriteMapModule_{0}";
    #endregion

    #region Serialized Fields
    public Sprite nullSprite;
    public string[] modulePaths;
    public ModuleSprite[] moduleSprites;
    #endregion

    #region Static/Private Fields
    private static Dictionary<string, int> mapIndex;
    private static Dictionary<string, SpriteMapModule> loadedModules;
    #endregion

    #region MonoBehaviour
    private void OnEnable()
    {
        loadedModules = new Dictionary<string, SpriteMapModule>();
        mapIndex = new Dictionary<string, int>();
        if (moduleSprites != null)
        {
            for (int i = 0; i < moduleSprites.Length; i++)
            {
                string name = moduleSprites[i].name.ToLowerInvariant();
                if (mapIndex.ContainsKey(name))
                    continue;

                mapIndex.Add(name, i);
            }
        }
    }
    #endregion

    #region Private Methods
    private Sprite LoadSprite(string module, string name)
    {
        if (loadedModules.ContainsKey(module))
        {
            Sprite sprite = loadedModules[module].GetSprite(name);
            if (sprite == null)
                return nullSprite;

            return sprite;
        }

        for (int i = 0; i < modulePaths.Length; i++)
        {
            if (modulePaths[i].EndsWith(string.Format(moduleFormat, module)))
            {
                SpriteMapModule asset = Instantiate(Resources.Load<SpriteMapModule>(modulePaths[i]));
                loadedModules.Add(module, asset);
                return LoadSprite(module, name);
            }
        }

        return nullSprite;
    }
    #endregion

    #region Public Methods
    public Sprite GetSprite(string name)
    {
        name = name.ToLowerInvariant();
        if (mapIndex.ContainsKey(name))
        {
            ModuleSprite moduleSprite = moduleSprites[mapIndex[name]];
            return LoadSprite(moduleSprite.module, moduleSprite.name);
        }

        return nullSprite;
    }

    public static void UnloadSpriteModule(string moduleName, bool cleanupResources)
    {
        if (loadedModules.ContainsKey(moduleName))
        {
            SpriteMapModule asset = loadedModules[moduleName];
            loadedModules.Remove(moduleName);
            Destroy(asset);
        }

        if (cleanupResources)
            Resources.UnloadUnusedAssets();
    }

    public static void UnloadAllSprites(bool cleanupResources)
    {
        string[] keys = new string[loadedModules.Count];
        loadedModules.Keys.CopyTo(keys, 0);
        for(int i = 0; i < keys.Length; i++)
        {
            UnloadSpriteModule(keys[i], false);
        }

        if (cleanupResources)
            Resources.UnloadUnusedAssets();
    }
    #endregion
}
