/*
 * Shows dialog sequences one at a time in a modal popup. The static PlayDialog hands its work to
 * the queued-modal system, which creates the shared instance if needed and adds the sequence to
 * its queue. Update then starts one DoDialogSequence coroutine at a time, and closes the menu once
 * the queue is empty and nothing is running. The coroutine shows the speakers' faces and can set
 * timeScale to 0. It then alternates speakers between the left and right sides, sliding the speech
 * window and typing each line. runningdialog and pausedSpeed are shared with PlayDialog, so a
 * forced interruption can still restore the game speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class Menu_PopupDialog : Menu_QueuedModal
{
	/// <summary>
	/// Move tweens last 0.5 × 0.75 = 0.375 s and image fades last 0.5 × 1 = 0.5 s; the window fades
	/// use 0.4 × FADE_TWEEN_MULTIPLIER.
	/// </summary>
	const float TWEEN_MULTIPLIER = 0.75f;
	const float FADE_TWEEN_MULTIPLIER = 1f;

	/// <summary>
	/// Set lazily inside PlayDialog's queued action, so later PlayDialog calls reach the same menu.
	/// </summary>
	private static Menu_PopupDialog instance;

	public Image leftImage;
	public Image rightImage;

	public Text speechText;
	public Text speakerText;

	public Image speechWindow;

	public AudioClip panelSlideAudio;

   	/// <summary>
   	/// runningdialog is non-null only while a sequence's coroutine owns the popup; Update uses it
   	/// to decide between starting the next sequence and closing.
   	/// </summary>
   	Queue<DialogSequence> queuedDialog = new Queue<DialogSequence>();
   	DialogSequence runningdialog;

	/// <summary>
	/// Set by OnTapped and cleared before every wait, so a tap made earlier cannot skip the next
	/// line.
	/// </summary>
	bool tapped;

	// Speed to restore if a running sequence that paused the game is stopped early; 0 when none.
	float pausedSpeed;

	/// <summary>
	/// Rest position of the speech window, captured one frame after Awake; the MoveWindow methods
	/// offset from it by ±500 on x.
	/// </summary>
	Vector3 speechWindowPos;

	protected override void Awake()
	{
		rightImage.color = Color.clear;
		leftImage.color = Color.clear;

		// On the next frame, each face is put 300 units outside its rest position and slides back
		// while fading from clear to white; SetUpdate(true) runs these tweens on unscaled time, so
		// they also play while timeScale is 0.
		ThreadedDelegate.ExecuteNextFrame(() =>
		{
			speechWindowPos = speechWindow.transform.localPosition;
		
		
			Vector3 originalPosition = leftImage.transform.localPosition;
			leftImage.transform.localPosition = new Vector3(originalPosition.x - 300f, originalPosition.y, originalPosition.z);
			leftImage.transform.DOLocalMove(originalPosition, 0.5f * TWEEN_MULTIPLIER).SetUpdate(true);
			originalPosition = rightImage.transform.localPosition;
			rightImage.transform.localPosition = new Vector3(originalPosition.x + 300f, originalPosition.y, originalPosition.z);
			rightImage.transform.DOLocalMove(originalPosition, 0.5f * TWEEN_MULTIPLIER).SetUpdate(true);
			leftImage.DOColor(Color.white, 0.5f * FADE_TWEEN_MULTIPLIER).SetUpdate(true);
			rightImage.DOColor(Color.white, 0.5f * FADE_TWEEN_MULTIPLIER).SetUpdate(true);
		});

		base.Awake();
	}

	public void OnTapped()
	{
		tapped = true;
	}

	private void Update()
	{
		if (queuedDialog.Count > 0)
		{
			if (runningdialog == null)
			{
				runningdialog = queuedDialog.Dequeue();
				if (runningdialog.initialDelay > 0f)
				{
					canvasGroup.alpha = 0f;
					canvasGroup.interactable = false;
				}
				// StartCoroutine runs the sequence synchronously up to its first yield, so the
				// delay, face setup and alpha changes take effect on this frame.
				StartCoroutine(DoDialogSequence(runningdialog));
			}
		}
		else if (runningdialog == null)
		{
			Close();
		}
	}

	System.Collections.IEnumerator DoDialogSequence(DialogSequence sequence)
	{
		runningdialog = sequence;
		if (sequence.initialDelay > 0f)
		{
			canvasGroup.alpha = 0f;
			canvasGroup.interactable = false;
			yield return Yielders.Seconds(sequence.initialDelay);
		}

		canvasGroup.alpha = 1f;
		leftImage.gameObject.SetActive(false);
		rightImage.gameObject.SetActive(false);

		// A first pass shows at most two faces (index 0 on the left, index 1 on the right) and
		// plays each one's tween forward.
		for (int i = 0; i < Mathf.Min(sequence.speakers.Count, 2); i++)
		{
			var currentSpeaker = sequence.speakers[i];
			Image image = (i % 2 == 0 ? leftImage : rightImage);
			image.sprite = currentSpeaker.face;
			image.gameObject.SetActive(true);
			image.GetComponent<DOTweenAnimation>().DOPlayForward();
		}

		yield return null;

		// The speed to restore is never below 1; for example, a timeScale of 0.5 is restored as 1
		// after a pausing sequence.
		float originalSpeed = Mathf.Max(Time.timeScale, 1f);
		if (sequence.pauseGame)
		{
			Time.timeScale = 0f;
			// Recorded so that PlayDialog can restore the speed if it stops this coroutine before
			// the restore at the end runs.
			pausedSpeed = originalSpeed;
		}

		var speakerCount = 0;
		// Input on the popup is blocked for the first second of the sequence.
		DelayInteractable(1f);
		for (var i = 0; i < sequence.speakers.Count; i++)
		{
			var currentSpeaker = sequence.speakers[i];
			speakerText.text = Localization.GetString(currentSpeaker.speakerName).ToUpperInvariant();

			// Speaker parity picks the side: speakers 0, 2 and 4 use the left image, and 1 and 3
			// use the right. The speaking face plays its tween backwards and the other face plays
			// forwards.
			Image image = (speakerCount % 2 == 0 ? leftImage : rightImage);
			image.sprite = currentSpeaker.face;
			image.gameObject.SetActive(true);
			image.GetComponent<DOTweenAnimation>().DOPlayBackwards();

			var otherImage = (speakerCount % 2 == 0 ? rightImage : leftImage);
			otherImage.GetComponent<DOTweenAnimation>().DOPlayForward();

			Tweener windowTween;

			// The window slides toward the speaker's side while fading out, then returns to rest
			// and fades in (with the slide sound) from the OnComplete.
			if (speakerCount % 2 == 0)
				windowTween = MoveWindowLeft().OnComplete(() => MoveWindowNormal());
			else
				windowTween = MoveWindowRight().OnComplete(() => MoveWindowNormal());

			for (var j = 0; j < currentSpeaker.lines.Count; j++)
			{
				var line = currentSpeaker.lines[j];
				speechText.text = string.Empty;

				// Typing waits until the slide-out tween has finished.
				yield return windowTween.WaitForCompletion();
				speechText.DOText(Localization.GetString(line.line), line.animationDuration).SetUpdate(true);

				// Without waitForTap, a line has two phases, each ended early by a tap: typing for
				// animationDuration, then showing the full text for displayDuration. With
				// durations of 2 and 3, a line advances after 5 real seconds. Real time is used
				// because timeScale may be 0.
				if (sequence.waitForTap)
				{
					yield return StartCoroutine(WaitForTap());
				}
				else
				{
					float waitTime = line.animationDuration;
					float startTime = Time.realtimeSinceStartup;
					tapped = false;
					while (Time.realtimeSinceStartup - startTime < waitTime && !tapped)
					{
						yield return null;
					}

					// Jumps the typing tween to its end, so a tap during typing shows the whole
					// line at once.
					speechText.DOComplete();

					waitTime = line.displayDuration;
					startTime = Time.realtimeSinceStartup;
					tapped = false;
					while (Time.realtimeSinceStartup - startTime < waitTime && !tapped)
					{
						yield return null;
					}
				}
			}

			speakerCount++;
		}

		if (sequence.pauseGame)
		{
			Time.timeScale = originalSpeed;
			pausedSpeed = 0f;
		}

		// Clearing this lets Update start the next queued sequence, or close the popup.
		runningdialog = null;
	}

	/// <summary>
	/// Kills any fade or move still running on the window so that tweens don't fight. It fades the
	/// window out and moves it 500 units left of rest, returning the move tween so the caller can
	/// chain on it.
	/// </summary>
	Tweener MoveWindowLeft()
	{
		CanvasGroup t = speechWindow.GetComponent<CanvasGroup>();

		DOTween.Kill(t, false);
		DOTween.Kill(speechWindow.transform, false);

		var nPos = speechWindowPos;
		nPos.x -= 500f;

		t.DOFade(0f, 0.4f * FADE_TWEEN_MULTIPLIER).SetUpdate(true);
		return speechWindow.transform.DOLocalMove(nPos, 0.5f * TWEEN_MULTIPLIER).SetUpdate(true);
	}

	/// <summary>
	/// Mirror of MoveWindowLeft, moving the window 500 units to the right of rest.
	/// </summary>
	Tweener MoveWindowRight()
	{
		CanvasGroup t = speechWindow.GetComponent<CanvasGroup>();

		DOTween.Kill(t, false);
		DOTween.Kill(speechWindow.transform, false);

		var nPos = speechWindowPos;
		nPos.x += 500f;

		t.DOFade(0f, 0.4f * FADE_TWEEN_MULTIPLIER).SetUpdate(true);
		return speechWindow.transform.DOLocalMove(nPos, 0.5f * TWEEN_MULTIPLIER).SetUpdate(true);
	}

	/// <summary>
	/// Fades the window back in, plays the slide sound and moves the window to its rest position.
	/// </summary>
	Tweener MoveWindowNormal()
	{
		CanvasGroup t = speechWindow.GetComponent<CanvasGroup>();

		DOTween.Kill(t, false);
		DOTween.Kill(speechWindow.transform, false);

		var nPos = speechWindowPos;
		t.DOFade(1f, 0.4f * FADE_TWEEN_MULTIPLIER).SetUpdate(true);

		PlayAudio(panelSlideAudio);

		return speechWindow.transform.DOLocalMove(nPos, 0.5f * TWEEN_MULTIPLIER).SetUpdate(true);
	}

	System.Collections.IEnumerator WaitForTap()
	{
		tapped = false;
		while (!tapped)
		{
			yield return null;
		}
	}

	public static void PlayDialog(DialogSequence sequence)
	{
		// A null sequence is ignored before anything is queued.
		if (sequence == null)
			return;

		EnqueueModal(() =>
		{
			if (instance == null)
			{
				instance = Display<Menu_PopupDialog>(false);
			}

			// forcePlay drops all pending sequences. The running sequence is stopped only if
			// canBeInterrupted is set; otherwise the forced sequence waits behind it.
			if (sequence.forcePlay)
			{
				instance.queuedDialog.Clear();
				// The coroutine is stopped here, so a timeScale it set to 0 is restored here.
				if (instance.runningdialog != null && instance.runningdialog.canBeInterrupted)
				{
					instance.runningdialog = null;
					instance.StopAllCoroutines();
					if (instance.pausedSpeed > 0f)
					{
						Time.timeScale = instance.pausedSpeed;
						instance.pausedSpeed = 0f;
					}
				}
			}

			// The same sequence object is never queued twice; a repeat request for a sequence that
			// is still pending is ignored.
			if (!instance.queuedDialog.Contains(sequence))
				instance.queuedDialog.Enqueue(sequence);
		});
	}
}
