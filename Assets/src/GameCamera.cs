/*
 * Keeps one camera rig reachable through static members: Awake registers the newest instance, and
 * the static calls change its follow target, shake, flash and parenting. Each LateUpdate copies
 * the target's position, eases the rig toward that point plus offset unless it is frozen or
 * parented, adds shake jitter, then fades the flash image. SetTarget, Shake, ScreenFlash and
 * ParentToTransform use Instance without a check, so they need a spawned camera.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The camera of a mission (prefab "Miscellaneous/GameCamera"): follows its target from a fixed
/// offset, shakes, flashes, and can be frozen or parented to a bone for a cut-scene.
/// </summary>
public class GameCamera : CachedMonoBehaviour
{
    public static GameCamera Instance { get; private set; }

    public static bool isSpawned
    {
        get { return Instance != null; }
    }

    public static Camera Cam
    {
        get { return Instance != null ? Instance.mCamera : null; }
    }

    public Vector3 offset = new Vector3(0, 20, -14);
    public float autoCamSmoothSpeed = 5f;
    public float autoCamRoomPosSmoothing = 5f;
    public float shakeFalloff = 30f;
    public Image flashImage;
    public float flashDuration = 0.25f;

    [HideInInspector] public Camera mCamera;

    Transform target;
    Vector3 targetPoint;
    bool following;
    bool frozen;
    bool parented;
    float shakeIntensity;
    float shakeEndTime;
    float flashEndTime;

    /// <summary>
    /// The camera's facing flattened onto the ground plane, used to turn stick input into world
    /// directions.
    /// </summary>
    public Quaternion projectedLookRotation
    {
        get
        {
            // With the default offset (0, 20, -14) the rig looks down and forward, so forward is
            // about (0, -0.82, 0.57) and flattens to +Z.
            Vector3 forward = mTransform.forward;
            forward.y = 0;
            // A camera looking straight down flattens forward to almost nothing; its up vector
            // then points along the ground instead.
            if (forward.sqrMagnitude < 0.0001f)
            {
                forward = mTransform.up;
                forward.y = 0;
            }
            return Quaternion.LookRotation(forward.normalized);
        }
    }

    void Awake()
    {
        Instance = this;
        mCamera = GetComponentInChildren<Camera>();
    }

    void OnDestroy()
    {
        // Only the registered rig clears Instance, so destroying an older rig after a newer one's
        // Awake leaves the newer one in place.
        if (Instance == this)
            Instance = null;
    }

    public static void SetTarget(Transform newTarget, bool snap)
    {
        Instance.target = newTarget;
        // A null target stops following and skips the snap; the rig stays where it is.
        Instance.following = newTarget != null;
        if (snap && newTarget != null)
            Instance.SnapTo(newTarget.position);
    }

    /// <summary>
    /// Follows a fixed point instead of a target transform.
    /// </summary>
    public static void SetTarget(Vector3 point, bool snap)
    {
        Instance.target = null;
        Instance.targetPoint = point;
        Instance.following = true;
        if (snap)
            Instance.SnapTo(point);
    }

    void SnapTo(Vector3 point)
    {
        targetPoint = point;
        // Rotation is only set here and in ParentToTransform; LateUpdate moves position only. For
        // point (5, 0, 5) and the default offset the rig lands at (5, 20, -9).
        mTransform.position = point + offset;
        mTransform.LookAt(point);
    }

    public static void Freeze()
    {
        if (Instance)
            Instance.frozen = true;
    }

    public static void Unfreeze()
    {
        if (Instance)
            Instance.frozen = false;
    }

    public static void Shake(float intensity, float duration)
    {
        // A running shake keeps the stronger intensity while the end time is always replaced;
        // shaking at 0.5 until t = 10, Shake(0.2, 3) at t = 9 gives 0.5 until t = 12.
        Instance.shakeIntensity = Mathf.Max(intensity, Time.time < Instance.shakeEndTime ? Instance.shakeIntensity : 0);
        Instance.shakeEndTime = Time.time + duration;
    }

    public static void ScreenFlash(Color color)
    {
        if (Instance.flashImage)
        {
            Instance.flashImage.color = color;
            Instance.flashEndTime = Time.time + Instance.flashDuration;
        }
    }

    public static bool IsPointOnScreen(Vector3 point, float margin)
    {
        if (!isSpawned)
            return false;

        Vector3 viewport = Cam.WorldToViewportPoint(point);
        // z > 0 rejects points behind the camera; margin is in viewport units, so 0.1 accepts x
        // from -0.1 to 1.1.
        return viewport.z > 0
            && viewport.x >= -margin && viewport.x <= 1 + margin
            && viewport.y >= -margin && viewport.y <= 1 + margin;
    }

    /// <summary>
    /// Attaches the camera to parent; with resetLocal it sits exactly on the parent.
    /// </summary>
    public static void ParentToTransform(Transform parent, bool resetLocal)
    {
        Instance.parented = true;
        Instance.mTransform.SetParent(parent, !resetLocal);
        if (resetLocal)
        {
            Instance.mTransform.localPosition = Vector3.zero;
            Instance.mTransform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Detaches the camera again; with snapToTarget it goes straight back to its target.
    /// </summary>
    public static void UnparentFromTransform(bool snapToTarget)
    {
        if (!Instance || !Instance.parented)
            return;

        Instance.parented = false;
        Instance.mTransform.SetParent(null, true);
        if (snapToTarget)
            SetTarget(Instance.target, true);
    }

    void LateUpdate()
    {
        if (target != null)
            targetPoint = target.position;

        if (following && !frozen && !parented)
        {
            Vector3 desired = targetPoint + offset;
            mTransform.position = Vector3.Lerp(mTransform.position, desired, Mathf.Clamp01(autoCamSmoothSpeed * Time.deltaTime));
        }

        if (Time.time < shakeEndTime)
            mTransform.position += Random.insideUnitSphere * shakeIntensity;

        if (flashImage && Time.time >= flashEndTime && flashImage.color.a > 0)
        {
            Color c = flashImage.color;
            // The flash stays at its set colour for flashDuration, then alpha falls by 1 per
            // flashDuration, so an opaque flash with a duration of 0.25 takes another 0.25 s to
            // vanish.
            c.a = Mathf.Max(0, c.a - Time.deltaTime / flashDuration);
            flashImage.color = c;
        }
    }
}
