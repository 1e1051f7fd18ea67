/*
 * Persistent backdrop that is created on demand. Every static method goes through instance, which
 * on first use loads the prefab from Resources and marks it DontDestroyOnLoad. instance returns
 * null once the application is quitting, so the static calls then do nothing. The methods switch
 * the camera's field of view, the backdrop's visibility and which particle set is active.
 */
using UnityEngine;
using DG.Tweening;

[DisallowMultipleComponent]
public class NebulaBackdrop : MonoBehaviour
{
	public enum ParticleMode
	{
		Unbalanced,
		Balanced
	}

	[SerializeField]
	GameObject particlesBalanced;

	[SerializeField]
	GameObject particlesUnbalanced;

	const string ResourcesPath = "UI/NebulaBackdrop";

	static bool isQuitting;
	static NebulaBackdrop _instance;
	static NebulaBackdrop instance
	{
		get
		{
			// Prevents a new backdrop from being loaded during shutdown, after the existing one is
			// torn down.
			if (isQuitting)
				return null;

			if (!_instance)
			{
				_instance = Instantiate(Resources.Load<NebulaBackdrop>(ResourcesPath));
				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}

	new Camera camera;

	// Use this for initialization
	void Awake()
	{
		// A second copy, such as one placed in a scene, destroys itself so only the loaded
		// instance remains.
		if (_instance && _instance != this)
		{
			Destroy(gameObject);
			return;
		}

		camera = GetComponent<Camera>();
	}

	public static void ToggleLightspeed(bool isLightspeed)
	{
		if (!instance)
			return;

		instance.InstanceToggleLightspeed(isLightspeed);
	}

	public static void ResetBackdrop()
	{
		if (!instance)
			return;

		instance.InstanceResetBackdrop();

		// A reset always returns to the unbalanced particle set.
		instance.InstanceSetParticleMode(ParticleMode.Unbalanced);
	}

	public static void DisableBackdrop()
	{
		if (!instance)
			return;

		instance.InstanceDisableBackdrop();
	}

	public static void ForceDestroy()
	{
		if (!instance)
			return;

		Destroy(instance.gameObject);
	}

	public static void SetParticleMode(ParticleMode mode)
	{
		if (!instance)
			return;

		instance.InstanceSetParticleMode(mode);
	}

	void InstanceDisableBackdrop()
	{
		gameObject.SetActive(false);
	}

	void InstanceResetBackdrop()
	{
		camera.fieldOfView = 60f;
		gameObject.SetActive(true);
	}

	void InstanceToggleLightspeed(bool isLightspeed)
	{
		// Tweens over 4 unscaled seconds with OutCubic: 60 → 179 when entering lightspeed and 179
		// → 60 when leaving, always starting from the fixed value rather than the current field of
		// view.
		var to = isLightspeed ? 179f : 60f;
		var from = isLightspeed ? 60f : 179f;

		DOTween.To(() => from, c => camera.fieldOfView = c, to, 4f).SetEase(Ease.OutCubic).SetUpdate(true);
	}

	void InstanceSetParticleMode(ParticleMode mode)
	{
		switch (mode)
		{
		case ParticleMode.Balanced:
			particlesUnbalanced.gameObject.SetActive(false);
			particlesBalanced.gameObject.SetActive(true);
			break;

		case ParticleMode.Unbalanced:
			particlesUnbalanced.gameObject.SetActive(true);
			particlesBalanced.gameObject.SetActive(false);
			break;
		}
	}

	void OnApplicationQuit()
	{
		isQuitting = true;
	}
}
