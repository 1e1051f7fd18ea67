using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class WorldSpaceUIObject : CachedMonoBehaviour
{
	/// <summary>
	/// The canvas to project UI objects into.
	/// </summary>
	public static Canvas canvas;

	/// <summary>
	/// The Transform to snap to.
	/// </summary>
	public Transform target;

	/// <summary>
	/// Position offset from the target.
	/// </summary>
	public Vector3 offset;

	/// <summary>
	/// Executes a pre-initialization of the object.
	/// Creates the Canvas object if not already created.
	/// </summary>
	protected virtual void Awake()
	{
		// A single overlay canvas shared by all instances is created lazily, scaled against
		// 1920x1080 and matched to screen height.
		if (canvas == null)
		{
			GameObject obj = new GameObject("WorldSpaceUICanvas");
			canvas = obj.AddComponent<Canvas>();
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			CanvasScaler cs = obj.AddComponent<CanvasScaler>();
			cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
			cs.matchWidthOrHeight = 1f;
			cs.referenceResolution = new Vector2(1920f, 1080f);
		}
	}

	/// <summary>
	/// Executed once per frame after all Update calls.
	/// Enables or disables the Canvas object based on the visibility of the HUD object.
	/// Snaps the Transform to the defined position.
	/// </summary>
	protected virtual void LateUpdate()
	{
		HUD hud = Menu.Find<HUD>();
		if (hud)
		{
			// Follows the HUD's visibility, so these labels hide whenever the HUD is hidden;
			// without a HUD the canvas is left as it is.
			canvas.enabled = hud.isActiveAndEnabled;
		}

		if (target)
		{
			SnapToPosition(target.position + offset);
		}
	}

	/// <summary>
	/// This function snaps the Transform to a screen space position in respect to the specified 3D coordinates in world space.
	/// </summary>
	/// <param name="worldPosition">3D world coordinates.</param>
	public virtual void SnapToPosition(Vector3 worldPosition)
	{
		if (Camera.main)
		{
			// Converts screen pixels to canvas units; this assumes the rect is anchored at the
			// canvas's bottom-left corner, where screen point (0,0) is.
			mRectTransform.anchoredPosition = Camera.main.WorldToScreenPoint(worldPosition) / canvas.scaleFactor;
		}
	}

	/// <summary>
	/// Executed after the GameObject has been enabled.
	/// Sets the parent of the Transform to the Canvas transform.
	/// </summary>
	protected virtual void OnEnable()
	{
		// Reparenting on every enable moves the object under the shared canvas even if it was
		// spawned elsewhere.
		mTransform.SetParent(canvas.transform, false);
	}
}
