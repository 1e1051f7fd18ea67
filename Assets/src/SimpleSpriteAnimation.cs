/*
 * Cycles a sprite array, forward or backward, on an Image and/or SpriteRenderer on the same
 * GameObject, at fps frames per second in scaled or unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleSpriteAnimation : MonoBehaviour
{
	public Sprite[] frames;

	public uint fps;

	public bool ignoreTimescale;

	public bool playReversed;

	public int startOffset;

	private Image image;

	private float time;

	private SpriteRenderer spriteRenderer;

	private int nextIndex;

	private void Awake()
	{
		// startOffset picks the first frame, wrapped by the frame count.
		this.nextIndex += this.startOffset;
		this.nextIndex %= this.frames.Length;
		this.image = base.GetComponent<Image>();
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.UpdateSprite();
	}

	private void Update()
	{
		// Unscaled time keeps the animation running while the time scale is 0.
		this.time += ((!this.ignoreTimescale) ? Time.deltaTime : Time.unscaledDeltaTime);
		// With fps 0 the frame advances every frame. With fps 10 it advances once time reaches 0.1
		// s, and resetting time to 0 drops any surplus.
		if (this.fps == 0U || this.time >= 1f / this.fps)
		{
			this.time = 0f;
			this.UpdateSprite();
		}
	}

	/// <summary>
	/// Shows the current frame on whichever targets exist, then steps the index by one with
	/// wraparound.
	/// </summary>
	private void UpdateSprite()
	{
		if (this.image != null)
		{
			this.image.sprite = this.frames[this.nextIndex];
		}
		if (this.spriteRenderer != null)
		{
			this.spriteRenderer.sprite = this.frames[this.nextIndex];
		}
		if (this.playReversed)
		{
			this.nextIndex--;
			if (this.nextIndex < 0)
			{
				this.nextIndex = this.frames.Length - 1;
			}
		}
		else
		{
			this.nextIndex++;
		}
		this.nextIndex %= this.frames.Length;
	}
}
