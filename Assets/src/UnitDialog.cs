/*
 * Shows a localized dialog above this object, either when the component is enabled or when the
 * game reports that this object's own unit died, after a set delay. It subscribes to unit-death
 * messages on enable and drops the subscription on disable.
 */
using System;
using System.Collections;

using UnityEngine;
using DG.Tweening;

/// <summary>
/// The UnitDialog component allows a GameUnit to display dialog boxes based on variour triggers.
/// </summary>
public class UnitDialog : CachedMonoBehaviour {
	public enum ActivationTrigger
	{
		OnEnable,
		OnUnitDeath,
	}
	public ActivationTrigger displayTrigger;

	public int waveId;

	public float delay;

	public float duration = 5.0f;

	[LocalizedKey]
	public Localization.Keys localizationKey = Localization.Keys.GENERIC_OK;

	void OnEnable()
	{
		Game.Subscribe(GameEvent.GameUnitDied, OnGameUnitDied, this);
		
		if (displayTrigger == ActivationTrigger.OnEnable)
		{
			StartCoroutine(ShowDialog());
		}
	}

	void OnDisable()
	{
		Game.UnsubscribeAll(this);
	}

	void OnGameUnitDied(GameMessage msg)
	{
		GameUnit unit = msg.Get<GameUnit>();
		// Death messages for all units arrive here; only one whose GameObject is this one is acted
		// on.
		if (displayTrigger == ActivationTrigger.OnUnitDeath && unit.mGameObject == mGameObject)
		{
			StartCoroutine(ShowDialog());
		}
	}

	IEnumerator ShowDialog()
	{
		var localizedString = Localization.GetString(localizationKey);
		// A missing or empty string logs a warning and shows nothing, before any delay is spent.
		if (string.IsNullOrEmpty(localizedString))
		{
			GLog.LogWarning("Null localization key", this);
			yield break;
		}

		yield return new WaitForSeconds(delay);

		GameUnit gu = GetComponent<GameUnit>();
		// The dialog is offset by the unit's height, or by 2 when no GameUnit is attached.
		HUD.DisplayDialog(mTransform, Vector3.up * (gu ? gu.height : 2f), localizedString, duration);
	}
}
