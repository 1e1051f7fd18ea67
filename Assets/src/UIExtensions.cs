/*
 * Extension helpers for placing RectTransforms. They change the pivot, anchors and size while
 * keeping an element in place, position an element by a chosen corner, convert its position to
 * world, screen and viewport coordinates through the root canvas, and find the nearest point on a
 * rectangle's edge. ShowAsTooltip combines several of them: it pins a tooltip to an edge or corner
 * of a target, then clamps the tooltip inside its parent on the next frame. CompareCanvasOrder and
 * GetHighestCanvas pick the topmost canvas by sorting order, with sibling index breaking ties.
 */
using DG.Tweening;
using UnityEngine;

public static class UIExtensions
{
    public static void SetDefaultScale(this RectTransform rt)
    {
        rt.localScale = new Vector3(1, 1, 1);
    }

    public static void SetPivotAndAnchors(this RectTransform rt, Vector2 aVec)
    {
        rt.pivot = aVec;
        rt.anchorMin = aVec;
        rt.anchorMax = aVec;
    }

    public static void SetAnchors(this RectTransform rt, Vector2 aVec)
    {
        rt.anchorMin = aVec;
        rt.anchorMax = aVec;
    }

    /// <summary>
    /// The world centre is taken before the pivot changes, and the position then moves back by
    /// however far the centre shifted. Example: a 100-wide rect at scale 1 moved from pivot 0.5 to
    /// pivot 0 would have its centre shift 50 right, so the position moves 50 left.
    /// </summary>
    public static void SetPivot(this RectTransform rectTransform, Vector2 pivot)
    {
        Vector2 worldCenter = rectTransform.GetWorldCenter();
        rectTransform.pivot = pivot;
        rectTransform.position += (Vector3)(worldCenter - rectTransform.GetWorldCenter());
    }

