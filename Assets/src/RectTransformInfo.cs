/*
 * Copies a RectTransform's positions, rect and centres into public fields every frame, in edit
 * mode as well, so they can be read in the Inspector or from other code.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class RectTransformInfo : MonoBehaviour
{
	RectTransform rectTransform;

	public Vector2 position;
	public Vector2 localPosition;
	public Vector2 screenPosition;
	public Vector2 viewportPosition;

	public Rect localSpaceRect;
	public Rect worldSpaceRect;

	public Vector2 localSpaceRectCenter;
	public Vector2 actualCenter;

	void Awake()
	{
		// Update reads this cache every frame, so it must be set before the first Update.
		rectTransform = GetComponent<RectTransform>();
	}

	void Update ()
	{
		position = transform.position;
		localPosition = transform.localPosition;
		screenPosition = rectTransform.GetScreenPosition();
		viewportPosition = rectTransform.GetViewportPosition();
		localSpaceRect = rectTransform.rect;
		localSpaceRectCenter = rectTransform.rect.center;
		actualCenter = rectTransform.GetWorldCenter();
	}
}
