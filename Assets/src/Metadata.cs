using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A way to attach custom metadata to game objects
/// This should only be used to store simple types such as ints and floats
/// </summary>
public class Metadata : MonoBehaviour, ISerializationCallbackReceiver {
    /// <summary>
    /// Unity cannot serialize a Dictionary, so its contents are mirrored into the keys and values
    /// lists.
    /// </summary>
    Dictionary<string, string> lookup = new Dictionary<string, string>();

    [SerializeField, HideInInspector]
    private List<string> keys = new List<string>();
    [SerializeField, HideInInspector]
    private List<string> values = new List<string>();

    /// <summary>
    /// Get the meta data with the specified key.
    /// </summary>
    /// <param name="key">Key.</param>
    public T Get<T>(string key) {
        // Throws if the key is missing. The stored string is converted with the current culture,
        // so "3" becomes int 3.
        return (T)System.Convert.ChangeType(lookup[key], typeof(T));
    }


    public void OnAfterDeserialize() {
        if (keys.Count != values.Count)
            throw new System.Exception();

        lookup = new Dictionary<string, string>();

        for (int i = 0; i < keys.Count; i++)
            lookup.Add(keys[i], values[i]);
        
    }

    public void OnBeforeSerialize() {
        keys = new List<string>();
        values = new List<string>();

        foreach (var v in lookup) { keys.Add(v.Key); values.Add(v.Value); }
    }
}
