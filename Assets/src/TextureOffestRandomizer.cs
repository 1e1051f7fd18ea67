/*
 * Periodically jumps the texture offsets of chosen material slots on this renderer to random
 * positions. Start either keeps the shared materials or swaps the listed slots for copies used
 * only by this renderer. Randomize then rewrites the offsets every interval seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class TextureOffestRandomizer : MonoBehaviour
{
	public bool sharedMaterials;

	public float interval = 1f;

	public int[] materialNumbers = new int[]
	{
		0
	};

	public string[] matProperties = new string[]
	{
		"_MainTex"
	};

	public Vector2[] randomizeXY = new Vector2[]
	{
		Vector2.one
	};

	private Material[] mats;

	private bool randomize = true;

	private void Start()
	{
		// With sharedMaterials, offset changes show on every renderer that uses the same
		// materials.
		if (this.sharedMaterials)
		{
			this.mats = base.GetComponent<Renderer>().sharedMaterials;
		}
		else
		{
			this.mats = base.GetComponent<Renderer>().sharedMaterials;
			for (int i = 0; i < this.materialNumbers.Length; i++)
			{
				if (this.mats.Length > this.materialNumbers[i])
				{
					this.mats[this.materialNumbers[i]] = new Material(this.mats[this.materialNumbers[i]]);
					this.mats[this.materialNumbers[i]].name += " (Instance)";
				}
			}
		}
		// The array is assigned back so that the copied materials replace the originals on this
		// renderer.
		base.GetComponent<Renderer>().sharedMaterials = this.mats;
		if (this.randomize)
		{
			this.StartCoroutine(this.Randomize());
		}
	}

	private IEnumerator Randomize()
	{
		// randomize is never cleared here, so the loop repeats for as long as the coroutine runs.
		while (this.randomize)
		{
			yield return Yielders.Seconds(this.interval);
			// One random pair per tick is applied to every listed material and property.
			Vector2 randomOffset = new Vector2(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			for (int i = 0; i < this.materialNumbers.Length; i++)
			{
				Material mat = this.mats[this.materialNumbers[i]];
				for (int j = 0; j < this.matProperties.Length; j++)
				{
					if (mat.HasProperty(this.matProperties[j]))
					{
						Vector2 cValue = mat.GetTextureOffset(this.matProperties[j]);
						// randomizeXY[j] pairs with matProperties[j], and an axis changes only
						// when its component is exactly 1, so (1, 0) randomizes x and keeps y.
						if (this.randomizeXY[j].x == 1f)
						{
							cValue.x = randomOffset.x;
						}
						if (this.randomizeXY[j].y == 1f)
						{
							cValue.y = randomOffset.y;
						}
						mat.SetTextureOffset(this.matProperties[j], cValue);
					}
				}
			}
		}
		yield break;
	}
}
