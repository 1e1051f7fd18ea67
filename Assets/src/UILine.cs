/*
 * Stretches and rotates a UI graphic so that it spans from one RectTransform to another. Each
 * LateUpdate recomputes the two end points, taken either from each target's center or from the
 * nearest point on its bounds. It then pulls both points inward by the insets and sets the line's
 * width, center and angle from the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILine : Graphic
{
    [Header("Configuration")]
    public RectTransform start;
    public bool useStartBounds;
    public float startInset;
    public RectTransform end;
    public bool useEndBounds;
    public float endInset;

    Vector2 startPosition;
    Vector2 endPosition;
    float distance;
    Vector2 center;
    Vector2 direction;

    Bounds cachedStartBounds;
    Bounds cachedEndBounds;

    protected override void Awake()
    {
        SetPositions();
    }

    void LateUpdate()
    {
        rectTransform.SetAnchors(Vector2.zero);
        SetPositions();
    }

    private void SetPositions()
    {
        // A line that targets itself would follow its own position, so such references are
        // cleared. If either end is then missing, the line is left where it is.
        if (start == rectTransform)
        {
            start = null;
        }
        if (end == rectTransform)
        {
            end = null;
        }

        if (start && end)
        {
            RecalculateStartEndPoints();

            // set length of rect transform
            rectTransform.sizeDelta = new Vector2(distance, rectTransform.sizeDelta.y);

            // set center of rect transform
            rectTransform.position = center;
            // Sets the local z to zero, so the line stays flat in its parent's plane.
            rectTransform.localPosition = (Vector2)rectTransform.localPosition;

            // set angle of rect transform
            rectTransform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * 180 / Mathf.PI);
        }
    }

    private void RecalculateStartEndPoints()
    {
        // The insets are multiplied by the canvas x scale and the length is divided by it,
        // converting between local and world units. Example: at scale 0.5, end points 100 world
        // units apart give a width of 200. A scale of zero is treated as 1 so the division cannot
        // fail.
        var scale = canvas.transform.localScale.x;
        if (scale == 0f) scale = 1f;

        var startCenter = start.GetWorldCenter();
        var endCenter = end.GetWorldCenter();

        Vector2 pos;

        if (useStartBounds)
        {
            start.GetBounds(ref cachedStartBounds);
            // Uses the point on start's bounds that lies nearest end's center, so the line begins
            // at the edge of start that faces end.
            pos = cachedStartBounds.ClosestPoint(endCenter);
        }
        else
        {
            pos = startCenter;
        }

        startPosition = pos;

        if (useEndBounds)
        {
            end.GetBounds(ref cachedEndBounds);
            pos = cachedEndBounds.ClosestPoint(startCenter);
        }
        else
        {
            pos = endCenter;
        }

        endPosition = MathUtilities.DivideVector3(pos, canvas.transform.localScale);
        endPosition = pos;

        direction = (endPosition - startPosition).normalized;
        startPosition = startPosition + (direction * startInset * scale);
        endPosition = endPosition - (direction * endInset * scale);

        center = (startPosition + endPosition) / 2;
        distance = Vector2.Distance(startPosition, endPosition) / scale;
    }
}
