/*
 * Keeps the last vertex of a LineRenderer at the first point where the segment from start to end
 * hits anything in hitLayers. With no hit, useNavigationMesh walks the segment and stops where no
 * ground is found below; otherwise the configured end is used. Each frame Update adds
 * endPosOffset, writes every position to the renderer and reports the end point in world space
 * through onPositionUpdated. OnEnable must run before Update because it fetches the renderer and
 * records the original end, which OnDisable writes back into the array that Update rewrites.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(LineRenderer))]
public class LineRendererRaycaster : CachedMonoBehaviour
{
    [Serializable]
    public class PositionUpdatedEvent : UnityEvent<Vector3> {}

    public LayerMask hitLayers = ~0;
    public bool useNavigationMesh;
    public Vector3[] positions;
    public Vector3 endPosOffset = Vector3.zero;
    public Space offsetSpace = Space.Self;
    public Transform startPositionOverride;
    public Transform endPositionOverride;
    public PositionUpdatedEvent onPositionUpdated;

    Vector3 originalEnd;
    LineRenderer lineRenderer;
    RaycastHit hit;

    void OnEnable()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetVertexCount(positions.Length);

        for (int posIT = 0; posIT < positions.Length; ++posIT)
        {
            lineRenderer.SetPosition(posIT, positions[posIT]);
        }

        // positions needs at least one point; an empty array makes this index -1 and throws.
        originalEnd = positions[positions.Length-1];
    }

    void OnDisable()
    {
        // Restores the authored end so the next OnEnable records it again, not last frame's hit
        // point.
        positions[positions.Length - 1] = originalEnd;
    }

    void Update()
    {
        Vector3 startPos, endPos;
        Transform effectiveTransform = null;

        // In world space the stored points are already world coordinates, so both override
        // transforms are ignored.
        if (lineRenderer.useWorldSpace)
        {
            startPos = positions[0];
            endPos = originalEnd;
        }
        else if (offsetSpace == Space.Self)
        {
            // In self space, a start override also becomes the frame for originalEnd, so the end
            // is placed relative to that override, not to this object.
            effectiveTransform = startPositionOverride ? startPositionOverride : mTransform;
            startPos = startPositionOverride ? startPositionOverride.position : mTransform.TransformPoint(positions[0]);
            endPos = endPositionOverride ? endPositionOverride.position : effectiveTransform.TransformPoint(originalEnd);
        }
        else
        {
            // World offsetSpace only translates the points by this object's position; its rotation
            // and scale are not applied.
            startPos = startPositionOverride ? startPositionOverride.position : mTransform.position + positions[0];
            endPos = endPositionOverride ? endPositionOverride.position : mTransform.position + originalEnd;
        }

        Debug.DrawLine(startPos, endPos, Color.red, Time.deltaTime);
        if (Physics.Linecast(startPos, endPos, out hit, hitLayers))
        {
            if (lineRenderer.useWorldSpace)
            {
                positions[positions.Length-1] = hit.point;
            }
            else
            {
                // The renderer draws in local space, so the world hit point is converted back
                // before storing.
                positions[positions.Length - 1] = mTransform.InverseTransformPoint(hit.point);
            }
        }
        else if (useNavigationMesh)
        {
            // Unnormalised direction; its length becomes the walk distance.
            Vector3 finalPos = endPos - startPos;
            // The walk length is the distance from start to end, in steps of 0.01.
            float dist = finalPos.magnitude;
            float stepMultiplier = 0.1f;
            finalPos.Normalize();
            Vector3 pos = startPos;
            for (float i = 0; i < dist; i += stepMultiplier * stepMultiplier)
            {
                pos = startPos + (finalPos * i);
                var ray = new Ray(pos, Vector3.down);
                // Each probe casts 10 units straight down against mask 512; the walk ends at the
                // first probe with nothing below, leaving pos at that probe.
                if (!Physics.Raycast(ray, 10, 512))
                    break;
            }
            
            if (lineRenderer.useWorldSpace)
            {
                positions[positions.Length-1] = pos;
            }
            else
            {
                positions[positions.Length - 1] = mTransform.InverseTransformPoint(pos);
            }
        }
        else
        {
            switch (offsetSpace)
            {
                case Space.Self:
                    if (lineRenderer.useWorldSpace)
                    {
                        positions[positions.Length-1] = endPos;
                    }
                    else
                    {
                        positions[positions.Length - 1] = mTransform.InverseTransformPoint(endPos);
                    }
                    break;
                case Space.World:
                    positions[positions.Length-1] = lineRenderer.useWorldSpace ? endPos : mTransform.InverseTransformPoint(endPos);
                    break;
            }
        }

        // Every branch above rewrote the last point this frame, so the offset is added once and
        // does not build up.
        positions[positions.Length - 1] += endPosOffset;

        for (int posIT = 0; posIT < positions.Length; ++posIT)
        {
            lineRenderer.SetPosition(posIT, positions[posIT]);
        }

        if (onPositionUpdated != null)
        {
            if (lineRenderer.useWorldSpace)
            {
                onPositionUpdated.Invoke(positions[positions.Length - 1]);
            }
            else
            {
                // Listeners always receive world coordinates, so the local point is converted
                // first.
                onPositionUpdated.Invoke(mTransform.TransformPoint(positions[positions.Length - 1]));
            }
        }
    }
}
