/*
 * On every enable, nudges this object's local position and world Euler angles by random amounts
 * and replaces its local scale on the chosen axes. Position and rotation are added to the current
 * values, so each re-enable adds another offset, while scale is set outright. All translate axes
 * share one min/max range, as do the rotation axes and the scale axes, but each axis draws its own
 * value.
 */
using System;
using UnityEngine;

public class RandomizeStartingTransforms : MonoBehaviour
{
	public bool translateX;

	public bool translateY;

	public bool translateZ;

	public float translateMin;

	public float translateMax;

	public bool rotationX;

	public bool rotationY;

	public bool rotationZ;

	public float rotateMin;

	public float rotateMax;

	public bool uniformScale;

	public bool scaleX;

	public bool scaleY;

	public bool scaleZ;

	public float scaleMin;

	public float scaleMax;

	private void OnEnable()
	{
		Vector3 newPos = new Vector3(0f, 0f, 0f);
		Vector3 newRot = new Vector3(0f, 0f, 0f);
		Vector3 newScale = base.gameObject.transform.localScale;
		if (this.translateX)
		{
			newPos.x = UnityEngine.Random.Range(this.translateMin, this.translateMax);
		}
		if (this.translateY)
		{
			newPos.y = UnityEngine.Random.Range(this.translateMin, this.translateMax);
		}
		if (this.translateZ)
		{
			newPos.z = UnityEngine.Random.Range(this.translateMin, this.translateMax);
		}
		if (this.rotationX)
		{
			newRot.x = UnityEngine.Random.Range(this.rotateMin, this.rotateMax);
		}
		if (this.rotationY)
		{
			newRot.y = UnityEngine.Random.Range(this.rotateMin, this.rotateMax);
		}
		if (this.rotationZ)
		{
			newRot.z = UnityEngine.Random.Range(this.rotateMin, this.rotateMax);
		}
		// uniformScale draws one value for all three axes and overrides the per-axis flags; axes
		// left unflagged keep their current local scale.
		if (this.uniformScale)
		{
			newScale.x = UnityEngine.Random.Range(this.scaleMin, this.scaleMax);
			newScale.y = newScale.x;
			newScale.z = newScale.x;
		}
		if (this.scaleX && !this.uniformScale)
		{
			newScale.x = UnityEngine.Random.Range(this.scaleMin, this.scaleMax);
		}
		if (this.scaleY && !this.uniformScale)
		{
			newScale.y = UnityEngine.Random.Range(this.scaleMin, this.scaleMax);
		}
		if (this.scaleZ && !this.uniformScale)
		{
			newScale.z = UnityEngine.Random.Range(this.scaleMin, this.scaleMax);
		}
		base.gameObject.transform.localPosition += newPos;
		base.gameObject.transform.eulerAngles += newRot;
		base.gameObject.transform.localScale = newScale;
	}
}
