/*
 * After delay seconds, detaches this transform to the scene root, keeping its world position.
 */
using System.Collections;
using UnityEngine;

public class Unparenter : MonoBehaviour
{
	public float delay;

	private IEnumerator Start()
	{
		yield return Yielders.Seconds(this.delay);
		base.transform.parent = null;
		yield break;
	}
}
