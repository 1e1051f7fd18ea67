/*
 * In Awake, instantiates frequency rounds of the items array at even steps along the spline,
 * parents each copy to this object, and can turn each copy to face the spline's direction.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour
{
	public BezierSpline spline;
	public int frequency;
	public bool lookForward;
	public Transform[] items;

	void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// Count is frequency times item count. A looped spline divides by the count so the last
		// copy does not land on the start; an open spline divides by count - 1 so the last copy
		// reaches the end. For example, 6 copies on an open spline use a step of 1/5.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int placement = 0;
		for (int p = 0; p < frequency; p++) {
			for (int i = 0; i < items.Length; i++) {
				Transform item = Instantiate(items[i]) as Transform;
				Vector3 position = spline.GetPoint(placement * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(placement * stepSize));
				}
				item.transform.parent = transform;
				placement++;
			}
		}
	}
}
