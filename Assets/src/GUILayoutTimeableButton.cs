/*
 * Wraps a GUILayout repeat button in a small state machine that tells a short press from a hold of
 * at least duration seconds, timed in unscaled time. Draw updates the state once per frame on the
 * Repaint event. The caller reads state and calls ConsumeEvent to acknowledge EarlyUp (back to
 * None) or HeldDurationElapsed (to WaitingOnUp, which ignores the button until it is released).
 */
using UnityEngine;

public class GUILayoutTimeableButton {

	private float _startTime;
	public float startTime { get { return _startTime; } }

	public float duration;

	/// <summary>
	/// Returns the time in seconds the button has been held. Returns 0 if the button is currently not being held.
	/// </summary>
	public float heldTime { 
		get {
			switch (state) {
				case State.None:
					return 0;
				case State.Held:
				case State.EarlyUp:
				case State.HeldDurationElapsed:
				case State.WaitingOnUp:
					return Time.unscaledTime - _startTime;
				default:
					return -1;
			}
		}
	}

	private State _state;
	public State state { get { return _state; } }

	public enum State {
		None,
		Held,
		EarlyUp,
		HeldDurationElapsed,
		WaitingOnUp
	}

	public GUILayoutTimeableButton(float duration = 0.5f) {
		this.duration = duration;
	}

	public void Draw(string text, GUIStyle style = null) {
		bool up = GUILayout.RepeatButton(text, style);

		if (Event.current.type != EventType.Repaint)
			return;

		if (up && state != State.WaitingOnUp) {

			if (state == State.None)
				_startTime = Time.unscaledTime;

			// With duration 0.5, a press held 0.3 s stays Held; at 0.5 s it becomes
			// HeldDurationElapsed.
			_state = heldTime >= duration ? State.HeldDurationElapsed : State.Held;

		} else if (!up) {
			switch(state){
				case State.Held:
					_state = State.EarlyUp;
					break;
				case State.WaitingOnUp:
					_state = State.None;
					break;
			}
		}
	}

	/// <summary>
	/// Consumes the event data 
	/// </summary>
	public void ConsumeEvent() {
		if (state == State.EarlyUp) {
			_state = State.None;
		} else if (state == State.HeldDurationElapsed) {
			_state = State.WaitingOnUp;
		}
	}

}
