/*
 * Copies the selected palette entry's colour onto the graphic on Awake and on component Reset,
 * optionally keeping the graphic's current alpha; nothing happens unless both graphic and palette
 * are set.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class PaletteColor : MonoBehaviour
{
	public Graphic graphic;
	public RuntimeColorPalette palette;
	public bool keepGraphicAlpha = true;

	// Editor
	[HideInInspector]
	public int selected;

	// Use this for initialization
	void Awake()
	{
		SetToPaletteColor();
	}

	void Reset()
	{
		graphic = GetComponent<Graphic>();
		selected = 0;

		SetToPaletteColor();
	}

	public void SetToPaletteColor()
	{
		if (graphic && palette)
		{
			var color = palette[selected].color;

			if (keepGraphicAlpha)
			{
				color.a = graphic.color.a;
			}

			graphic.color = color;
		}
	}
}
