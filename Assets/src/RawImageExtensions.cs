/*
 * Shows 3D objects in a RawImage by parenting them in front of an orthographic camera that renders
 * only the UI layer into a RenderTexture, which is assigned to the image. Cameras created on
 * demand sit under a shared UI3D root, spaced 1000 units apart along x so their views stay apart.
 * With fitToBounds, each object is lowered by half its bounds height, and a frame later the
 * camera's size is set from combined collider or renderer bounds. The image's transform is then
 * added as a target of the camera's AutoDestroyWhenTargetIsNull component.
 */
using UnityEngine;
using UnityEngine.UI;

public static class RawImageExtensions
{
    static GameObject _instanceObj;
    static Transform _instance;
    /// <summary>
    /// Counter behind nextPosition; it only ever grows.
    /// </summary>
    static float _nextPosition = 0;

    /// <summary>
    /// Each read builds a new container and camera; the clear color has zero alpha, so only the
    /// rendered objects show in the image.
    /// </summary>
    private static Camera nextCamera {
        get {
            var camera = nextContainer.AddComponent<Camera>();
            camera.orthographic = true;
            // Mask with only the UI layer's bit set, the same layer SetLayerRecursively gives the
            // attached objects.
            camera.cullingMask = 1 << LayerMask.NameToLayer("UI");
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = new Color(0, 0, 0, 0);
            camera.orthographicSize = 10;
            return camera;
        }
    }

    private static GameObject nextContainer {
        get {
            float pos = nextPosition;
            var obj = new GameObject("Cam" + pos);
            var transform = obj.transform;
            transform.SetParent(instance);
            // Reads nextPosition a second time, so the counter advances twice per container: the
            // first is named Cam1 and placed at x = 2000, the next is Cam3 at x = 4000.
            transform.localPosition = new Vector3(nextPosition * 1000, 0, 0);
            obj.AddComponent<AutoDestroyWhenEmpty>();
            return obj;
        }
    }

    private static float nextPosition {
        get {
            // Pre-increment, so successive reads return 1, 2, 3 and so on.
            return _nextPosition += 1f;
        }
    }

    /// <summary>
    /// Recreates the root if it was destroyed; the cached transform is fetched again whenever it is
    /// null.
    /// </summary>
    private static Transform instance {
        get {
            if (_instanceObj == null) {
                _instanceObj = new GameObject("UI3D");
            }
            if (_instance == null) {
                _instance = _instanceObj.transform;
            }
            return _instance;
        }
    }

    public static Camera Render3D(this RawImage targetImage, GameObject obj, Camera targetCamera = null, bool fitToBounds = false, float focusDistance = 1, bool focusNewOnly = false) {
        return AttachToUI(targetImage, new System.Collections.Generic.List<GameObject> { obj }, targetCamera, fitToBounds, focusDistance, focusNewOnly);
    }

    public static Camera Render3D(this RawImage targetImage, System.Collections.Generic.List<GameObject> objs, Camera targetCamera = null, bool fitToBounds = false, float focusDistance = 1, bool focusNewOnly = false) {
        return AttachToUI(targetImage, objs, targetCamera, fitToBounds, focusDistance, focusNewOnly);
    }

