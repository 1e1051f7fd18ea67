/*
 * Copies a target's position, rotation and scale, each chosen by a flag, onto this object every
 * frame, in edit mode as well, adding the configured offsets.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransformConstraint : CachedMonoBehaviour
{
	public Transform target;
	public bool position;
	public bool rotation;
	public bool scale;
	public Space offsetSpace = Space.World;
	public Vector3 positionOffset;
	public Vector3 rotationOffset;
	public Vector3 scaleOffset;

	public bool useInitialOffset = false;

	void Start()
	{
		Update();
	}

	void OnEnable()
	{
		if (useInitialOffset && target)
			positionOffset = transform.position - target.position;
		Update();
	}

	void Update()
	{
		if (Application.isPlaying)
		{
			// In play mode the copy runs only when target.hasChanged is set; in edit mode it runs
			// on every Update while a target exists.
			if (!target || !target.hasChanged) return;
		}
		else
		{
			if (!target) return;
		}

		if (position)
		{
			mTransform.position = (offsetSpace == Space.World) ?
				target.position + positionOffset :
				target.TransformPoint(positionOffset);
		}

		if (rotation)
		{
			mTransform.rotation = (offsetSpace == Space.World) ?
				Quaternion.Euler(target.eulerAngles + rotationOffset) :
				Quaternion.Euler(target.localEulerAngles + rotationOffset);
		}

		if (scale)
		{
			// The scale offset is added to the target's local scale, whatever offsetSpace is set
			// to.
			mTransform.localScale = target.localScale + scaleOffset;
		}
	}
}
