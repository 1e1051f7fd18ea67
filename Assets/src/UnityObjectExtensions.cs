using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Extension methods on game objects, components and transforms.
/// </summary>
public static class UnityObjectExtensions
{
    public static T GetOrAdd<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }

    public static T GetOrAdd<T>(this Component component) where T : Component
    {
        return component.gameObject.GetOrAdd<T>();
    }

    /// <summary>
    /// The first transform named name in the hierarchy below (and including) root, depth first,
    /// inactive ones included; null when there is none.
    /// </summary>
    public static Transform Search(this Transform root, string name)
    {
        if (root.name == name)
        {
            return root;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            var found = root.GetChild(i).Search(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static Transform Search(this GameObject root, string name)
    {
        return root.transform.Search(name);
    }

    public static Transform Search(this Component root, string name)
    {
        return root.transform.Search(name);
    }

    /// <summary>
    /// The T component of the object named name below root (null when either is missing).
    /// </summary>
    public static T Search<T>(this GameObject root, string name) where T : Component
    {
        var found = root.transform.Search(name);
        return found != null ? found.GetComponent<T>() : null;
    }

    public static T Search<T>(this Component root, string name) where T : Component
    {
        return root.gameObject.Search<T>(name);
    }

    /// <summary>
    /// The first T on the object or one of its parents.
    /// </summary>
    public static T SearchParents<T>(this GameObject gameObject) where T : Component
    {
        var current = gameObject.transform;
        while (current != null)
        {
            var component = current.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
            current = current.parent;
        }
        return null;
    }

    public static T SearchParents<T>(this Component component) where T : Component
    {
        return component.gameObject.SearchParents<T>();
    }

    /// <summary>
    /// Instantiates the template as an active child of parent (by default the template's own
    /// parent, else this object), keeping the template's local position, rotation and scale.
    /// </summary>
    public static GameObject AddChild(this Component owner, GameObject template, Transform parent = null)
    {
        if (parent == null)
        {
            parent = template.transform.parent != null ? template.transform.parent : owner.transform;
        }
        var child = (GameObject)UnityEngine.Object.Instantiate(template);
        var t = child.transform;
        t.SetParent(parent, false);
        t.localPosition = template.transform.localPosition;
        t.localRotation = template.transform.localRotation;
        t.localScale = template.transform.localScale;
        child.SetActive(true);
        return child;
    }

    public static void SetLayersRecursively(this Transform root, int layer)
    {
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).SetLayersRecursively(layer);
        }
    }

    public static void SetLayersRecursively(this GameObject root, int layer)
    {
        root.transform.SetLayersRecursively(layer);
    }

    public static void SetFlagsRecursively(this GameObject root, HideFlags flags)
    {
        root.hideFlags = flags;
        var t = root.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetFlagsRecursively(flags);
        }
    }

    /// <summary>
    /// The T components of the object and all its children, inactive ones included.
    /// </summary>
    public static T[] GetComponentsAndInChildren<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponentsInChildren<T>(true);
    }

    /// <summary>
    /// Puts the transform back to zero position, no rotation and unit scale.
    /// </summary>
    public static void ResetAll(this Transform t, Space space = Space.Self)
    {
        if (space == Space.Self)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
        else
        {
            t.position = Vector3.zero;
            t.rotation = Quaternion.identity;
        }
        t.localScale = Vector3.one;
    }

    public static RectTransform ToRect(this Transform t)
    {
        return t as RectTransform;
    }

    /// <summary>
    /// Takes the local placement of source (and its parent when withParent is set); a RectTransform
    /// also takes its anchors, pivot and size.
    /// </summary>
    public static void CopyFrom(this Transform t, Transform source, bool withParent)
    {
        if (withParent)
        {
            t.SetParent(source.parent, false);
        }
        t.localPosition = source.localPosition;
        t.localRotation = source.localRotation;
        t.localScale = source.localScale;
        var rect = t as RectTransform;
        var sourceRect = source as RectTransform;
        if (rect != null && sourceRect != null)
        {
            rect.anchorMin = sourceRect.anchorMin;
            rect.anchorMax = sourceRect.anchorMax;
            rect.pivot = sourceRect.pivot;
            rect.sizeDelta = sourceRect.sizeDelta;
            rect.anchoredPosition = sourceRect.anchoredPosition;
        }
    }

    /// <summary>
    /// Whether the layer is one of the mask's layers.
    /// </summary>
    public static bool Contains(this LayerMask mask, int layer)
    {
        return (mask.value & (1 << layer)) != 0;
    }

    /// <summary>
    /// Destroys the T component of the object when it has one.
    /// </summary>
    public static void TryDestroy<T>(this Component component) where T : Component
    {
        var target = component.GetComponent<T>();
        if (target != null)
        {
            UnityEngine.Object.Destroy(target);
        }
    }

    /// <summary>
    /// The names from the root down to t, separated by '/'.
    /// </summary>
    public static string GetPath(this Transform t)
    {
        var builder = new StringBuilder(t.name);
        for (var parent = t.parent; parent != null; parent = parent.parent)
        {
            builder.Insert(0, '/').Insert(0, parent.name);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Scales the object uniformly so its renderers fit bounds; center also moves them onto the
    /// centre of bounds. Objects without renderers are left alone.
    /// </summary>
    public static void FitIntoBounds(this Transform t, Bounds bounds, bool center)
    {
        var renderers = t.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return;
        }
        var current = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
        {
            current.Encapsulate(renderers[i].bounds);
        }

        var scale = float.MaxValue;
        for (int axis = 0; axis < 3; axis++)
        {
            if (current.size[axis] > 0f)
            {
                scale = Mathf.Min(scale, bounds.size[axis] / current.size[axis]);
            }
        }
        if (scale == float.MaxValue)
        {
            return;
        }

        t.localScale *= scale;
        if (center)
        {
            var offset = current.center - t.position;
            t.position = bounds.center - offset * scale;
        }
    }

    /// <summary>
    /// Destroys, depth first, the children that hold nothing but a Transform and no children.
    /// </summary>
    public static void DestroyEmptyChildren(this Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            var child = t.GetChild(i);
            child.DestroyEmptyChildren();
            if (child.childCount == 0 && child.GetComponents<Component>().Length == 1)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Runs action on each direct child.
    /// </summary>
    public static void ExecuteOnChildren(this GameObject gameObject, Action<GameObject> action)
    {
        var t = gameObject.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            action(t.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Whether the point is in front of the camera and inside its view, margin (a fraction of the
    /// view) in from the edges.
    /// </summary>
    public static bool IsPointOnScreen(this Camera camera, Vector3 worldPoint, float margin = 0f)
    {
        var p = camera.WorldToViewportPoint(worldPoint);
        return p.z > 0f && p.x >= margin && p.x <= 1f - margin && p.y >= margin && p.y <= 1f - margin;
    }

    public static bool IsCloseTo(this Transform a, Transform b, float distance)
    {
        return (a.position - b.position).sqrMagnitude <= distance * distance;
    }
}
