/*
 * Sizes a world-space canvas rect to a pixel resolution and scales it so that the width, the
 * height or a blend of the two spans a given number of world units. It recomputes on Awake, on
 * inspector reset and on each inspector change.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class WorldCanvasSizer : MonoBehaviour
{
    public Vector2 resolution;

    [Range(0f, 1)]
    [Tooltip("Match Width 0<--->1 Match Height")]
    public float resBalance;
    public float meters;

    private RectTransform rect;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        RefreshCanvasSize();
    }

    void Reset()
    {
        resolution = new Vector2(1920, 1080);
        meters = 3.0f;
        RefreshCanvasSize();
    }

    void OnValidate()
    {
        RefreshCanvasSize();
    }

    public void RefreshCanvasSize()
    {
        // Sizes of zero or less become 1, so the scale division below never divides by zero.
        if (resolution.x <= 0)
            resolution.x = 1f;
        if (resolution.y <= 0)
            resolution.y = 1f;
        meters = Mathf.Abs(meters);

        // Reset and OnValidate can run before Awake sets rect, and then only the fields are
        // corrected.
        if (rect != null)
        {
            rect.sizeDelta = resolution;
            // With 1920x1080 and 3 meters, a balance of 0 gives 3/1920 = 0.0015625 and a balance
            // of 1 gives 3/1080 ≈ 0.00278.
            float scaleFactor = meters / Mathf.Lerp(resolution.x, resolution.y, resBalance);
            rect.localScale = new Vector3(scaleFactor, scaleFactor, 1);
        }
    }
}
