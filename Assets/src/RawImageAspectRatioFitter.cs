using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(RawImage))]
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
[DisallowMultipleComponent]
/// <summary>
/// Controls the size of a RectTransform to match the aspect ratio of the parent.
/// Only works for RawImages
/// </summary>
public class RawImageAspectRatioFitter : UIBehaviour, ILayoutController, ILayoutSelfController
{
	[HideInInspector]
	public bool useFileAspectRatio;
	[HideInInspector]
	public float fileAspectRatio;
	[NonSerialized]
	RectTransform rect;
	
	DrivenRectTransformTracker tracker;
	
	[SerializeField]
	AspectRatioFitter.AspectMode m_AspectMode = AspectRatioFitter.AspectMode.None;

	RawImage rawImg;
	
	/// <summary>
	/// The mode to use to enforce the aspect ratio.
	/// </summary>
	public AspectRatioFitter.AspectMode aspectMode { get { return m_AspectMode; } set { if (SetPropertyUtility.SetStruct(ref m_AspectMode, value)) SetDirty(); } }
	
	/// <summary>
	/// The aspect ratio to enforce. This means width divided by height.
	/// </summary>
	public float aspectRatio
	{
		get
		{
			if (!rawImg)
				rawImg = GetComponent<RawImage>();
			if (rawImg && rawImg.texture)
				return useFileAspectRatio ? fileAspectRatio : (float)rawImg.texture.width/(float)rawImg.texture.height;
			return 1;
		}
	}

	private RectTransform rectTransform
	{
		get
		{
			if (rect == null)
				rect = GetComponent<RectTransform>();
			return rect;
		}
	}

	#region Unity Lifetime calls

	protected RawImageAspectRatioFitter() { }

	#if UNITY_EDITOR
	protected override void OnValidate()
	{
		SetDirty();
	}
	#endif

	public virtual void SetLayoutHorizontal() {}

	public virtual void SetLayoutVertical() {}

	protected override void OnEnable()
	{
		base.OnEnable();
		SetDirty();
	}

	protected override void OnDisable()
	{
		tracker.Clear();
		LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		base.OnDisable();
	}

	protected override void OnRectTransformDimensionsChange()
	{
		UpdateRect();
	}

	#endregion

	private void UpdateRect()
	{
		if (!IsActive())
			return;

		tracker.Clear();

		switch (m_AspectMode)
		{
			case AspectRatioFitter.AspectMode.HeightControlsWidth:
			{
				tracker.Add(this, rectTransform, DrivenTransformProperties.SizeDeltaX);
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.height * aspectRatio);
				break;
			}
			case AspectRatioFitter.AspectMode.WidthControlsHeight:
			{
				tracker.Add(this, rectTransform, DrivenTransformProperties.SizeDeltaY);
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.width / aspectRatio);
				break;
			}
			case AspectRatioFitter.AspectMode.FitInParent:
			case AspectRatioFitter.AspectMode.EnvelopeParent:
			{
				tracker.Add(this, rectTransform,
					DrivenTransformProperties.Anchors |
					DrivenTransformProperties.AnchoredPosition |
					DrivenTransformProperties.SizeDelta);

				// Reset the anchors
				rectTransform.anchorMin = Vector2.zero;
				rectTransform.anchorMax = Vector2.one;
				rectTransform.anchoredPosition = Vector2.zero;

				Vector2 sizeDelta = Vector2.zero;
				Vector2 parentSize = GetParentSize();

				// We have to specify the sizeDelta using the parent size so that we get the correct width/height along a specific axis.
				// When fitting inside parent, we make sure the largest axis of the rect fits perfectly inside the parent
				if ((parentSize.y * aspectRatio < parentSize.x) ^ (m_AspectMode == AspectRatioFitter.AspectMode.FitInParent))
				{
					sizeDelta.y = GetSizeDeltaToProduceSize(parentSize.x / aspectRatio, 1);
				}
				else
				{
					sizeDelta.x = GetSizeDeltaToProduceSize(parentSize.y * aspectRatio, 0);
				}

				rectTransform.sizeDelta = sizeDelta;
				break;
			}
		}
	}

	public void SetDirty()
	{
		if (!IsActive())
			return;

		UpdateRect();
	}

	float GetSizeDeltaToProduceSize(float size, int axis)
	{
		return size - GetParentSize()[axis] * (rectTransform.anchorMax[axis] - rectTransform.anchorMin[axis]);
	}

	Vector2 GetParentSize()
	{
		RectTransform parent = rectTransform.parent as RectTransform;
		if (!parent)
			return Vector2.zero;
		return parent.rect.size;
	}
}
