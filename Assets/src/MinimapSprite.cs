/*
 * Registers with the minimap once Minimap.Instance exists, and unregisters on disable, which
 * releases its pooled Image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MinimapSprite : MonoBehaviour
{
	public Sprite icon;
	public Color color = Color.white;
	[HideInInspector]
	public Image sprite;

	void OnEnable()
	{
	}

	IEnumerator Add()
	{
		while (!Minimap.Instance)
		{
			yield return null;
		}
		Minimap.AddObject(this);
	}

	void OnDisable()
	{
		Minimap.RemoveObject(this);
	}
}
