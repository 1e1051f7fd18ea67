/*
 * Keeps a static queue of actions that open modals. RunQueue invokes the next action only while no
 * Menu_QueuedModal is found, so one such modal is open at a time. ResetState starts each modal
 * hidden and non-interactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu_QueuedModal : Menu
{
	// Allows Modals To Be Stored In Queue

	private static Queue<System.Action> actionQueue = new Queue<System.Action>();

	private static bool RunQueue()
	{
		var m = Find<Menu_QueuedModal>();
		if (m)
			return true;

		if (actionQueue.Count == 0)
			return false;

		actionQueue.Dequeue().Invoke();
		return true;
	}

	protected static void EnqueueModal(System.Action action)
	{
		actionQueue.Enqueue(action);
		// Cancelling before registering keeps RunQueue registered in the update loop only once,
		// however many modals are queued.
		ThreadedDelegate.CancelUpdateLoop(RunQueue);
		ThreadedDelegate.ExecuteUpdateLoop(RunQueue);
	}

	public override void ResetState()
	{
		base.ResetState();

		canvasGroup.alpha = 0f;
		canvasGroup.blocksRaycasts = true;
		canvasGroup.interactable = false;
	}

	protected void DelayInteractable(float delay = 1.5f)
	{
		canvasGroup.interactable = false;
		// Interaction comes back after delay seconds; the default is 1.5.
		ThreadedDelegate.ExecuteDelayed(delay, () => { canvasGroup.interactable = true; });
	}
}
