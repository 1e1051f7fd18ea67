/*
 * Shows a world-space text bubble that scales in, holds for displayDuration seconds, scales out in
 * reverse, and then destroys itself. With a 0.3 s animation and no delay, it is destroyed after
 * 2.6 s. Without a scaleAnimation, the coroutine does nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : WorldSpaceUIObject
{
	public Text text;
	public Image bg;
	public ScaleAnimation scaleAnimation;

	public float displayDuration = 2;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		StartCoroutine(Animate());
		text.rectTransform.anchoredPosition = new Vector2(150, 0);
		text.rectTransform.sizeDelta = new Vector2(300, 100);
	}

	IEnumerator Animate()
	{
		if (scaleAnimation)
		{
			scaleAnimation.reverse = false;
			scaleAnimation.Play(false);
			yield return new WaitForSeconds(scaleAnimation.duration + scaleAnimation.delay + displayDuration);
			scaleAnimation.Reset();
			scaleAnimation.reverse = true;
			scaleAnimation.Play(false);
			yield return new WaitForSeconds(scaleAnimation.duration + scaleAnimation.delay);
			Destroy(mGameObject);
		}
	}

	public void SetText(string s)
	{
		text.text = s;
	}
}
