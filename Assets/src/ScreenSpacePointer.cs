using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places this element at the target's screen position. When the target is off screen it can be
/// clamped inside the canvas, with an arrow rotated toward it.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ScreenSpacePointer : MonoBehaviour
{
	private RectTransform canvasRect;
	private RectTransform rect;

	public bool showWhenOnscreen = false;
	public bool clampToScreen = true;

	//Target that this indicator should point to
	public Transform target;
	//Indicator to put at the edge of the canvas, pointing to our target.
	public RectTransform pointerIndicator;

	//The minumum distance the pointer should appear away from the edge of the screen.
	public Vector2 edgeBuffer = new Vector2(0.05f, 0.05f );

	public Vector3 lookUpVector = Vector3.up;

	//Whether or not the pointer should be visible
	CanvasGroup canvasGroup;

	Canvas canvas;

	//set up the references used by the script
	public void Start ()
	{
		canvasGroup = this.GetOrAdd<CanvasGroup>();
		canvas = gameObject.SearchParents<Canvas>();
		canvasRect = canvas.transform.ToRect();
		rect = transform as RectTransform;

		// Reparented to the canvas root so the local point below is in canvas space.
		if (rect.transform.parent != canvasRect)
		{
			rect.transform.SetParent(canvasRect);
		}
	}

	public void Update()
	{
		if (target == null || GameCamera.Cam == null) return;

		//Get the viewport coordinates of our target
		Vector2 viewportPoint = (Vector2)GameCamera.Cam.WorldToViewportPoint(target.position);

		//if the target is on-screen,
		if (!showWhenOnscreen)
		{

			// Viewport 0..1 on both axes means visible. Hiding uses alpha, so Update keeps
			// running.
			if (viewportPoint.x >= 0 && viewportPoint.x <= 1 && 
				viewportPoint.y >= 0 && viewportPoint.y <= 1)
			{
				canvasGroup.alpha = 0f;
				return; 
			}
			//otherwise,
			else
			{
				canvasGroup.alpha = 1f;
			}
		}

		//Get the screen coordinates and set the position of this element
		Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(GameCamera.Cam, target.position);
		Vector2 localPoint;
		// The world point uses GameCamera.Cam, but the canvas mapping uses Menu.canvasCamera.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, screenPoint, Menu.canvasCamera, out localPoint);
		rect.anchoredPosition = localPoint;

		//Store the new position to prevent the need for further recalculation.
		Vector3 position = rect.position;

		//Clamp to the edge of the screen
		if (clampToScreen)
		{
			Vector3 clampedPosition = rect.localPosition;

			// These limits keep the whole rect inside the canvas.
			Vector3 minPosition = canvasRect.rect.min - rect.rect.min;
			Vector3 maxPosition = canvasRect.rect.max - rect.rect.max;

			clampedPosition.x = Mathf.Clamp(rect.localPosition.x, minPosition.x + edgeBuffer.x, maxPosition.x - edgeBuffer.x);
			clampedPosition.y = Mathf.Clamp(rect.localPosition.y, minPosition.y + edgeBuffer.y, maxPosition.y - edgeBuffer.y);

			rect.localPosition = clampedPosition;
		}

		if (pointerIndicator)
		{
			// Uses the position taken before clamping.
			Vector3 nextPoint = canvasRect.NearestPointOnEdge(position);
			Debug.DrawLine(rect.position, nextPoint, Color.green);
			Vector3 dir = rect.position - nextPoint;

			Debug.DrawLine(rect.position, rect.position + dir.normalized * 20, Color.blue);

			dir.Normalize();
			dir.x *= -1;

			// Angle is unsigned 0..180. The sign comes from the cross product's z, and +180 mod
			// 360 maps it to 0..360. With dir (1,0) after the flip: 90 × +1, then (90 + 180) % 360
			// = 270.
			float angleSigned = Vector3.Angle(dir, Vector3.up);
			float cross = Mathf.Sign(Vector3.Dot(Vector3.forward, Vector3.Cross(dir, Vector3.up)));
			angleSigned *= cross;
			float angle = (angleSigned+180f)%360f;

			pointerIndicator.rotation = Quaternion.Euler(0, 0, angle);

			Debug.DrawLine(rect.position, rect.position + dir.normalized * 20, Color.green);
		}
	}
}
