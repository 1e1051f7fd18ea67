using UnityEngine;

/// <summary>
/// Destroys its game object once it has no children left.
/// </summary>
public class AutoDestroyWhenEmpty : MonoBehaviour
{
    void LateUpdate()
    {
        if (transform.childCount == 0)
            Destroy(gameObject);
    }
}
