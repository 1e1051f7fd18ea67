/*
 * Vertical axis mapping for InfiniteScrollRect: item size is LayoutElement minHeight plus the
 * VerticalLayoutGroup spacing, and y values are used unsigned, since content moving up (positive
 * y) already means scrolling toward later items.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds infinite scrolling functionality to the scroll rect, in Vertical axis
/// </summary>
public class InfiniteVerticalScrollRect : InfiniteScrollRect 
{
	protected override float GetSize(RectTransform item)
	{
		float contentSpacing = content.GetComponent<VerticalLayoutGroup>().spacing;
		return item.GetComponent<LayoutElement>().minHeight + contentSpacing;
	}

	protected override float GetDimension(Vector2 vector)
	{
		return vector.y;
	}

	protected override Vector2 GetVector(float value)
	{
		return new Vector2(0, value);
	}

	protected override float GetPos(RectTransform item)
	{
		return item.localPosition.y + content.localPosition.y;
	}

	protected override int OneOrMinusOne()
	{
		return 1;
	}
}
