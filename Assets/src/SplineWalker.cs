/*
 * Moves this object along the spline, covering it once every duration seconds, in one of three
 * modes: once, looping or back and forth. It can also turn the object to face the spline's
 * direction.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour
{
	public BezierSpline spline;
	public float duration;
	public bool lookForward;
	public SplineWalkerMode mode;
	private float progress;
	private bool goingForward = true;

	void Update () {
		if (goingForward) {
			progress += Time.deltaTime / duration;
			// Once clamps progress at 1, Loop wraps it, e.g. 1.1 to 0.1, and any other mode
			// reflects it, e.g. 1.1 to 0.9, then heads backward.
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop) {
					progress -= 1f;
				}
				else {
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				// Reflects at the start, e.g. -0.05 to 0.05, and turns forward again.
				progress = -progress;
				goingForward = true;
			}
		}
		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;
		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
