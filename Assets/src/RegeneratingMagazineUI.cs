/*
 * Shows a regenerating ability's magazine as a row of round icons that follows its owner on
 * screen. Start builds one icon per regenMagMaxAmmo, finds a sibling's "Root" bone and subscribes
 * to the ability's sound events, so regenAbility must be assigned before Start. Update places the
 * display, fades it in while not full, animates rounds and shakes on loss. LateUpdate then adds
 * the bone's motion to that position.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RegeneratingMagazineUI : MonoBehaviour
{
	public GameObject roundPrefab;
	public RectTransform ammoGrid;
	public RectTransform fxRoot;
	public Vector3 offset;
    [Header("Audio")]
    public AudioSource audio;
    public AudioClip regenComplete;
    public AudioClip empty;
    public AudioClip emptyFail;
    [Header("VFX")]
	public Vector2 shake;
	public float shakeDecay = 0.1f;
	public Vector2 roundHoverDist;
	public float roundInTime = 0.25f;
	public Vector3 bonePositionFollow = new Vector3(0, 1, 0);
	public Vector3 boneRotationFollow = new Vector3(1, 1, 1);

	[NonSerialized]
	public GameUnitDataDrivenAbility regenAbility;

	CanvasGroup canvasGroup;
	Color roundEnabledColor;
	Color roundClearColor;
	RoundIcon[] roundIcons;
	Text debugLabel;
	float fullCGAlpha;
	float shakeT;
	Tweener alphaTweener;
	CanvasGroup pulseRoot;
	int previousAmmoCount;
	Transform rootBone;
	Vector3 rootNeutral;
	Vector3 displayNeutral;
    float lastFailedFire;
    float nextCompleteSound;

	void Start()
	{
		debugLabel = GetComponentInChildren<Text>(true);

		canvasGroup = GetComponent<CanvasGroup>();
		fullCGAlpha = canvasGroup.alpha;
        canvasGroup.alpha = 0.05f;
		
		// Image index 1 is the round graphic and index 0 its shadow, the same order used for each
		// clone below.
		roundEnabledColor = roundPrefab.GetComponentsInChildren<Image>(true)[1].color;
		roundClearColor = roundEnabledColor;
		roundClearColor.a = 0;

		roundIcons = new RoundIcon[regenAbility.regenMagMaxAmmo];
		roundPrefab.gameObject.SetActive(false);
		for (int i = 0; i < regenAbility.regenMagMaxAmmo; i++)
		{
			GameObject r = Instantiate(roundPrefab);
			Image[] imgs = r.GetComponentsInChildren<Image>(true);
			roundIcons[i] = new RoundIcon { obj = r, shadow = imgs[0], graphic = imgs[1] };
			roundIcons[i].obj.transform.SetParent(ammoGrid, false);
			roundIcons[i].obj.SetActive(true);

			roundIcons[i].graphic.transform.localPosition = roundHoverDist;
		}

		PulseEffect.InitPulse(ammoGrid);

		// Searches the parent's children for one that has a child named "Root", and the first
		// match is used.
		for (int i = 0; i < transform.parent.childCount; i++)
		{
			Transform t = transform.parent.GetChild(i).FindChild("Root");
			if (t)
			{
				rootBone = t;
				break;
			}
		}
		rootNeutral = rootBone.localEulerAngles;
		displayNeutral = transform.localEulerAngles;

		AddCallbacks();
	}

	void AddCallbacks()
	{
		if (regenAbility)
		{
			// Both Start and OnEnable call this, and removing the handlers first keeps a single
			// subscription per handler.
			RemoveCallbacks();

			regenAbility.regenMagAmmo.ValueChanged += RegenMagAmmo_ValueChanged;
			regenAbility.FireAttemptOnEmpty += RegenAbility_FireAttemptOnEmpty;
		}
	}

	void RemoveCallbacks()
	{
		if (regenAbility)
		{
			regenAbility.regenMagAmmo.ValueChanged -= RegenMagAmmo_ValueChanged;
			regenAbility.FireAttemptOnEmpty -= RegenAbility_FireAttemptOnEmpty;
		}
	}

	void OnEnable()
	{
		AddCallbacks();
	}

	void OnDisable()
	{
		RemoveCallbacks();
	}

	void RegenAbility_FireAttemptOnEmpty()
	{
		// Limits the fail sound to once per cooldown: with a cooldown of 0.5, attempts at 2.0 and
		// 2.3 seconds play only the first.
		if (Time.time - lastFailedFire >= regenAbility.cooldown)
		{
			lastFailedFire = Time.time;

			if (regenAbility.unit.isMine)
			{
                audio.PlayOneShot(emptyFail);
			}
		}
	}

	void RegenMagAmmo_ValueChanged(int oldValue, int newValue)
	{
        // The refill sound plays only on a rise to full, at most once per second; a drop to zero
        // plays the empty sound.
        if (oldValue < newValue && newValue == regenAbility.regenMagMaxAmmo)
		{
			if (regenAbility.unit.isMine && Time.time > nextCompleteSound)
			{
                audio.PlayOneShot(regenComplete);
                nextCompleteSound = Time.time + 1f;
			}
        }
		else if (oldValue > newValue && newValue == 0)
		{
			if (regenAbility.unit.isMine)
			{
                audio.PlayOneShot(empty);
			}
        }
	}

	void Update()
	{
		// The position is rebuilt from the parent each frame, so the bone offset that LateUpdate
		// adds never accumulates.
		transform.position = transform.parent.position + GameCamera.Instance.projectedLookRotation * offset;
		
		if (debugLabel.gameObject.activeInHierarchy)
		{
			debugLabel.text = regenAbility.regenMagAmmo + "/" + regenAbility.regenMagMaxAmmo;
		}

		// Detects the frame ammo reaches max. The pulse waits regenMagSpeed so the last round's
		// animation ends first, then the group fades back to 0.05. alphaTweener is kept so a later
		// shot can cancel that fade.
		if (previousAmmoCount < regenAbility.regenMagMaxAmmo && regenAbility.regenMagAmmo == regenAbility.regenMagMaxAmmo && !PulseEffect.IsPulsing(ammoGrid))
		{
			PulseEffect.PulseTween pl = PulseEffect.Pulse(ammoGrid, 2f, 1f, 0.50f);
			pl.alphaTween.SetEase(Ease.OutCirc).SetDelay(regenAbility.regenMagSpeed);
			pl.scaleTween.SetEase(Ease.OutCirc).SetDelay(regenAbility.regenMagSpeed);

			pl.OnComplete += () =>
			{
				alphaTweener = canvasGroup.DOFade(0.05f, 0.25f).SetEase(Ease.OutCirc).OnComplete(() =>
				{
					alphaTweener = null;
				});
			};
		}
		else if (regenAbility.regenMagAmmo != regenAbility.regenMagMaxAmmo)
		{
			// Closes 10% of the remaining gap per frame, so 0.05 moving toward 1 becomes 0.145.
			canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, fullCGAlpha, 0.1f);
		}

		for (int i = 0; i < roundIcons.Length; i++)
		{
			// A round's state is its graphic's alpha; with 3 ammo, icons 0 to 2 should be shown.
			bool isEnabled = roundIcons[i].graphic.color.a > 0;
			bool shouldBeEnabled = i + 1 <= regenAbility.regenMagAmmo;

			if (isEnabled && !shouldBeEnabled)
			{
				if (alphaTweener != null)
				{
					alphaTweener.Kill();
					alphaTweener = null;
				}

				roundIcons[i].graphic.color = roundClearColor;
				roundIcons[i].graphic.transform.localPosition = Vector2.zero;
				shakeT = 1;
			}
			else if (!isEnabled && shouldBeEnabled)
			{
				roundIcons[i].graphic.transform.DOKill(true);
				roundIcons[i].graphic.DOKill(true);
				roundIcons[i].graphic.transform.localPosition = Vector2.zero;

				// Splits regenMagSpeed into a colour fade followed by a move to the hover
				// position, so a speed of 1.5 gives 0.5 then 1.0 seconds.
				float colorT = regenAbility.regenMagSpeed / 3;
				float roundT = regenAbility.regenMagSpeed - colorT;
				roundIcons[i].graphic.DOColor(roundEnabledColor, colorT).SetEase(Ease.OutCirc);
				roundIcons[i].graphic.transform.DOLocalMove(roundHoverDist, roundT)
						.SetEase(Ease.OutQuart)
						.SetDelay(colorT);
			}
		}

		fxRoot.localPosition = new Vector2()
		{
			x = UnityEngine.Random.Range(-shake.x, shake.x) * shakeT,
			y = UnityEngine.Random.Range(-shake.y, shake.y) * shakeT
		};

		// Decay is applied per frame, so the default 0.1 ends a full shake after ten frames.
		shakeT -= shakeDecay;
		shakeT = Mathf.Clamp01(shakeT);

		previousAmmoCount = regenAbility.regenMagAmmo;
	}

	void LateUpdate()
	{
		Vector3 pos = rootBone.localPosition;
		pos.Scale(bonePositionFollow);
		// Adds the bone's position, scaled per axis and rotated into camera space, after animation
		// has posed the bone this frame.
		transform.position += GameCamera.Instance.projectedLookRotation * pos;

		Vector3 rot = rootBone.localEulerAngles - rootNeutral;
		rot.Scale(boneRotationFollow);
		transform.localEulerAngles = displayNeutral + rot;
	}

	public struct RoundIcon
	{
		public GameObject obj;
		public Image graphic;
		public Image shadow;
	}
}
