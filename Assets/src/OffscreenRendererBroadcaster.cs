using UnityEngine;

/// <summary>
/// Sits on a renderer's object and passes its visibility changes up to the objects above it
/// (a GameUnit listens for them).
/// </summary>
public class OffscreenRendererBroadcaster : MonoBehaviour
{
    void OnBecameVisible()
    {
        if (transform.parent)
            transform.parent.SendMessageUpwards("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
    }

    void OnBecameInvisible()
    {
        if (transform.parent)
            transform.parent.SendMessageUpwards("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
    }
}
