using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class uGUI_DragDrop : CachedMonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public Vector3 posOnGround = Vector3.zero;

	
	#pragma warning disable 1591
	/// <summary>
	/// Delegates start as no-op lambdas, so they can be called without null checks.
	/// </summary>
	public Action<Vector3> OnPositionChanged = (a) => { };
	public Action OnDragStart = () => { };
	public Action<PointerEventData> OnDragData = (a) => { };
	public Action<Vector3> OnDragDrop = (a) => { };
	#pragma warning restore 1591
	
	/// <summary>
	/// Called when the object is being dragged around the screen. This function is called repeatedly as the object is moved.
	/// </summary>
	/// <param name="eventData">Pointer Event information.</param>
	public void OnDrag(PointerEventData eventData)
	{
		Raycast(eventData);
		OnPositionChanged(posOnGround);
		OnDragData(eventData);
	}

	/// <summary>
	/// Performs a raycast in respect to the position of the touch or pointer from the main game camera.
	/// </summary>
	/// <param name="eventData">Pointer Event information.</param>
	public void Raycast(PointerEventData eventData)
	{
		Ray ray = GameCamera.Instance.mCamera.ScreenPointToRay(eventData.position);
		RaycastHit hit;
		// Layer 9 is hit first within 100 units. On a miss, the ray meets a horizontal plane at
		// the last ground height and is snapped to the navmesh, so the point stays usable off the
		// ground.
		if (Physics.Raycast(ray, out hit, 100f, LayerMasks.BitShift(LayerMasks.Navigation)))
		{
			posOnGround = hit.point;
		}
		else
		{
			// On the first drag with no hit, the plane passes through the origin, since
			// posOnGround starts at zero.
			Plane plane = new Plane(Vector3.up, posOnGround);
			float distance;
			if (plane.Raycast(ray, out distance))
			{
				posOnGround = World.ClosestPointOnNavmesh(ray.GetPoint(distance));
			}
		}
	}

	/// <summary>
	/// Called by a BaseInputModule when the user begins to drag the object.
	/// </summary>
	/// <param name="eventData">Pointer Event information.</param>
	public void OnBeginDrag(PointerEventData eventData)
	{
		OnDragStart();
	}

	/// <summary>
	/// Called by the BaseInputModule when dragging us and the user releases the mouse button.
	/// </summary>
	/// <param name="eventData">Pointer Event information.</param>
	public void OnEndDrag(PointerEventData eventData)
	{
		// Drops at the last point found during the drag; no raycast is done on release.
		OnDragDrop(posOnGround);
	}
}
