/*
 * Fades the alpha of one color property on this renderer's own material instance by the Z distance
 * between the object and the main camera. Awake optionally writes DefaultColor, then records the
 * color and its alpha as the full-opacity value. Update maps the distance to 0–1 and scales alpha
 * between 0 and that base value.
 */
using UnityEngine;

public class CameraDistanceFade : MonoBehaviour
{
    public bool OverRide = false;
    public string FadeThisProperty = "_TintColor";
    public float Range = 10;
    public float Offest = 2;
    public Color DefaultColor = Color.white;

    Camera _Cam;
    Material _Mat;
    float _Precent = 1;
    string _Prop = "_TintColor";
    float _Alpha = 1;
    Color _TempCol = Color.white;
    float _BaseAlpha = 1;
    // Use this for initialization
    void Awake()
    {
        _Cam = Camera.main;
        _Prop = FadeThisProperty;
        _Mat = gameObject.GetComponent<Renderer>().material;
        if (!_Mat.HasProperty(_Prop))
        {
            GLog.Log(GLogCategory.GENERAL, "Invalid Color Property Selected");
            this.enabled = false;
        }

        if (OverRide)
        {
            _Mat.SetColor(_Prop, DefaultColor);
        }

        _TempCol = _Mat.GetColor(_Prop);
        _BaseAlpha = _TempCol.a;
        _Alpha = _BaseAlpha;
    }

    // Update is called once per frame
    void Update()
    {
        // With Offest 2 and Range 10, a Z distance of 7 gives 5, then 0.5, so the alpha is half
        // the base. A distance of 2 or less gives 0, and 12 or more gives the full base alpha.
        _Precent = Mathf.Abs(transform.position.z - _Cam.transform.position.z) - Offest;
        _Precent = Mathf.Clamp(_Precent, 0, Range);
        _Precent *= 1f / Range;
        _Alpha = Mathf.Lerp(0f, _BaseAlpha, _Precent);

        _TempCol.a = _Alpha;

        _Mat.SetColor(_Prop, _TempCol);
    }
}
