/*
 * Makes a UI element pulse by animating a hidden copy of it, which is wrapped in a CanvasGroup and
 * placed right after the original among its siblings. InitPulse builds or refreshes that copy and
 * caches it by root in a static dictionary. Pulse then takes a pooled PulseTween, which grows the
 * copy and fades it from startAlpha to zero. When the fade completes, the copy is hidden again and
 * the PulseTween returns itself to ObjectPool. IsPulsing reports whether DOTween still runs on the
 * cached copy or its transform.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;
using UnityEngine.UI;

public static class PulseEffect
{
	public class PulseTween : IPooledObject
	{
		private CanvasGroup pulser;
		private bool isInitialized;

		public event TweenCallback OnComplete;
		public event TweenCallback OnStart;

		public Tweener scaleTween { get; private set; }
		public Tweener alphaTween { get; private set; }

		public bool isPooled { get; set; }

		public void Init(CanvasGroup pulser, float scale, float startAlpha, float duration)
		{
			// Setup happens once per use. A second Init before the pool resets isInitialized does
			// nothing, and so does an Init on an instance still sitting in the pool.
			if (!isInitialized && !isPooled)
			{
				this.pulser = pulser;
				// Killing earlier tweens on the same copy stops an unfinished pulse from driving
				// the scale or alpha alongside the new one.
				pulser.transform.DOKill();
				pulser.DOKill();

				// we do this after killing the DOTween as we want the target prepared before the tween takes
				// over our code
				pulser.transform.localScale = Vector3.one;
				pulser.alpha = startAlpha;

				scaleTween = pulser.transform.DOScale(scale, duration);
				alphaTween = pulser.DOFade(0, duration)
				                   .OnComplete(InternalOnComplete)
				                   .OnStart(InternalOnStart);

				isInitialized = true;
			}
		}

		private void InternalOnStart()
		{
			// InitPulse leaves the copy inactive, so it becomes visible only once the alpha tween
			// begins.
			pulser.gameObject.SetActive(true);

			if (OnStart != null)
			{
				OnStart();
			}
		}

		private void InternalOnComplete()
		{
			if (pulser && pulser.gameObject)
			{
				pulser.gameObject.SetActive(false);
			}

			if (OnComplete != null)
			{
				OnComplete();
			}

			// Returning to the pool runs OnPushedToPool, which clears both events so a reused
			// instance never calls earlier handlers.
			ObjectPool<PulseTween>.Return(this);
		}

		public void OnPushedToPool()
		{
			isInitialized = false;
			OnComplete = null;
			OnStart = null;
		}

		public void OnPoppedFromPool()
		{
			isInitialized = false;
		}
	}

	private static Dictionary<RectTransform, CanvasGroup> pulsers = new Dictionary<RectTransform, CanvasGroup>();

	public static void InitPulse(RectTransform root)
	{
		CanvasGroup pulser;
		// The !pulser test also catches a cached copy that Unity has since destroyed, so a fresh
		// copy is built.
		if (!pulsers.TryGetValue(root, out pulser) || !pulser)
		{
			pulser = UnityEngine.Object.Instantiate(root).GetOrAdd<CanvasGroup>();
			pulser.transform.SetParent(root.parent, false);
			pulser.transform.SetSiblingIndex(root.GetSiblingIndex() + 1);
			pulser.blocksRaycasts = false;
			pulser.alpha = 0;
			pulser.gameObject.SetActive(false);

			pulsers[root] = pulser;

			// Outlines and shadows are removed so only the copy's flat content pulses.
			pulser.TryDestroy<Outline>();
			pulser.TryDestroy<Shadow>();
		}

		Text text = root.GetComponent<Text>();
		if (text)
		{
			// The label is copied on every call, so a pulse always shows the root's current text
			// rather than the text it had when the copy was built.
			pulser.GetComponent<Text>().text = text.text;
		}

		pulser.GetComponent<RectTransform>().SetPivot(new Vector2(.5f, .5f));
	}

	public static PulseTween Pulse(RectTransform root, float scale, float startAlpha, float duration)
	{
		InitPulse(root);
		CanvasGroup pulser = pulsers[root];

		PulseTween ret = ObjectPool<PulseTween>.Get(true);
		ret.Init(pulser, scale, startAlpha, duration);
		return ret;
	}

	public static bool IsPulsing(RectTransform root)
	{
		CanvasGroup pulser;
		if (!pulsers.TryGetValue(root, out pulser) || !pulser)
		{
			return false;
		}

		return DOTween.IsTweening(pulser) || DOTween.IsTweening(pulser.transform);
	}
}
