/*
 * Scrolls a river material's two normal-map offsets and its foam offset every frame. Each flow
 * axis combines a steady scroll, the fractional part of speed times time, with a sine jitter. Each
 * cross axis is a wrapped sine wiggle. OnEnable takes the renderer's material, disables the
 * component when it lacks _NormalMapOffset, and logs any exception through GLog.
 */
using System;
using UnityEngine;

public class Water_RiverScroll : MonoBehaviour
{
	private Material m;

	private Vector4 offset;

	private Vector2 foamOffset;

	public Vector2 scrollSpeed = new Vector2(0.5f, 0.6f);

	public Vector2 scrollVariance = new Vector2(0.2f, 0.1f);

	public Vector2 scrollJitter = new Vector2(0.8f, 0.7f);

	public Vector2 wiggleAmount = new Vector2(0.2f, -0.3f);

	public Vector2 wiggleFrequency = new Vector2(0.3f, 0.1f);

	public float foamScrollSpeed = 0.6f;

	public float foamScrollVariance = 0.4f;

	public float foamScrollJitter = 0.8f;

	private void OnEnable()
	{
		try
		{
			if (base.gameObject.GetComponent<Renderer>().material)
			{
				this.m = base.gameObject.GetComponent<Renderer>().material;
			}
			if (!this.m.HasProperty("_NormalMapOffset"))
			{
				base.enabled = false;
			}
			else
			{
				this.Update();
			}
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.Gameplay, e);
		}
	}

	private void Update()
	{
		// The packed offsets are reused every frame: xy drives the first normal map and zw the
		// second.
		this.offset = this.m.GetColor("_NormalMapOffset");
		// For example, scrollSpeed.x 0.5 at time 3 gives 1.5, wrapped to 0.5. Adding sin(3 × 0.8)
		// × 0.2 ≈ 0.135 gives about 0.635, which the next wrap leaves unchanged.
		this.offset.x = this.scrollSpeed.x * Time.time - Mathf.FloorToInt(this.scrollSpeed.x * Time.time);
		this.offset.x += Mathf.Sin(Time.time * this.scrollJitter.x) * this.scrollVariance.x;
		this.offset.x -= Mathf.FloorToInt(this.offset.x);
		// y and w wiggle sideways with no steady scroll, and wrapping maps negative values into
		// [0, 1).
		this.offset.y = this.wiggleAmount.x * Mathf.Sin(Time.time * this.wiggleFrequency.x);
		this.offset.y -= Mathf.FloorToInt(this.offset.y);
		// The second normal map takes the .y settings.
		this.offset.z = this.scrollSpeed.y * Time.time - Mathf.FloorToInt(this.scrollSpeed.y * Time.time);
		this.offset.z += Mathf.Sin(Time.time * this.scrollJitter.y) * this.scrollVariance.y;
		this.offset.z -= Mathf.FloorToInt(this.offset.z);
		this.offset.w = this.wiggleAmount.y * Mathf.Sin(Time.time * this.wiggleFrequency.y);
		this.offset.w -= Mathf.FloorToInt(this.offset.w);
		this.m.SetColor("_NormalMapOffset", this.offset);
		this.foamOffset = this.m.GetTextureOffset("_DetailMap");
		// The foam scrolls only along x, with its own speed, jitter and variance.
		this.foamOffset.x = this.foamScrollSpeed * Time.time - Mathf.FloorToInt(this.foamScrollSpeed * Time.time);
		this.foamOffset.x += Mathf.Sin(Time.time * this.foamScrollJitter) * this.foamScrollVariance;
		this.foamOffset.x -= Mathf.FloorToInt(this.foamOffset.x);
		this.m.SetTextureOffset("_DetailMap", this.foamOffset);
	}
}
