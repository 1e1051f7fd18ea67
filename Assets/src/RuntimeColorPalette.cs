/*
 * Stores a list of named colours as an asset, which can be read by index, by name or by an enum
 * value's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(menuName = "RBCustom/RuntimeColorPalette")]
public class RuntimeColorPalette : ScriptableObject {

	public List<RuntimeColor> colors = new List<RuntimeColor>();

    public int count
    {
        get
        {
            return colors.Count;
        }
    }

    public RuntimeColor this[int index]
    {
        get
        {
            return colors[index];
        }

        set
        {
            colors[index] = value;
        }
    }

    public RuntimeColor this[string name]
    {
        get
        {
            // Linear search: with duplicate names the first match wins, and null is returned when
            // none matches.
            for (int i = 0; i < colors.Count; i++)
            {
                if (colors[i].name == name)
                {
                    return colors[i];
                }
            }

            return null;
        }
    }

    public RuntimeColor Get(Enum e)
    {
        // Matches the enum value's ToString text, so an enum member Red finds the entry named
        // "Red".
        string val = e.ToString();
        for (int i = 0; i < colors.Count; i++)
        {
            if (colors[i].name == val)
            {
                return colors[i];
            }
        }
        return null;
    }
}

[Serializable]
public class RuntimeColor
{
	public string name;
	public Color color;
}
