/*
 * Shows a chat icon that pops in, fades out over three seconds and shrinks away at the end, then
 * hands its GameObject back to Recycler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuickChatMsgPopup : MonoBehaviour
{
	public const float TWEEN_TIME = 3;

	public Image chatIcon;
	private RectTransform rectTransform;
	private CanvasGroup group;

	private void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		group = GetComponent<CanvasGroup>();
	}

	public void Fire(Sprite sprite)
	{
		chatIcon.sprite = sprite;

		// Position, rotation and alpha are reset on each Fire, because a recycled instance keeps
		// the values from its last run.
		rectTransform.localPosition = (Vector3.up*100);
		rectTransform.localRotation = Quaternion.identity;
		group.alpha = 1;

		Sequence tween = DOTween.Sequence();
		
		transform.localScale = Vector3.zero;
		// The pop-in runs on its own, outside the sequence.
		transform.DOScale(1, .25f).SetEase(Ease.OutBack);
		// The delay is 11/4 * (3/3) = 2.75 s, so the 0.25 s shrink ends at 3 s, together with the
		// fade.
		tween.Append(transform.DOScale(0, .25f).SetEase(Ease.InBack).SetDelay(11/4f * (TWEEN_TIME/3)));
		tween.Join(group.DOFade(0, TWEEN_TIME));
		tween.Play();
		tween.OnComplete(() => Recycler.Recycle(gameObject, false));
	}
}
