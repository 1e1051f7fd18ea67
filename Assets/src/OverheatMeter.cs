/*
 * Overheat gauge for an ability. Each frame the fill eases toward the ability's overheatValue, and
 * the overheat state selects the pre-overheat or post-overheat effects. Those effects drive the
 * meter's alpha, the fill colour, the smoke, and the shake and scale of fxRoot. overheatAbility is
 * assigned from outside and read on every Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;

public class OverheatMeter : MonoBehaviour
{
	[System.NonSerialized]
	public GameUnitDataDrivenAbility overheatAbility;

	CanvasGroup canvasGroup;
	Text label;

	public Image fill;
	public ParticleSystem smokeParticles;

	[Header("Debug")]
	public bool showLabel = true;

	[Header("VFX")]
	public Gradient preGradient = new Gradient();
	public Gradient postGradient = new Gradient();
	public AnimationCurve postAlphaCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	public float whiteFlashTime = 0.5f;
	public float postDelayAnimSpeed = 1f;
	[Range(0.01f, 1f)]
	public float lerpSpeed = 0.7f;
	public Transform fxRoot;
	[Range(0f, 1f)]
	public float preLerpStartThreshold = 0.35f;
	public Vector2 shake = new Vector2(0.01f, 0.01f);
	public Vector3 scale = new Vector3(1.1f, 1.1f, 1f);
	public Vector3 postDelayScale = new Vector3(1.5f, 1.5f, 1f);

	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		label = GetComponentInChildren<Text>();
	}

	void Start()
	{
		Game.Subscribe(GameEvent.GameUnitSelected, OnUnitSelected, this);
		Game.Subscribe(GameEvent.GameUnitDeselected, OnUnitDeselected, this);

		fill.fillAmount = 0f;
		canvasGroup.alpha = 0f;
	}

	void OnUnitDeselected (GameMessage msg)
	{
	}

	void OnUnitSelected (GameMessage msg)
	{
	}

	void Update()
	{
		fill.fillAmount = Mathf.Lerp(fill.fillAmount, overheatAbility.overheatValue, lerpSpeed);

		// Any other state leaves the visuals as the last effect set them.
		switch (overheatAbility.overheatState)
		{
		case GameUnitDataDrivenAbility.OverheatState.PRE_OVERHEAT_DELAY:
		case GameUnitDataDrivenAbility.OverheatState.PRE_OVERHEAT_DISSIPATION:
			DoPreEffects();
			break;

		case GameUnitDataDrivenAbility.OverheatState.POST_OVERHEAT_DELAY:
		case GameUnitDataDrivenAbility.OverheatState.POST_OVERHEAT_DISSIPATION:
			DoPostEffects();
			break;
		}

		if (label) label.enabled = showLabel;
		if (label && showLabel)
		{
			// The escaped percent sign prints literally, so 0.456 shows as "45.6%".
			label.text = (overheatAbility.overheatValue * 100f).ToString("0.##\\%");
		}
	}

	void DoPostEffects()
	{
		var emission = smokeParticles.emission;
		emission.enabled = true;

		Color overheatColor;
		var time = Time.time - overheatAbility.lastOverheatTime;
		// For whiteFlashTime seconds after overheating the colour is white. After that, |sin|
		// sweeps 0..1 and back, pulsing through postGradient at postDelayAnimSpeed.
		if (time < whiteFlashTime)
		{
			overheatColor = Color.white;
		}
		else
		{
			var t = Mathf.Abs(Mathf.Sin((time-whiteFlashTime) * postDelayAnimSpeed));
			overheatColor = postGradient.Evaluate(t);
		}
		// Visibility combines the fill level through postAlphaCurve with the colour's own alpha.
		canvasGroup.alpha = postAlphaCurve.Evaluate(fill.fillAmount) * overheatColor.a;
		var fillColor = Color.Lerp(fill.color, overheatColor, lerpSpeed);
		// Fill alpha is forced to 1, so fading comes only from the canvas group.
		fillColor.a = 1f;
		fill.color = fillColor;

		fxRoot.localPosition = Vector3.zero;

		if (overheatAbility.overheatState == GameUnitDataDrivenAbility.OverheatState.POST_OVERHEAT_DELAY)
		{
			// During the post delay, scale eases from postDelayScale to scale over the ability's
			// Duration: with a Duration of 2, 1 s in is halfway. Vector3.Lerp clamps once time
			// passes Duration.
			fxRoot.localScale = Vector3.Lerp(postDelayScale, scale, time/overheatAbility.GetSpecialData(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType.Duration));
		}
		else
		{
			fxRoot.localScale = Vector3.Lerp(Vector3.one, scale, fill.fillAmount);
		}
	}

	void DoPreEffects()
	{
		// Particles
		var emission = smokeParticles.emission;
		emission.enabled = false;

		// Colors
		var overheatColor = preGradient.Evaluate(fill.fillAmount);
		canvasGroup.alpha = overheatColor.a;
		var fillColor = Color.Lerp(fill.color, overheatColor, lerpSpeed);
		fillColor.a = 1f;
		fill.color = fillColor;

		// Shake and Scale
		var shakeAndScaleProgress = Mathf.InverseLerp(preLerpStartThreshold, 1f, fill.fillAmount);
		fxRoot.localPosition = GetShake(shakeAndScaleProgress);
		fxRoot.localScale = Vector3.Lerp(fxRoot.localScale, GetScale(shakeAndScaleProgress), lerpSpeed);
	}

	Vector3 GetScale(float t)
	{
		return Vector3.Lerp(Vector3.one, scale, t);
	}

	Vector3 GetShake(float t)
	{
		Vector3 v;
		v = new Vector3();

		var newx = v.x;
		var newy = v.y;

		// A fresh random offset within ±shake is taken every frame and scaled by progress, so the
		// meter jitters harder as it fills.
		newx = Random.Range(-shake.x, shake.x);
		newy = Random.Range(-shake.y, shake.y);

		v.x = newx;
		v.y = newy;
		v *= t;

		return v;
	}
}
