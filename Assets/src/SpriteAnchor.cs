/*
 * Pins this transform to an anchor each LateUpdate, after optionally reparenting under
 * desiredParent, and destroys itself once the anchor is gone.
 */
using UnityEngine;

public class SpriteAnchor : CachedMonoBehaviour 
{
	public Transform anchorObject;
	public bool forceOnTop = false;
	public Transform desiredParent;

	void Start ()
	{
		// The parent is read before reparenting, so the default anchor is the original parent.
		if (anchorObject == null)
		{
			anchorObject = mTransform.parent;
		}
		if (desiredParent != null)
		{
			mTransform.SetParent(desiredParent);
		}
	}
	
	void LateUpdate ()
	{
		if (anchorObject == null)
		{
			Destroy(gameObject);
		}
		else
		{
			mTransform.position = anchorObject.position;
			if (forceOnTop) mTransform.SetAsLastSibling();
		}
	}
}
