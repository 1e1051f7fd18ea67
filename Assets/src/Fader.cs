using UnityEngine;
using System;

using System.Collections;

/// <summary>
/// Tweens a colour from colorA to colorB along curve, on a material property or on the mesh vertex
/// colours.
/// </summary>
public class Fader : MonoBehaviour, IBatchable
{
    /// <summary>
    /// If the material used is shared between ALL games objects, it will change what every object is using.
    /// Uses = sharedMaterial, Doesn't = material
    /// </summary>
    public bool sharedMaterials;

    /// <summary>
    /// Used for clarification.
    /// </summary>
    public string colorProperty = "_Color";

    /// <summary>
    /// Replaces Color A
    /// </summary>
    [Tooltip("Replaces Color A")]
    public bool useCurrentColor;

    /// <summary>
    /// If the effect should repeat forever. If false will not repeat.
    /// </summary>
    public bool Loop;

    /// <summary>
    /// A delay on startup.
    /// </summary>
    public float delay;

    /// <summary>
    /// Apply color to vertices instead of renderer
    /// </summary>
    public bool applyToVertices;

    /// <summary>
    /// Will Update even when renderer is offscreen
    /// </summary>
    public bool updateWhenOffscreen;

    /// <summary>
    /// The starting Color
    /// </summary>
    [Tooltip("Curve: Y = 0")]
    public Color colorA = Color.white;

    /// <summary>
    /// The final Color.
    /// </summary>
    [Tooltip("Curve: Y = 1")]
    public Color colorB = Color.black;

    /// <summary>
    /// Specifies how the value should change over time. The X-axis represents time and the Y-axis represents the value.
    /// </summary>
    public AnimationCurve curve = new AnimationCurve() { keys = new Keyframe[2] { new Keyframe(0, 0), new Keyframe(1, 1) } };

    /// <summary>
    /// How many seconds the cross fade should take.
    /// </summary>
    [Tooltip("Time")]
    public float duration = 1;

    private Mesh mesh;
    private Color32[] meshColors;

    private Material mat;

    private float t;

    private bool fading;

    private bool failed;

    private bool initialized;

    /// <summary>
    /// Standardizing initialization since we don't want to initialize an instance ONLY or in OnEnable in case disabled at start.
    /// </summary>
    private void Initialize()
    {
        if (initialized)
        {
            return;
        }

        if (applyToVertices)
        {
            // MeshFilter.mesh returns an instance, so vertex colour changes do not affect other
            // users of the mesh.
            mesh = GetComponent<MeshFilter>().mesh;
            if (mesh.isReadable)
            {
                meshColors = mesh.colors32;
                // A mesh with no vertex colours gets a white array sized to its vertices, so the
                // loop in Fade has entries to write.
                if (meshColors == null || meshColors.Length == 0)
                {
                    meshColors = new Color32[mesh.vertexCount];
                    for (int i = 0; i < mesh.vertexCount; ++i)
                    {
                        meshColors[i] = Color.white;
                    }
                }
            }
            else
            {
                GLog.LogError(GLogCategory.GENERAL, "Mesh {0} is not readable", mesh);
                this.enabled = false;
                failed = true;
                return;
            }
        }

        if (!applyToVertices)
        {
            if (sharedMaterials)
            {
                // With sharedMaterials, every renderer using this material fades together.
                mat = GetComponent<Renderer>().sharedMaterial;
            }
            else
            {
                mat = GetComponent<Renderer>().material;
            }
            if (!mat.HasProperty(colorProperty))
            {
                GLog.LogFormat(GLogCategory.GENERAL, "Invalid Color Property Selected = {2}.{0}.{1}", mat.name, colorProperty, gameObject.name);
                this.enabled = false;
                failed = true;
                return;
            }
            if (useCurrentColor)
            {
                // Captures the current colour once at initialization; later colour changes do not
                // update colorA.
                colorA = mat.GetColor(colorProperty);
            }
        }
        initialized = true;
    }

    void OnDisable()
    {
        this.fading = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// Fading starts only when the renderer becomes visible; a component that failed to initialize
    /// never starts.
    /// </summary>
    void OnBecameVisible()
    {
        if (!fading && !failed)
        {
            StartCoroutine(Fade());
        }
    }

    void OnBecameInvisible()
    {
        if (!updateWhenOffscreen)
        {
            // Stops but keeps t, so the next visible event continues from the same point in the
            // fade.
            StopAllCoroutines();
            fading = false;
        }
    }

    private IEnumerator Fade()
    {
        if (!initialized)
        {
            Initialize();
        }
        // Set before the delay yield, so a second visibility event while waiting does not start a
        // second fade.
        fading = true;
        Renderer r = GetComponent<Renderer>();
        yield return Yielders.Seconds(delay);
        while (t < duration)
        {
            try
            {
                // The curve maps normalized time to blend amount; Y 0 is colorA and Y 1 is colorB.
                float tween = t / duration;
                tween = curve.Evaluate(tween);
                Vector3 color = Vector3.Lerp(new Vector3(colorA.r, colorA.g, colorA.b), new Vector3(colorB.r, colorB.g, colorB.b), tween);
                float alpha = Mathf.Lerp(colorA.a, colorB.a, tween);
                Color temp = new Color(color.x, color.y, color.z, alpha);
                if (!applyToVertices)
                {
                    mat.SetColor(colorProperty, temp);
                }
                else
                {
                    for (int i = 0; i < meshColors.Length; ++i)
                    {
                        meshColors[i] = (Color32)temp;
                    }
                    mesh.colors32 = meshColors;
                }
                t += Time.deltaTime;
                // When looping, t wraps to 0 and the while condition never ends the fade.
                if (Loop && t >= duration)
                {
                    t = 0;
                }
            }
            catch (Exception e)
            {
                GLog.LogException(GLogCategory.GENERAL, e);
                enabled = false;
                failed = true;
                break;
            }
            yield return null;
            // Stops the fader once its renderer is turned off; it must be enabled again before it
            // can run.
            if (r && !r.enabled)
            {
                this.enabled = false;
                yield break;
            }
        }
    }

    /// <summary>
    /// Builds a string from every setting, including each curve key, so faders with equal settings
    /// give equal strings.
    /// </summary>
    public string GetSettings()
    {
        string animationCurveSettings = string.Empty;
        for (int i = 0; i < curve.keys.Length; ++i)
        {
            animationCurveSettings += string.Format("{0}{1}{2}{3}{4}", curve.keys[i].value, curve.keys[i].time, curve.keys[i].inTangent, curve.keys[i].outTangent, curve.keys[i].tangentMode);
        }
        string hash = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}"
        , sharedMaterials, colorProperty, useCurrentColor, colorA, colorB, Loop, duration, delay, applyToVertices, updateWhenOffscreen, animationCurveSettings);
        return hash;
    }

    public void Clone(GameObject other)
    {
        Fader f = other.GetOrAdd<Fader>();
        f.sharedMaterials = this.sharedMaterials;
        f.colorProperty = this.colorProperty;
        f.useCurrentColor = this.useCurrentColor;
        f.colorA = this.colorA;
        f.colorB = this.colorB;
        f.Loop = this.Loop;
        f.duration = this.duration;
        f.delay = this.delay;
        f.applyToVertices = this.applyToVertices;
        f.updateWhenOffscreen = this.updateWhenOffscreen;
        // The curve is assigned by reference, so both faders share one AnimationCurve object.
        f.curve = this.curve;
        f.Initialize();
        // Toggling enabled runs OnDisable, which resets fading and stops any running coroutines on
        // the copy.
        f.enabled = false;
        f.enabled = true;
    }
}
