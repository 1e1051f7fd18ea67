/*
 * Once at Start, picks the trail's lifetime and its start and end widths from the given ranges.
 * With the default equal min and max, each value stays fixed until a range is widened.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class RandomizeTrail : MonoBehaviour
{
	public float timeMin = 0.5f;

	public float timeMax = 0.5f;

	public float startWidthMin = 0.5f;

	public float startWidthMax = 0.5f;

	public float endWidthMin = 0.1f;

	public float endWidthMax = 0.1f;

	private void Start()
	{
		TrailRenderer trail = base.gameObject.GetComponent<TrailRenderer>();
		trail.time = UnityEngine.Random.Range(this.timeMin, this.timeMax);
		trail.startWidth = UnityEngine.Random.Range(this.startWidthMin, this.startWidthMax);
		trail.endWidth = UnityEngine.Random.Range(this.endWidthMin, this.endWidthMax);
	}
}
