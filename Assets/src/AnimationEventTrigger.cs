/*
 * Invokes onEvent whenever an OnAnimationEvent message carries a key exactly equal to eventName.
 */
using UnityEngine.Events;
using UnityEngine;

public class AnimationEventTrigger : MonoBehaviour
{
	public string eventName;
	public UnityEvent onEvent;

	public void OnAnimationEvent(string e)
	{
		if (e.Equals(eventName))
			onEvent.Invoke();
	}
}
