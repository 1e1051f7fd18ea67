/*
 * Moves a highlight image onto whichever target UI element is selected, using DOTween to animate
 * the move. Update polls the EventSystem's selected object against possibleTargets and passes a
 * match to SelectImage. SelectImage either snaps at once (when duration is 0) or tweens position,
 * scale, size, pivot and anchors toward the target. While a tween runs, the target is held in
 * mSliding; when the move tween completes it becomes selectedObject. From then on, LateUpdate
 * copies that target's layout every frame.
 */
#define USER_INTERFACE
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ImageSelector : MonoBehaviour
{
	public Ease easeType = Ease.OutBack;
	public RectTransform selectedObject;
	public float duration = 0.25f;
	public bool useNeighborsAsTargets = false;
	public bool forceOnTop = false;
	public float startAlpha;
	public float endAlpha = 1;

	public List<Image> possibleTargets = new List<Image>();
	Image mImage;
	RectTransform mTrans;
	RectTransform mSliding;

	void Start ()
	{
		mTrans = GetComponent<RectTransform>();
		mImage = GetComponent<Image>();
		SelectDefault();
		LateUpdate();
	}
	public void SelectDefault()
	{
		// Zeroing duration for the call makes SelectImage take its snap branch: 0.25 becomes 0,
		// the first target is snapped to, and then 0.25 is restored.
		GetPossibleTargets();
		if (possibleTargets.Count > 0)
		{
			var a = duration;
			duration = 0;
			SelectImage(possibleTargets[0].gameObject);
			duration = a;
		}
	}
	void OnEnable()
	{
		mTrans = GetComponent<RectTransform>();
		LateUpdate();
	}

	void GetPossibleTargets()
	{
		// The list is rescanned only when the parent's child count differs from the list length,
		// and this object itself is never added.
		if (useNeighborsAsTargets && mTrans.parent.childCount != possibleTargets.Count)
		{
			// Destroyed or deactivated entries are dropped before new siblings are added.
			possibleTargets.RemoveAll(q => q == null || !q.gameObject.activeSelf);
			foreach (Transform i in mTrans.parent)
			{
				if (i == transform || !i.gameObject.activeSelf) continue;
				var q = i.GetComponent<Image>();
				if (q && !possibleTargets.Contains(q)) possibleTargets.Add(q);
			}
		}
	}

	void Update ()
	{
		GetPossibleTargets();
		if (forceOnTop)
		{
			// As the last sibling, the highlight renders above the other UI siblings.
			mTrans.SetAsLastSibling();
		}
		// SelectImage returns early for the current or in-flight target, so calling it every frame
		// only acts when the selection changes.
		if (EventSystem.current.currentSelectedGameObject != null)
		foreach (var i in possibleTargets)
		{
			if (i != null && i.gameObject == EventSystem.current.currentSelectedGameObject)
			{
				SelectImage(i.gameObject);
				break;
			}
		}
	}

	void LateUpdate()
	{
		// Copying the settled target's layout each frame keeps the highlight on it if the target
		// moves or resizes.
		if (selectedObject != null && selectedObject.gameObject.activeSelf)
		{
			if (mImage != null)
			{
				mImage.enabled = true;
			}
			mTrans.position = selectedObject.position;
			mTrans.localScale = selectedObject.localScale;
			mTrans.sizeDelta = selectedObject.sizeDelta;
			mTrans.pivot = selectedObject.pivot;
			mTrans.anchorMax = selectedObject.anchorMax;
			mTrans.anchorMin = selectedObject.anchorMin;
		}
		else
		{
			if (mImage != null)
			{
				// With no settled target, the image stays visible only while a slide is in
				// progress.
				mImage.enabled = mSliding != null;
			}
		}
	}

	public void SelectImage(GameObject target)
	{
		var tf = target.GetComponent<RectTransform>();
		// Ignores targets without a RectTransform, inactive targets, the current target and the
		// target it is already sliding to.
		// Kill(this) stops every tween tagged with this id before new ones start.
		if (tf == null || selectedObject == tf || mSliding == tf || !target.activeSelf) return;
		DOTween.Kill(this);

		// The alpha is reset to startAlpha and fades to endAlpha over 0.1 s on every new
		// selection.
		if (mImage)
		{
			mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, startAlpha);
			var cFade = new Color(mImage.color.r, mImage.color.g, mImage.color.b, endAlpha);
			DOTween.To(() => {
				return mImage.color;
			} , x => {
				mImage.color = x;
			} , cFade, .1f).SetEase(easeType).SetId(this);
		}

		if (duration == 0)
		{
			mSliding = null;
			selectedObject = tf;
			LateUpdate();
		}
		else
		{
			// Clearing selectedObject stops LateUpdate from overwriting the tweened values
			// mid-slide.
			selectedObject = null;
			mSliding = tf;
			mTrans.DOMove(target.transform.position, duration).SetEase(easeType).SetId(this)
				.OnComplete(() => { selectedObject = tf; mSliding = null; });
			mTrans.DOScale(target.transform.localScale, duration).SetEase(easeType).SetId(this);
			// Size, pivot and anchors are tweened through getter/setter pairs, and all tweens
			// share this id so the next selection's Kill stops them together.
			DOTween.To(() => {
				return mTrans.sizeDelta;
			} , x => {
				mTrans.sizeDelta = x;
			} , tf.sizeDelta, duration).SetEase(easeType).SetId(this);
			DOTween.To(() => {
				return mTrans.pivot;
			} , x => {
				mTrans.pivot = x;
			} , tf.pivot, duration).SetEase(easeType).SetId(this);
			DOTween.To(() => {
				return mTrans.anchorMax;
			} , x => {
				mTrans.anchorMax = x;
			} , tf.anchorMax, duration).SetEase(easeType).SetId(this);
			DOTween.To(() => {
				return mTrans.anchorMin;
			} , x => {
				mTrans.anchorMin = x;
			} , tf.anchorMin, duration).SetEase(easeType).SetId(this);
		}
	}
}
