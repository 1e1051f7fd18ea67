/*
 * Waits two frames after start, then sets the trail's time back to the value read at start and
 * enables the renderer.
 */
using System.Collections;

using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailRendererReset : MonoBehaviour
{
    #region Methods

    private IEnumerator Start()
    {
        TrailRenderer r = GetComponent<TrailRenderer>();
        float t = r.time;
        yield return null;
        yield return null;
        r.time = t;
        r.enabled = true;
    }

    #endregion Methods
}
