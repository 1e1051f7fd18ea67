/*
 * Centres a target item in the ScrollRect's viewport. It converts the item's centre into content
 * space, then turns that point into a normalized scroll position on each axis.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the ScrollRect it sits on so that an item of its content is centred in the viewport.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{
    public void CenterOnItem(RectTransform target)
    {
        var scrollRect = GetComponent<ScrollRect>();
        RectTransform content = scrollRect.content;
        RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
        if (content == null || target == null)
            return;

        Vector3 itemCenter = content.InverseTransformPoint(target.TransformPoint(target.rect.center));
        // This is the range left to scroll on each axis. For example, content 1000 tall in a 400
        // viewport gives 600. An axis with nothing left over keeps its current position.
        Vector2 scrollable = content.rect.size - viewport.rect.size;
        Vector2 position = scrollRect.normalizedPosition;
        if (scrollable.x > 0)
            position.x = Mathf.Clamp01((itemCenter.x - content.rect.xMin - viewport.rect.width * 0.5f) / scrollable.x);
        // Worked example: an item 500 above content yMin gives (500 - 200) / 600 = 0.5. Values
        // past either end are clamped into 0 to 1.
        if (scrollable.y > 0)
            position.y = Mathf.Clamp01((itemCenter.y - content.rect.yMin - viewport.rect.height * 0.5f) / scrollable.y);
        scrollRect.normalizedPosition = position;
    }
}
