/*
 * A Unity UI button that fades its child Text with the same colours as its own colour-tint
 * transition. It also clears the EventSystem selection one frame after a pointer release, and
 * plays an audio cue on release when one is assigned. Because it runs in edit mode, the tint code
 * looks for the Text lazily.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class BetterButton : Button
{
	public AudioCue cue;

	public RectTransform rectTransform
	{
		get;
		private set;
	}

	DraggableObjectBase draggable;
	Text text;
	bool usingPointerUp = true;

	public Text label
	{
		get
		{
			return text;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		rectTransform = GetComponent<RectTransform>();

		text = GetComponentInChildren<Text>();

		// With no cue assigned, OnPointerUp skips PlayDefault, so it never calls into a missing
		// cue.
		if (!cue)
		{
			usingPointerUp = false;
		}
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		base.DoStateTransition(state, instant);

		// In edit mode the child Text may not have been found yet, so the lookup is retried here.
		// In play mode a missing Text is left alone and only the button graphic transitions.
		if (!text)
		{
			if (!Application.isPlaying)
			{
				text = GetComponentInChildren<Text>();

				if (!text)
				{
					return;
				}
			}
			else
			{
				return;
			}
		}

		// The text is tinted only under ColorTint and reuses the button's ColorBlock, so both fade
		// together. The two trailing true arguments ignore time scale and include alpha.
		if (transition == Transition.ColorTint)
		{
			switch (state)
			{
				case SelectionState.Normal:
					text.CrossFadeColor(colors.normalColor, instant ? 0 : colors.fadeDuration, true, true);
					break;
				case SelectionState.Highlighted:
					text.CrossFadeColor(colors.highlightedColor, instant ? 0 : colors.fadeDuration, true, true);
					break;
				case SelectionState.Pressed:
					text.CrossFadeColor(colors.pressedColor, instant ? 0 : colors.fadeDuration, true, true);
					break;
				case SelectionState.Disabled:
					text.CrossFadeColor(colors.disabledColor, instant ? 0 : colors.fadeDuration, true, true);
					break;
			}
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);

		// Deselection is deferred a frame and skipped while the EventSystem is already changing
		// selection. The check on this covers the button being destroyed before that frame.
		if (!EventSystem.current.alreadySelecting)
		{
			ThreadedDelegate.ExecuteNextFrame(() =>
			{
				if (this && EventSystem.current.currentSelectedGameObject == gameObject)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}
			});
		}

		if (usingPointerUp)
		{
			cue.PlayDefault();
		}
	}
}
