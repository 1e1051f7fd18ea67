/*
 * Acts as an invisible UI raycast target whose hit area is the shape of a PolygonCollider2D.
 * RefreshPoints runs once at play start: it turns the collider points into positions on the rect's
 * plane and fits the rect to the collider bounds. Each raycast then runs an even-odd
 * point-in-polygon test on those positions.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]
public class UIInteractionPolygon : Graphic, ICanvasRaycastFilter
{
	public Selectable redirect;
	private Vector2[] points;
	private PolygonCollider2D pc2d;

	protected override void Start()
	{
		base.Start();
		if (!Application.isPlaying)
			return;
		RefreshPoints();
	}

	public void RefreshPoints()
	{
		if (!pc2d)
			pc2d = GetComponent<PolygonCollider2D>();
		// A disabled Collider2D reports empty bounds, which the resizing below reads; the earlier
		// state is restored at the end.
		bool wasEnabled = pc2d.enabled;
		pc2d.enabled = true;

		// Moving the rect by the offset and then zeroing it leaves the points relative to the
		// transform alone.
		rectTransform.position += (Vector3)pc2d.offset;
		pc2d.offset = Vector2.zero;

		points = new Vector2[pc2d.points.Length];
		Canvas canvas = rectTransform.GetRootCanvas();
		for(int i = 0; i < points.Length; i++)
		{
			// The transform position plus each point is read as a screen point and projected onto
			// the rect's plane with the root canvas camera.
			points[i] = (Vector2)transform.position + (pc2d.offset) + pc2d.points[i];
			Vector3 worldPosition;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, points[i], canvas.worldCamera, out worldPosition);
			points[i] = worldPosition;
		}

		// The rect is fitted and recentred on the bounds, and the collider is offset by the
		// opposite amount, so its shape stays where it was.
		rectTransform.SetSizeWithAnchors(pc2d.bounds.size);
		Vector3 newWorldPos = rectTransform.position;
		Vector3 firstOffset = newWorldPos - pc2d.bounds.center;
		rectTransform.position = pc2d.bounds.center;
		pc2d.offset = firstOffset;

		pc2d.enabled = wasEnabled;
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		if (!Application.isPlaying)
			return false;

		Vector3 worldPosition;

		// The eventCamera is passed, which is null for a screen-space overlay canvas and the
		// rendering camera otherwise.
		RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, sp, eventCamera, out worldPosition);
		bool result = PolyContainsPoint(worldPosition);
		color = result ? Color.green : Color.red;
		return result;
	}

	/// <summary>
	/// An edge that straddles the point's y and crosses to its right flips inside. For the square
	/// (0,0),(2,0),(2,2),(0,2) and the point (1,1), only the edge at x=2 counts, so the result is
	/// true.
	/// </summary>
	private bool PolyContainsPoint(Vector2 other)
	{
		bool inside = false;
		var j = points.Length - 1;
		for (var i = 0; i < points.Length; i++)
		{
			// The half-open tests count a shared vertex once. A horizontal edge fails both tests,
			// so its float division by zero is never used.
			bool yTest1 = points[i].y <= other.y && other.y < points[j].y;
			bool yTest2 = points[j].y <= other.y && other.y < points[i].y;
			bool containsPoint = other.x < (points[j].x - points[i].x) * (other.y - points[i].y) / (points[j].y - points[i].y) + points[i].x;

			if (yTest1 || yTest2)
			{
				if (containsPoint)
				{
					inside = !inside;
				}
			}
			j = i;
		}
		return inside;
	}

	public override bool Raycast(Vector2 sp, Camera eventCamera)
	{
		if (!Application.isPlaying)
			return false;
		return IsRaycastLocationValid(sp, eventCamera);
	}

	/// <summary>
	/// The empty overrides build no mesh or material, so the Graphic draws nothing.
	/// </summary>
	protected override void UpdateGeometry()
	{
	}

	protected override void UpdateMaterial()
	{
	}

	public override void Rebuild(CanvasUpdate update)
	{
	}

	protected override void OnPopulateMesh(VertexHelper vh)
	{
	}
}
