/*
 * Animates an ocean material on this renderer with sine-driven offsets for two normal maps and a
 * foam detail map, plus pulsing normal and foam strengths. OnEnable takes the renderer's material
 * and runs one Update, or disables the component when the material lacks _NormalMapOffset. Update
 * skips its work while the renderer is not visible, unless updateOffscreen is set. Visibility is
 * tracked through the camera callbacks at the end.
 */
using UnityEngine;

public class Water_OceanScroll : MonoBehaviour
{
	private const string PROP_NORMAL_MAP_OFFSET = "_NormalMapOffset";

	private const string PROP_NORMAL_POWER_1 = "_Normal1Power";

	private const string PROP_NORMAL_POWER_2 = "_Normal2Power";

	private const string PROP_DETAIL_MAP = "_DetailMap";

	private const string PROP_DETAIL_POWER = "_DetailPower";

	public Vector2 wave1Size = new Vector2(5f, 1f);

	public Vector2 wave1Speed = new Vector2(0.1f, 0.8f);

	public Vector2 wave2Size = new Vector2(3f, 1.1f);

	public Vector2 wave2Speed = new Vector2(0.06f, 0.8f);

	public bool updateOffscreen;

	public Vector2 bumpIntensityMin = Vector2.zero;

	public Vector2 bumpIntensityMax = Vector2.one;

	public Vector2 bumpIntensitySpeed = new Vector2(0.5f, 0.25f);

	public Vector2 foamSize = new Vector2(5f, 1f);

	public Vector2 foamSpeed = new Vector2(0.1f, 0.8f);

	public Vector2 foamIntensity = new Vector2(0.1f, 0.8f);

	public float foamIntensitySpeed = 0.5f;

	private Material m;

	/// <summary>
	/// Set by OnBecameVisible and OnBecameInvisible; false until the renderer is first seen.
	/// </summary>
	private bool isVisible;

	private void OnEnable()
	{
		if (base.gameObject.GetComponent<Renderer>().material)
		{
			this.m = base.gameObject.GetComponent<Renderer>().material;
		}
		if (!this.m.HasProperty("_NormalMapOffset"))
		{
			base.enabled = false;
			return;
		}
		// Runs once before the first frame, but while isVisible is still false it takes effect
		// only when updateOffscreen is set.
		this.Update();
	}

	private void Update()
	{
		if (!this.updateOffscreen && !this.isVisible)
		{
			return;
		}
		// Two UV offsets are packed into one colour property, xy for wave 1 and zw for wave 2, and
		// all four components are replaced below.
		Vector4 normalOffset = this.m.GetColor("_NormalMapOffset");
		normalOffset.x = Mathf.Sin(Time.time * this.wave1Speed.x) * this.wave1Size.x;
		// Subtracting the floor keeps the fractional part in [0, 1), so 2.5 becomes 0.5 and -1.2
		// becomes 0.8.
		normalOffset.x -= Mathf.FloorToInt(normalOffset.x);
		normalOffset.y = Mathf.Sin(Time.time * this.wave1Speed.y) * this.wave1Size.y;
		normalOffset.y -= Mathf.FloorToInt(normalOffset.y);
		normalOffset.z = Mathf.Sin(Time.time * this.wave2Speed.x) * this.wave2Size.x;
		normalOffset.z -= Mathf.FloorToInt(normalOffset.z);
		normalOffset.w = Mathf.Sin(Time.time * this.wave2Speed.y) * this.wave2Size.y;
		normalOffset.w -= Mathf.FloorToInt(normalOffset.w);
		this.m.SetColor("_NormalMapOffset", normalOffset);
		// Maps the sine from [-1, 1] to [0, 1] for the lerp, so a sine of 0 gives a strength
		// halfway between min and max.
		float evaluateNormalX = Mathf.Sin(Time.time * this.bumpIntensitySpeed.x) * 0.5f + 0.5f;
		float evaluateNormalY = Mathf.Sin(Time.time * this.bumpIntensitySpeed.y) * 0.5f + 0.5f;
		this.m.SetFloat("_Normal1Power", Mathf.Lerp(this.bumpIntensityMin.x, this.bumpIntensityMax.x, evaluateNormalX));
		this.m.SetFloat("_Normal2Power", Mathf.Lerp(this.bumpIntensityMin.y, this.bumpIntensityMax.y, evaluateNormalY));
		// The foam uses the same sine-and-wrap scheme on the detail map's texture offset.
		Vector2 foamOffset = this.m.GetTextureOffset("_DetailMap");
		foamOffset.x = Mathf.Sin(Time.time * this.foamSpeed.x) * this.foamSize.x;
		foamOffset.x -= Mathf.FloorToInt(foamOffset.x);
		foamOffset.y = Mathf.Sin(Time.time * this.foamSpeed.y) * this.foamSize.y;
		foamOffset.y -= Mathf.FloorToInt(foamOffset.y);
		this.m.SetTextureOffset("_DetailMap", foamOffset);
		float evaluateFoam = Mathf.Sin(Time.time * this.foamIntensitySpeed) * 0.5f + 0.5f;
		// foamIntensity holds the low and high foam strength.
		this.m.SetFloat("_DetailPower", Mathf.Lerp(this.foamIntensity.x, this.foamIntensity.y, evaluateFoam));
	}

	private void OnBecameVisible()
	{
		this.isVisible = true;
	}

	private void OnBecameInvisible()
	{
		this.isVisible = false;
	}
}