    public static void MoveToCanvasPlane(this RectTransform rectTransform)
    {
        rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);
    }

    public static Vector2 GetWorldCenter(this RectTransform rectTransform)
    {
        return rectTransform.TransformPoint(rectTransform.rect.center);
    }

    public static Rect GetWorldRect(this RectTransform rectTransform)
    {
        // The origin is the world point of the local rect's lower-left corner; the size is the
        // local size multiplied by the lossy scale.
        return new Rect(rectTransform.TransformPoint(rectTransform.rect.min), Vector2.Scale(rectTransform.rect.size, rectTransform.lossyScale));
    }

    public static Vector2 GetSize(this RectTransform rt)
    {
        return rt.rect.size;
    }

    public static Bounds GetBounds(this RectTransform rt)
    {
        var center = GetWorldCenter(rt);
        // Uses the root canvas's scale, not this element's own scale.
        var size = Vector2.Scale(rt.rect.size, rt.GetRootCanvas().transform.localScale);//Scaled by root canvas scaling
        return new Bounds(center, size);
    }

    /// <summary>
    /// Fills a Bounds held by the caller instead of returning a new one, with the same values as
    /// the other overload.
    /// </summary>
    public static void GetBounds(this RectTransform rt, ref Bounds cached)
    {
        var center = GetWorldCenter(rt);
        var size = Vector2.Scale(rt.rect.size, rt.GetRootCanvas().transform.localScale);//Scaled by root canvas scaling
        cached.center = center;
        cached.size = size;
    }

    public static Vector2 GetViewportPosition(this RectTransform rt)
    {
        var rootCanvas = rt.GetRootCanvas();
        var screenPoint = RectTransformUtility.WorldToScreenPoint(rootCanvas.worldCamera, rt.position);
        return MathUtilities.DivideVector3(MathUtilities.DivideVector3(screenPoint, rootCanvas.transform.localScale), rootCanvas.pixelRect.size);
    }
    public static Vector2 GetScreenPosition(this RectTransform rt)
    {
        var rootCanvas = rt.GetRootCanvas();
        return RectTransformUtility.WorldToScreenPoint(rootCanvas.worldCamera, rt.position);
    }
    public static Vector2 GetScaledScreenPosition(this RectTransform rt)
    {
        var rootCanvas = rt.GetRootCanvas();
        var screenPoint = RectTransformUtility.WorldToScreenPoint(rootCanvas.worldCamera, rt.position);
        return MathUtilities.DivideVector3(screenPoint, rootCanvas.transform.localScale);
    }

    public static float GetWidth(this RectTransform rt)
    {
        return rt.rect.width;
    }

    public static float GetHeight(this RectTransform rt)
    {
        return rt.rect.height;
    }

    /// <summary>
    /// Turns a wanted lower-left corner into a pivot position by adding pivot times size. Example:
    /// size 200x100, pivot (0.5, 0.5) and newPos (10, 20) give localPosition (110, 70).
    /// </summary>
    public static void SetLeftBottomPosition(this RectTransform rt, Vector2 newPos)
    {
        rt.localPosition = new Vector3(newPos.x + (rt.pivot.x * rt.rect.width),
            newPos.y + (rt.pivot.y * rt.rect.height),
            rt.localPosition.z);
    }

    /// <summary>
    /// The top edge lies (1 - pivot.y) times the height above the pivot, so that amount is
    /// subtracted from y.
    /// </summary>
    public static void SetLeftTopPosition(this RectTransform rt, Vector2 newPos)
    {
        rt.localPosition = new Vector3(newPos.x + (rt.pivot.x * rt.rect.width),
            newPos.y - ((1f - rt.pivot.y) * rt.rect.height),
            rt.localPosition.z);
    }

    /// <summary>
    /// The right edge lies (1 - pivot.x) times the width right of the pivot. All four corner
    /// setters keep the current z.
    /// </summary>
    public static void SetRightBottomPosition(this RectTransform rt, Vector2 newPos)
    {
        rt.localPosition = new Vector3(newPos.x - ((1f - rt.pivot.x) * rt.rect.width),
            newPos.y + (rt.pivot.y * rt.rect.height),
            rt.localPosition.z);
    }

    public static void SetRightTopPosition(this RectTransform rt, Vector2 newPos)
    {
        rt.localPosition = new Vector3(newPos.x - ((1f - rt.pivot.x) * rt.rect.width),
            newPos.y - ((1f - rt.pivot.y) * rt.rect.height),
            rt.localPosition.z);
    }

    /// <summary>
    /// Builds four corners from the element's world position plus the local rect, scaled by the
    /// parent canvas's scaleFactor and offset along world x and y only. It then takes the nearest
    /// point on each edge via MathUtilities.NearestPointStrict and keeps the one with the smallest
    /// squared distance.
    /// </summary>
    public static Vector3 NearestPointOnEdge(this RectTransform rt, Vector3 worldPoint)
    {
        var canvas          = rt.transform.SearchParents<Canvas>();
        var rect            = rt.rect;
        var tooltipPosition = rt.position;

        if (canvas)
        {
            rect.x      *= canvas.scaleFactor;
            rect.y      *= canvas.scaleFactor;
            rect.width  *= canvas.scaleFactor;
            rect.height *= canvas.scaleFactor;
        }

        var worldBottomLeft  = tooltipPosition + new Vector3(rect.x, rect.y);
        var worldBottomRight = tooltipPosition + new Vector3(rect.x + rect.width, rect.y);
        var worldTopRight    = tooltipPosition + new Vector3(rect.x + rect.width, rect.y + rect.height);
        var worldTopLeft     = tooltipPosition + new Vector3(rect.x, rect.y + rect.height);

        // The comparisons are strict, so on equal distances the earlier edge wins, in the order
        // bottom, right, top, left.
        var cachedDistance = float.MaxValue;
        var otherPosition  = worldPoint;

        var bottomPoint = MathUtilities.NearestPointStrict(worldBottomLeft, worldBottomRight, otherPosition);
        var rightPoint  = MathUtilities.NearestPointStrict(worldBottomRight, worldTopRight, otherPosition);
        var topPoint    = MathUtilities.NearestPointStrict(worldTopRight, worldTopLeft, otherPosition);
        var leftPoint   = MathUtilities.NearestPointStrict(worldTopLeft, worldBottomLeft, otherPosition);

        var finalPoint = Vector3.zero;

        var distance = (bottomPoint - otherPosition).sqrMagnitude;
        if (distance < cachedDistance)
        {
            cachedDistance = distance;
            finalPoint     = bottomPoint;
        }
        distance = (rightPoint - otherPosition).sqrMagnitude;
        if (distance < cachedDistance)
        {
            cachedDistance = distance;
            finalPoint     = rightPoint;
        }
        distance = (topPoint - otherPosition).sqrMagnitude;
        if (distance < cachedDistance)
        {
            cachedDistance = distance;
            finalPoint     = topPoint;
        }
        distance = (leftPoint - otherPosition).sqrMagnitude;
        if (distance < cachedDistance)
        {
            cachedDistance = distance;
            finalPoint     = leftPoint;
        }

        return finalPoint;
    }

    /// <summary>
    /// Splits the size change around the pivot: offsetMin moves by delta times pivot and offsetMax
    /// by delta times (1 - pivot), so the pivot stays put. Example: width 100 to 140 with pivot.x
    /// 0.25 moves the left edge 10 left and the right edge 30 right.
    /// </summary>
    public static void SetSize(this RectTransform rt, Vector2 newSize)
    {
        Vector2 oldSize    = rt.rect.size;
        Vector2 deltaSize  = newSize - oldSize;
        rt.offsetMin = rt.offsetMin - new Vector2(deltaSize.x * rt.pivot.x, deltaSize.y * rt.pivot.y);
        rt.offsetMax = rt.offsetMax + new Vector2(deltaSize.x * (1f - rt.pivot.x), deltaSize.y * (1f - rt.pivot.y));
    }

    public static void SetSizeWithAnchors(this RectTransform rt, Vector2 newSize)
    {
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize.x);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize.y);
    }

    public static void SetWidth(this RectTransform rt, float newSize)
    {
        rt.SetSize(new Vector2(newSize, rt.rect.size.y));
    }

    public static void SetHeight(this RectTransform rt, float newSize)
    {
        rt.SetSize(new Vector2(rt.rect.size.x, newSize));
    }

    public static bool Intersects(this RectTransform rt, Transform t)
    {
        // Both bounds are taken relative to the same root transform, so elements with different
        // parents are compared in one space.
        var thisBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rt.root, rt);
        var otherBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rt.root, t);
        return thisBounds.Intersects(otherBounds);
    }

    public static void MatchToRect(this RectTransform rt, RectTransform target)
    {
        // Pivot and anchors are copied first so that SetSize splits the change around the target's
        // pivot. The world position is set last, which puts the pivot on the target's pivot.
        rt.pivot     = target.pivot;
        rt.anchorMin = target.anchorMin;
        rt.anchorMax = target.anchorMax;
        rt.SetSize(target.rect.size);
        rt.position = target.position;
    }

    public static void SetToFill(this RectTransform rt)
    {
        rt.anchorMin  = Vector2.zero;
        rt.anchorMax  = Vector2.one;
        rt.pivot      = Vector2.one * .5f;
        // Full-stretch anchors with zero sizeDelta give the parent's size, but anchoredPosition is
        // left as it was, so the rect can still be shifted.
        rt.sizeDelta  = Vector2.zero;
    }

    public static void ShowAsTooltip(this RectTransform rt, RectTransform target, TextAnchor anchor, bool overlayObject = false)
    {
        // canvas, thisSize, targetSize and overlayObject take no part in the placement below.
        var canvas = rt.gameObject.SearchParents<Canvas>();

        var thisSize      = rt.GetSize();
        var targetSize    = target.GetSize();
        var tooltipPosition = target.position;
        var cornersRect   = new Vector3[4];

        // GetWorldCorners fills the corners as bottom-left, top-left, top-right, bottom-right,
        // which the cases below index into.
        target.GetWorldCorners(cornersRect);

        // Outlines the target in the Scene view for five seconds.
        Debug.DrawLine(cornersRect[0], cornersRect[1], Color.red,     5f);
        Debug.DrawLine(cornersRect[1], cornersRect[2], Color.green,   5f);
        Debug.DrawLine(cornersRect[2], cornersRect[3], Color.blue,    5f);
        Debug.DrawLine(cornersRect[3], cornersRect[0], Color.magenta, 5f);

        // Puts the tooltip's pivot on the chosen edge or corner of the target. Left cases use
        // pivot x 1 at the left edge and Right cases use pivot x 0 at the right edge, so the
        // tooltip extends outward. Lower cases put the tooltip's bottom on the target's bottom and
        // Upper cases put its top on the target's top. Center cases keep the target's pivot
        // coordinate on that axis.
        switch(anchor)
        {
            case TextAnchor.LowerCenter:
                {
                    rt.SetPivotAndAnchors(new Vector2(.5f, 0f));
                    tooltipPosition.y = cornersRect[0].y;
                    break;
                }
            case TextAnchor.LowerLeft:
                {
                    rt.SetPivotAndAnchors(new Vector2(1f, 0f));
                    tooltipPosition = cornersRect[0];
                    break;
                }
            case TextAnchor.LowerRight:
                {
                    rt.SetPivotAndAnchors(new Vector2(0f, 0f));
                    tooltipPosition = cornersRect[3];
                    break;
                }
            case TextAnchor.MiddleCenter:
                {
                    rt.SetPivotAndAnchors(new Vector2(.5f, .5f));
                    break;
                }
            case TextAnchor.MiddleLeft:
                {
                    rt.SetPivotAndAnchors(new Vector2(1f, .5f));
                    tooltipPosition.x = cornersRect[0].x;
                    break;
                }
            case TextAnchor.MiddleRight:
                {
                    rt.SetPivotAndAnchors(new Vector2(0f, .5f));

                    tooltipPosition.x = cornersRect[3].x;
                    break;
                }
            case TextAnchor.UpperCenter:
                {
                    rt.SetPivotAndAnchors(new Vector2(.5f, 1f));

                    tooltipPosition.y = cornersRect[1].y;
                    break;
                }
            case TextAnchor.UpperLeft:
                {
                    rt.SetPivotAndAnchors(new Vector2(1f, 1f));
                    tooltipPosition    = cornersRect[1];
                    break;
                }
            case TextAnchor.UpperRight:
                {
                    rt.SetPivotAndAnchors(new Vector2(0f, 1f));
                    tooltipPosition    = cornersRect[2];
                    break;
                }
        }

        rt.position = tooltipPosition;

        // Runs on the next frame and checks that rt still exists. It clamps localPosition so the
        // tooltip's rect stays inside its parent's rect. Example: a parent spanning x -400..400
        // and a tooltip rect spanning -100..0 allow x from -300 to 400.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            if (rt)
            {
                var parentRT  = rt.parent.ToRect();
                var tempPos   = rt.localPosition;
                var minValues = parentRT.rect.min - rt.rect.min;
                var maxValues = parentRT.rect.max - rt.rect.max;

                tempPos.x = Mathf.Clamp(rt.localPosition.x, minValues.x, maxValues.x);
                tempPos.y = Mathf.Clamp(rt.localPosition.y, minValues.y, maxValues.y);
                rt.localPosition = tempPos;
            }
        });
    }

    /// <summary>
    /// Returns rootCanvas of the Canvas that SearchParents finds, so nested canvases resolve to
    /// their top-level canvas.
    /// </summary>
    public static Canvas GetRootCanvas(this RectTransform rt)
    {
        return rt.gameObject.SearchParents<Canvas>().rootCanvas;
    }

    /// <summary>
    /// Returns -1 when a ranks higher and 1 when b does: the higher sortingOrder wins, and on equal
    /// order the larger sibling index wins. Example: a at order 2 and b at order 5 gives 1. It
    /// returns 0 only when either canvas is missing; passing the same canvas twice gives 1.
    /// </summary>
    public static int CompareCanvasOrder(Canvas a, Canvas b)
    {
        if (!a || !b)
            return 0;

        if (a.sortingOrder == b.sortingOrder)
        {
            if (a.transform.GetSiblingIndex() > b.transform.GetSiblingIndex())
                return -1;
            else
                return 1;
        }
        else if (a.sortingOrder >= b.sortingOrder)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    ///<summary> Searches the scene for canvases, and finds the highest in hierarchy order, leaving out the given one. Will log warning if no canvas was found.</summary>
    public static Canvas GetHighestCanvas(Canvas except = null)
    {
        var canvases = new System.Collections.Generic.List<Canvas>();
        canvases.AddRange(GameObject.FindObjectsOfType<Canvas>());

        if (canvases.Count == 0)
        {
            GLog.LogWarning(GLogCategory._NotAssigned, "GetHighestCanvas: No canvases found");
            return null;
        }

        // Removing the excluded canvas can empty the list, in which case the overload below logs
        // and returns null.
        if (except)
            canvases.Remove(except);

        return GetHighestCanvas(canvases);
    }

    ///<summary> Returns highest canvas in the hierarchy order.</summary>
    ///<remarks> Will log warning if no canvas was given.</remarks>
    public static Canvas GetHighestCanvas(System.Collections.Generic.IList<Canvas> canvases)
    {
        if (canvases.Count == 0)
        {
            GLog.LogWarning(GLogCategory._NotAssigned, "GetHighestCanvas: No canvases found");
            return null;
        }

        // Keeps a running winner and swaps it for the next canvas whenever the compare returns
        // positive. With equal sortingOrder and equal sibling index, as for canvases under
        // different parents, the later canvas in the list wins.
        var e = canvases[0];
        for (var i = 1; i < canvases.Count; ++i)
        {
            var newCanvas = canvases[i];
            e = CompareCanvasOrder(e, newCanvas) > 0 ? newCanvas : e;
        }

        return e;
    }
}
