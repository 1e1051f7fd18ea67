/*
 * Acts as a victory condition that stays valid while the attached game unit is enabled and alive,
 * and turns invalid when the unit dies, calling OnValidationChanged.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Complete the mission by destroying this game unit
/// </summary>
[RequireComponent(typeof(GameUnit))]
public class VictoryCondition_GameUnit : CachedMonoBehaviour, IVictoryCondition 
{
	protected GameUnit unit;
	protected bool valid;
	
	public bool isRequired = true;

	public bool IsRequiredForVictory
	{
		get
		{
			return isRequired;
		}
		set 
		{
			isRequired = value;
		}
	}

	public System.Action OnValidationChanged { get; set; }

	protected virtual void OnEnable()
	{
		valid = true;
		unit = GetComponent<GameUnit>();
		unit.OnUnitDied.AddListener(OnUnitDied);
	}

	protected virtual void OnDisable()
	{
		// Disabling makes the condition invalid without calling OnValidationChanged.
		valid = false;
	}

	protected virtual void OnUnitDied(GameUnit unit)
	{
		valid = false;
		
		// OnValidationChanged is optional; with no listener, the change is only seen through
		// IsValid.
		if (OnValidationChanged != null)
			OnValidationChanged();
	}

	public virtual bool IsValid()
	{
		return valid;
	}
}
