using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using Object = UnityEngine.Object;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class SpriteMapModule : ScriptableObject, IEnumerable, IDictionary<string, Sprite>
{
	#region Serialized Fields
	public string atlasName;
	public Sprite[] sprites;
	#endregion

	#region Cached Properties
	private Dictionary<string, Sprite> cachedMap;

	private Dictionary<string, Sprite> spriteMap
	{
		get
		{
			if (cachedMap == null || !Application.isPlaying)
			{
				cachedMap = new Dictionary<string, Sprite>();
				if (sprites == null)
					return cachedMap;

				for (int i = 0; i < sprites.Length; i++)
				{
					if (sprites[i])
						cachedMap.Add(sprites[i].name, sprites[i]);
				}
			}

			return cachedMap;
		}
		set
		{
			cachedMap = value;
			sprites = new Sprite[cachedMap.Count];
			var i = 0;
			foreach (var kvp in cachedMap)
			{
				sprites[i] = kvp.Value;
				++i;
			}
		}
	}
	#endregion

	#region Public Methods
	public void AddOrUpdate(string key, Sprite value)
	{
		var v = spriteMap;

		if (v.ContainsKey(key))
			v[key] = value;
		else
			v.Add(key, value);

		spriteMap = v;
	}

	public Sprite GetSprite(string key)
	{
		if (!ContainsKey(key))
			return ContainsKey("empty") ? spriteMap["empty"] : null;

		return spriteMap[key];
	}
	#endregion

	#region Implement IDictionary
	public void Add(string key, Sprite value)
	{
		var v = spriteMap;
		v.Add(key, value);
		spriteMap = v;
	}

	public bool ContainsKey(string key)
	{
		return spriteMap.ContainsKey(key);
	}

	public ICollection<string> Keys
	{
		get
		{
			var spriteNames = new string[sprites.Length];
			for (int i = 0; i < sprites.Length; i++)
			{
				if (sprites[i])
					spriteNames[i] = sprites[i].name;
			}

			return spriteNames;
		}
	}

	public bool Remove(string key)
	{
		var map = spriteMap;
		var b = map.Remove(key);
		spriteMap = map;
		return b;
	}

	public bool TryGetValue(string key, out Sprite value)
	{
		return spriteMap.TryGetValue(key, out value);
	}

	public ICollection<Sprite> Values
	{
		get
		{
			return sprites;
		}
	}

	public Sprite this[string key]
	{
		get
		{
			return spriteMap[key];
		}
		set
		{
			var map = spriteMap;
			map[key] = value;
			spriteMap = map;
		}
	}

	public IEnumerator GetEnumerator()
	{
		return spriteMap.GetEnumerator();
	}

	public void Add(KeyValuePair<string, Sprite> item)
	{
		var map = this.spriteMap;
		map.Add(item.Key, item.Value);
		this.spriteMap = map;
	}

	public void Clear()
	{
		this.sprites = new Sprite[0];
		cachedMap = null;
	}

	public bool Contains(KeyValuePair<string, Sprite> item)
	{
		return spriteMap.ContainsKey(item.Key) && spriteMap.ContainsValue(item.Value);
	}

	public void CopyTo(KeyValuePair<string, Sprite>[] array, int arrayIndex)
	{
		((ICollection<KeyValuePair<string, Sprite>>)this.spriteMap).CopyTo(array, arrayIndex);
	}

	public int Count
	{
		get
		{
			return sprites.Length;
		}
	}

	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}
	
	public bool Remove(KeyValuePair<string, Sprite> item)
	{
		var map = this.spriteMap;
		var b = map.Remove(item.Key);
		this.spriteMap = map;
		return b;
	}

	IEnumerator<KeyValuePair<string, Sprite>> IEnumerable<KeyValuePair<string, Sprite>>.GetEnumerator()
	{
		return this.spriteMap.GetEnumerator();
	}
	#endregion
}