    public static Camera AttachToUI(RawImage targetImage, System.Collections.Generic.List<GameObject> objs, Camera targetCamera = null, bool fitToBounds = false, float focusDistance = 1, bool focusNewOnly = false) {
        if (objs == null || targetImage == null) {
            return null;
        }

        if (targetCamera == null) {
            targetCamera = nextCamera;
        }

        if (targetCamera.targetTexture == null) {
            // Square texture sized to the power of two closest to the longer screen side, so
            // 1920x1080 gives 2048x2048.
            int screenRatio = Mathf.ClosestPowerOfTwo(Screen.width > Screen.height ? Screen.width : Screen.height);
            targetCamera.targetTexture = new RenderTexture(screenRatio, screenRatio, 24);
        }

        targetImage.texture = targetCamera.targetTexture;
        foreach (var obj in objs) {
            if (obj == null) {
                continue;
            }

            var t = obj.transform;
            const string LAYERS = "UI";
            t.SetParent(targetCamera.transform);
            // Objects sit 500 units in front of the camera and are turned to 180 degrees around y,
            // keeping their x and z tilt.
            t.localPosition = new Vector3(0, 0, 500);
            t.localRotation = Quaternion.Euler(t.localEulerAngles.x, 180, t.localEulerAngles.z);
            t.localScale = Vector3.one;
            SetLayerRecursively(t, LAYERS);

            if (fitToBounds) {
                bool hasCollider = false;
                // Bounds start at the object's position with zero size; colliders are preferred,
                // and renderers are used only when there is no collider.
                Bounds bounds = new Bounds(t.position, Vector3.zero);

                foreach (var colliderObject in obj.GetComponentsInChildren<Collider>()) {
                    hasCollider = true;
                    bounds.Encapsulate(colliderObject.bounds);
                }

                if (!hasCollider) {
                    foreach (Renderer renderObject in obj.GetComponentsInChildren<Renderer>()) {
                        bounds.Encapsulate(renderObject.bounds);
                    }
                }

                // Lowers the object by half its bounds height, so extents.y = 2 gives local y =
                // -2.
                t.localPosition = new Vector3(t.localPosition.x, bounds.extents.y * -1, t.localPosition.z);
            }
        }

        if (fitToBounds) {
            // The size is set one frame later; with focusNewOnly the bounds cover only these
            // objects, otherwise everything under the camera, and the result is scaled by
            // focusDistance.
            ThreadedDelegate.ExecuteNextFrame(() => {
                targetCamera.orthographicSize = CalculateBounds(focusNewOnly ? objs : new System.Collections.Generic.List<GameObject>{targetCamera.gameObject}).extents.y * focusDistance;
            });
        }

        // Reuses an existing destroyer, so a shared camera gathers several image targets rather
        // than duplicate components.
        var cameraDestroyer = targetCamera.gameObject.GetComponent<AutoDestroyWhenTargetIsNull>();
        if (cameraDestroyer == null) {
            cameraDestroyer = targetCamera.gameObject.AddComponent<AutoDestroyWhenTargetIsNull>();
        }

        cameraDestroyer.AddTarget(targetImage.transform);

        return targetCamera;
    }

    /// <summary>
    /// Starts from the first object's position with zero size; an empty list returns a default
    /// Bounds with zero extents.
    /// </summary>
    private static Bounds CalculateBounds(System.Collections.Generic.List<GameObject> objs) {
        var hasInitialBounds = false;
        Bounds bounds = new Bounds();

        foreach (var obj in objs) {
            if (!hasInitialBounds) {
                hasInitialBounds = true;
                bounds = new Bounds(obj.transform.position, Vector3.zero);
            }

            bool hasCollider = false;

            foreach (var colliderObject in obj.GetComponentsInChildren<Collider>()) {
                hasCollider = true;
                bounds.Encapsulate(colliderObject.bounds);
            }

            if (!hasCollider) {
                foreach (Renderer renderObject in obj.GetComponentsInChildren<Renderer>()) {
                    bounds.Encapsulate(renderObject.bounds);
                }
            }
        }

        return bounds;
    }

    /// <summary>
    /// GetComponentsInChildren returns t itself plus every descendant, so t is set in the else
    /// branch and each descendant recurses; deeper descendants are visited more than once, with the
    /// same result.
    /// </summary>
    private static void SetLayerRecursively(Transform t, string layerName) {
        foreach (var ct in t.GetComponentsInChildren<Transform>()) {
            if (ct != t) {
                SetLayerRecursively(ct, layerName);
            } else {
                t.gameObject.layer = LayerMask.NameToLayer(layerName);
            }
        }
    }
}
