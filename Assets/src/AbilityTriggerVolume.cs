/*
 * Raises UnityEvents when a unit uses a chosen ability while it is inside this trigger volume.
 * Awake subscribes to the game's unit ability messages. The handler checks the ability id, then
 * the event kind, then whether the unit's collider is among the objects inside. If all three pass,
 * it fires the plain event and the position-carrying event after eventDelay seconds.
 */
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using UnityEngine;
using UnityEngine.Events;

public class AbilityTriggerVolume : TriggerVolume 
{
	[AbilityData]public int requiredAbility;
	public float eventDelay = 0;
	public UnityEvent OnAbilityTriggered;
	public AbilityTriggerVolumeEvent OnAbilityTriggeredPosition;

	//Needs to be public so it can be serialized by serializaton framework.
	[System.Serializable]public class AbilityTriggerVolumeEvent : UnityEvent<Vector3>{};


	protected override void Awake()
	{
		base.Awake();
		Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnGameUnitAbilityEvent, this, GameMessageProcessInstruction.Simulation);
	}

	protected virtual void OnGameUnitAbilityEvent(GameMessage msg)
	{
		var unit = msg.Get<GameUnitDataDrivenAbility>(-1);
        if(unit.abilityData.id != requiredAbility)return;
		var ev = msg.Get<DataDrivenAbilityEvent>(-1);
		switch(ev)
		{
			// Only these four ability event kinds count; any other kind leaves the switch with no
			// effect.
			case DataDrivenAbilityEvent.Projectile:
            case DataDrivenAbilityEvent.PrefabInstantiatedAtPosition:
            case DataDrivenAbilityEvent.MeleeDamageApplied:
            case DataDrivenAbilityEvent.ModifierAdded:

                var unitCollider = unit.GetComponent<Collider>();
                if(! objectsInside.Contains(unitCollider))
				{
                    return;
				}
			
			    ThreadedDelegate.ExecuteDelayed(eventDelay, () =>
                {
				    OnAbilityTriggered.Invoke();
				    // The position is read when the delayed call runs, so it is the unit's
				    // position eventDelay seconds after the ability event, not at the moment of
				    // the event.
				    OnAbilityTriggeredPosition.Invoke(unit.mTransform.position);
			    });
                
				break;
		}
	}
}
