/*
 * Runs a quick-chat menu in which a toggle opens a container of message icons. Hovering an icon
 * highlights it and its connecting lines and spins a wheel, and releasing the pointer closes the
 * menu and broadcasts the hovered message. Open and close each rebuild the one shared uiSequence
 * after ending the previous one. lastSelected is set on pointer enter and cleared on exit, and it
 * is read both by CloseChatUI to pick the message and by SpinWheel to speed up or slow down.
 * Sending is limited to once every 1.5 seconds of real time.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuickChatHUD : MonoBehaviour
{
	[Serializable]
	public class ImageConnection
	{
		public Image image;
		public UILine line;
		public QuickChatMsgData msg;

		/// <summary>
		/// Holds the running hover animation for this icon and is cleared when that animation
		/// completes.
		/// </summary>
		public Sequence tweenSequence;

		public int index
		{
			get { return image.transform.GetSiblingIndex(); }
		}

		internal void PrepareTweenSequence()
		{
			// Killing the current hover sequence lets enter and exit interrupt each other without
			// two sequences driving the same image and lines.
			if (tweenSequence != null)
			{
				tweenSequence.Kill();
			}

			tweenSequence = DOTween.Sequence();
			tweenSequence.OnComplete(() =>
			{
				tweenSequence = null;
			});
		}
	}

	private const float CHATUI_TWEEN_TIME = .25f;
	private const float CONNECTION_TWEEN_TIME = .2f;

	public RectTransform toggle;
	public RectTransform imagesContainer;
	public UILine topLine;
	public CanvasGroup fadeGroup;
	public Image fader;
	public Image chatWheel;

	public ImageConnection[] connections;

	private ImageConnection lastSelected;
	private Sequence uiSequence;
	private Coroutine wheelTween;
	private float faderTarget;
	private float lastMsgTime;
	private bool isOpen;

	private bool canSend
	{
		// Uses unscaled real time, so the cooldown ignores Time.timeScale. For example, after a
		// send at 10.0 s, canSend stays false until 11.5 s.
		get { return Time.realtimeSinceStartup - lastMsgTime >= 1.5f; }
	}

	private void Awake()
	{
		fadeGroup.alpha = 0;

		// The fader alpha set up in the scene is kept as the target that opening fades to, and the
		// fader then starts fully clear.
		faderTarget = fader.color.a;
		fader.color = Color.clear;

		// This is the collapsed state: the container sits on the toggle at zero scale and 100x100
		// size. The open and close tweens move between it and a centred 1000x600 container.
		imagesContainer.anchoredPosition = toggle.anchoredPosition;
		imagesContainer.localScale = Vector3.zero;
		imagesContainer.sizeDelta = new Vector2(100, 100);

		ToggleLines(false);

		for (int i = 0; i < connections.Length; i++)
		{
			ImageConnection c = connections[i];
			EventTrigger trigger = c.image.GetOrAdd<EventTrigger>();

			EventTrigger.Entry entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerEnter;
			// c is declared inside the loop, so each listener keeps its own connection.
			entry.callback.AddListener((bd) => CPointerEnter(c, bd));
			trigger.triggers.Add(entry);

			entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerExit;
			entry.callback.AddListener((bd) => CPointerExit(c, bd));
			trigger.triggers.Add(entry);

			entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerUp;
			entry.callback.AddListener((bd) => CloseChatUI());
			trigger.triggers.Add(entry);

			c.image.sprite = c.msg.sprite;
		}
	}

	public void ToggleChatUI()
	{
		if (isOpen)
		{
			CloseChatUI();
		}
		else
		{
			OpenChatUI();
		}
	}

	private void OpenChatUI()
	{
		// During the cooldown the menu will not even open.
		if (!canSend)
		{
			return;
		}

		isOpen = true;

		if (uiSequence != null)
		{
			// Kill(true) completes the old sequence first, so its targets jump to their end values
			// and the new tweens start from there.
			uiSequence.Kill(true);
		}

		uiSequence = DOTween.Sequence();

		const Ease _tweenEase = Ease.OutCubic;

		// The fade, move, scale and fader tweens run together for 0.25 s, then the size grows for
		// another 0.25 s.
		uiSequence.Append(fadeGroup.DOFade(1, CHATUI_TWEEN_TIME).SetEase(_tweenEase));
		uiSequence.Join(imagesContainer.DOAnchorPos(Vector2.zero, CHATUI_TWEEN_TIME)).SetEase(_tweenEase);
		uiSequence.Join(imagesContainer.DOScale(1, CHATUI_TWEEN_TIME).SetEase(Ease.InCubic));
		uiSequence.Join(fader.DOFade(faderTarget, CHATUI_TWEEN_TIME).SetEase(_tweenEase));
		uiSequence.Append(imagesContainer.DOSizeDelta(new Vector2(1000, 600), CHATUI_TWEEN_TIME).SetEase(_tweenEase));

		uiSequence.Play();

		ToggleLines(true);
	}

	private void CloseChatUI()
	{
		isOpen = false;
		// A message is sent only if an icon is still hovered and the cooldown has passed.
		// Otherwise the menu just animates closed.
		if (lastSelected != null && canSend)
		{
			lastMsgTime = Time.realtimeSinceStartup;

			GLog.LogFormat(GLogCategory.CLIENT, "User QuickChatMsg: {0}", lastSelected.msg.msg);
			Game.BroadcastMessage(GameEvent.UserQuickChatMsg, GameUnit.selectedUnit, lastSelected.msg.msg);
		}
		if (uiSequence != null && uiSequence.IsActive())
		{
			uiSequence.Kill(true);
		}

		uiSequence = DOTween.Sequence();

		const Ease _tweenEase = Ease.OutCubic;

		uiSequence.Append(imagesContainer.DOSizeDelta(new Vector2(100, 100), CHATUI_TWEEN_TIME).SetEase(_tweenEase));
		uiSequence.Append(imagesContainer.DOAnchorPos(toggle.anchoredPosition, CHATUI_TWEEN_TIME)).SetEase(_tweenEase);
		uiSequence.Join(imagesContainer.DOScale(0, CHATUI_TWEEN_TIME).SetEase(Ease.InCubic));
		uiSequence.Join(fadeGroup.DOFade(0, CHATUI_TWEEN_TIME).SetEase(_tweenEase));
		uiSequence.Join(fader.DOFade(0, CHATUI_TWEEN_TIME).SetEase(_tweenEase));

		// The lines are disabled only once the collapse finishes, so they stay visible while it
		// animates.
		uiSequence.OnComplete(() =>
		{
			uiSequence = null;
			ToggleLines(false);
		});
		uiSequence.Play();
	}

	private void ToggleLines(bool enabled)
	{
		topLine.enabled = enabled;
		for (int i = 0; i < connections.Length; i++)
		{
			connections[i].line.enabled = enabled;
		}
	}

	private void CPointerExit(ImageConnection c, BaseEventData eventData)
	{
		// Only leaving the currently selected icon clears the selection, so an enter on a new icon
		// that arrives before the old exit is not undone.
		if (lastSelected == c)
		{
			lastSelected = null;
		}

		c.PrepareTweenSequence();

		const Ease _tweenEase = Ease.OutQuad;
		c.tweenSequence.Append(c.image.transform.DOScale(1, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(c.line.DOFade(.5f, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(topLine.DOFade(.5f, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(DOTween.To(
				() => c.line.rectTransform.sizeDelta.y,
				(f) => { c.line.rectTransform.sizeDelta = new Vector2(c.line.rectTransform.sizeDelta.x, f); },
				5,
				CONNECTION_TWEEN_TIME)
			.SetEase(_tweenEase));
		c.tweenSequence.Join(DOTween.To(
				() => topLine.rectTransform.sizeDelta.y,
				(f) => { topLine.rectTransform.sizeDelta = new Vector2(topLine.rectTransform.sizeDelta.x, f); },
				5,
				CONNECTION_TWEEN_TIME)
			.SetEase(_tweenEase));
		c.tweenSequence.Join(chatWheel.DOFade(.5f, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Play();
	}

	private void CPointerEnter(ImageConnection c, BaseEventData eventData)
	{
		lastSelected = c;

		c.PrepareTweenSequence();

		const Ease _tweenEase = Ease.OutQuad;
		c.tweenSequence.Append(c.image.transform.DOScale(1.25f, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(c.line.DOFade(1, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(topLine.DOFade(1, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(DOTween.To(
			() => c.line.rectTransform.sizeDelta.y,
			(f) => { c.line.rectTransform.sizeDelta = new Vector2(c.line.rectTransform.sizeDelta.x, f); },
			10,
			CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(DOTween.To(
			() => topLine.rectTransform.sizeDelta.y,
			(f) => { topLine.rectTransform.sizeDelta = new Vector2(topLine.rectTransform.sizeDelta.x, f); },
			10,
			CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Join(chatWheel.DOFade(1, CONNECTION_TWEEN_TIME).SetEase(_tweenEase));
		c.tweenSequence.Play();

		// Only one spin coroutine runs at a time. SpinWheel sets wheelTween back to null when it
		// stops, which lets a later hover start it again.
		if (wheelTween == null)
		{
			wheelTween = StartCoroutine(SpinWheel());
		}
	}

	private IEnumerator SpinWheel()
	{
		float speed = 0;
		while (true)
		{
			chatWheel.transform.Rotate(Vector3.back, speed*Time.deltaTime);

			if (lastSelected != null)
			{
				// Speed rises at 2000 deg/s² while an icon is hovered and falls at 800 deg/s²
				// otherwise, clamped to 0 to 1000. From rest it reaches full speed after 0.5 s,
				// and from full speed it stops 1.25 s after the hover ends.
				speed += 2000*Time.deltaTime;
			}
			else
			{
				speed -= 800*Time.deltaTime;
			}
			speed = Mathf.Clamp(speed, 0, 1000);

			// The loop ends only when nothing is selected and the wheel has fully stopped.
			if (lastSelected == null && speed == 0)
			{
				break;
			}

			yield return null;
		}
		wheelTween = null;
	}
}
