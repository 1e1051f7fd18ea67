/*
 * Horizontal axis mapping for InfiniteScrollRect: item size is LayoutElement minWidth plus the
 * HorizontalLayoutGroup spacing, and x values are negated (GetVector, GetPos, OneOrMinusOne of -1)
 * so the content's leftward travel counts as positive scroll distance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds infinite scrolling functionality to the scroll rect, in Horizontal axis
/// </summary>
public class InfiniteHorizontalScrollRect : InfiniteScrollRect 
{
	protected override float GetSize(RectTransform item)
	{
		float contentSpacing = content.GetComponent<HorizontalLayoutGroup>().spacing;
		return item.GetComponent<LayoutElement>().minWidth + contentSpacing;
	}

	protected override float GetDimension(Vector2 vector)
	{
		return vector.x;
	}

	protected override Vector2 GetVector(float value)
	{
		return new Vector2(-value, 0);
	}

	protected override float GetPos(RectTransform item)
	{
		return -item.localPosition.x - content.localPosition.x;
	}

	protected override int OneOrMinusOne()
	{
		return -1;
	}
}
