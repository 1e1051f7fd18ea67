/*
 * Animates a drag hint between two UI points: a container is stretched and rotated to span them
 * and filled with pooled triangle images, one of which is lit at a time and the light steps along
 * the row, while an arrow image loops from the first triangle to the last and fades. DoDragUI sets
 * all of this up, and EndDragUI hides it and returns the triangles to the pool. Update moves the
 * highlight on unscaled time, so like the tweens it keeps running while Time.timeScale is zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class DragTutorialControl : MonoBehaviour
{
    [SerializeField, Header("Positioning")]
    RectTransform point0;
    [SerializeField]
    RectTransform point1, container;
    [SerializeField, Header("Display")]
    GameObject prefab;
    [Header("Arrow")]
    [SerializeField]
    Image arrow;
    [SerializeField]
    AnimationCurve positionCurve, alphaCurve;
    [SerializeField]
    Color offColor = new Color(.5f, 0, 0), onColor = Color.red;
    /// <summary>
    /// Triangles per unit of container width; DoDragUI clamps it to this same 0 to 0.1 range before
    /// use.
    /// </summary>
    [SerializeField, Range(0, .1f)]
    float fill = .01f;
    [SerializeField]
    uint switchPerSecond = 5;
    [SerializeField]
    float lerpDuration = 3f;
    List<Image> triInstances = new List<Image>();
    bool isWaiting;
    int nextActiveTri = 0;
    float switchTimer;
    Vector2 direction { get { return (point1.position - point0.position).normalized; } }
    float distance { get { return Vector2.Distance(point0.anchoredPosition, point1.anchoredPosition); } }


    public void DoDragUI(RectTransform start, RectTransform end)
    {
        gameObject.SetActive(true);
        isWaiting = false;
        nextActiveTri = 0;
        // DOKill(true) completes and stops tweens from an earlier call, so repeated calls do not
        // stack looping tweens.
        arrow.DOKill(true);
        arrow.rectTransform.DOKill(true);
        point0.position = start.position;
        point1.position = end.position;
        fill = Mathf.Clamp(fill, 0, .1f);
        AlignContainerFromPoints();
        UpdateTriCount();
        // Deferred one frame, so the triangle positions read below are taken after this frame's
        // resizing and spawning.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            arrow.rectTransform.localEulerAngles = container.localEulerAngles;
            // The arrow is put on the last triangle only to read that spot as an anchored
            // position, then moved to the first triangle, which is where each loop starts.
            arrow.rectTransform.position = triInstances[triInstances.Count - 1].rectTransform.position;

            var worldEndPosition = arrow.rectTransform.anchoredPosition;
            arrow.rectTransform.position = triInstances[0].rectTransform.position;

            // SetLoops(-1) repeats forever and SetUpdate(true) makes the tween ignore
            // Time.timeScale.
            arrow.rectTransform.DOAnchorPos(worldEndPosition, lerpDuration).SetLoops(-1).SetEase(positionCurve).SetUpdate(true);
            arrow.color = Color.white;
            arrow.DOFade(0f, lerpDuration).SetLoops(-1).SetEase(alphaCurve).SetUpdate(true);
        });
    }

    public void EndDragUI()
    {
        gameObject.SetActive(false);
        UpdateTriCount(true);
    }

    void Update()
    {
        UpdateActiveTri();
    }
    
    void UpdateActiveTri()
    {
        if (isWaiting || triInstances.Count == 0)
        {
            return;
        }
        switchTimer += Time.unscaledDeltaTime;
        // Seconds between steps: switchPerSecond 5 gives 0.2 s, while 0 gives infinity, so the
        // highlight never moves.
        float hertz = 1f / switchPerSecond;
        if (switchTimer >= hertz)
        {
            switchTimer = 0;
            // With 3 triangles the lit index runs 0, 1, 2, 0 and so on, and each step first dims
            // the triangle before the one it lights.
            var prevTri = triInstances[MathUtilities.Loop(nextActiveTri - 1, 0, triInstances.Count-1, triInstances.Count)];
            prevTri.color = offColor;
            var tri = triInstances[nextActiveTri];
            tri.color = onColor;
            nextActiveTri = (nextActiveTri + 1) % triInstances.Count;
        }
    }

    void AlignContainerFromPoints()
    {
        // Width comes from the anchored-position distance, while the centre and the angle come
        // from world positions.
        container.sizeDelta = new Vector2(distance, container.sizeDelta.y);
        container.position = (point0.position + point1.position) / 2;
        // Atan2 gives radians, which are converted to degrees: point1 straight above point0 gives
        // direction (0, 1) and an angle of 90.
        container.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * 180f / Mathf.PI);
    }

    void UpdateTriCount(bool cleanup = false)
    {
        // Example: a 300-wide container with fill 0.01 needs ceil(3) = 3 triangles, and 50 wide
        // needs ceil(0.5) = 1; cleanup forces 0, so every triangle is removed.
        int count = cleanup ? 0 : Mathf.CeilToInt(container.rect.width * fill);
        // Outside cleanup, a zero width still gets one triangle, because DoDragUI's arrow reads
        // the first and last entries.
        if(!cleanup && count == 0)
        {
            count = 1;
        }
        // Surplus triangles are taken from the end of the list, and any that Unity has already
        // destroyed are dropped without recycling.
        while (triInstances.Count > count)
        {
            var tri = triInstances[triInstances.Count - 1];
            triInstances.RemoveAt(triInstances.Count - 1);
            if (tri)
            {
                Recycler.Recycle(tri.gameObject, false);
            }
        }
        // New instances are parented without keeping their world position, have scale and rotation
        // reset, and start unlit.
        while (triInstances.Count < count)
        {
            var go = Recycler.Instantiate(prefab);
            go.transform.SetParent(container, false);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            var image = go.GetComponent<Image>();
            image.color = offColor;
            triInstances.Add(image);
        }
    }
}
