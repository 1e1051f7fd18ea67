/*
 * Sends an AI unit to a tagged recharge object once it has spent its uses of one ability. OnEnable
 * sets chargesLeft and, if caching is on, finds the stations once; each ABILITY_USED event for
 * this unit and ability id removes a charge. The sequence added in AddBehavior proceeds only with
 * no charges left and the unit idle, then walks to the nearest station in range and waits out the
 * recharge while movement is locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

public class AI_RechargeAtObject : AI_BehaviorBase
{
	private const string NODE_NAME = "AI_RechargeAtObject.";

	public int abilityUseId;
	public int abilityUseCount = 1;
	/// <summary>
	/// With cachedRechargeStations on, this tag is searched only in OnEnable, so stations created
	/// later are not found.
	/// </summary>
	public string objectRechargeTag = string.Empty;
	public float rechargeRange = 1.0f;
	public float rechargeDuration = 1.0f;
	public float maxRechargeStationSearchRadius = 16.0f;
	public bool cachedRechargeStations = true;
	
	public UnityEvent OnRechargeStart;
	public UnityEvent OnRechargeEnd;

	const string CHECK_CHARGES = NODE_NAME + "CHECK_CHARGES";
	const string CHARGE_CHECK = NODE_NAME + "CHARGE_CHECK";
	const string MOVE_TO_STATION = NODE_NAME + "MOVE_TO_STATION";
	const string RECHARGE = NODE_NAME + "RECHARGE";

	int chargesLeft = 0;
	float rechargeEndTime = -1.0f;
	
	GameObject[] rechargeObjects;
	
	/// <summary>
	/// True from the first Recharge tick until it finishes; guards the one-time start event, end
	/// time and movement lock.
	/// </summary>
	bool recharging = false;
	
	protected override void OnEnable() {
		base.OnEnable();
		chargesLeft = abilityUseCount;
		
		if (cachedRechargeStations) {
			rechargeObjects = GameObject.FindGameObjectsWithTag(objectRechargeTag);
		}
		
		Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnGameUnitAbilityEvent, this);
	}
	
	protected virtual void OnGameUnitAbilityEvent(GameMessage msg) {
		GameUnitDataDrivenAbility ability = msg.Get<GameUnitDataDrivenAbility>();
		
		// Ignores events from other units and from other abilities.
		if (ability.unit != unit || ability.abilityData.id != abilityUseId) {
			return;
		}
		
		DataDrivenAbilityEvent abilityEvent = msg.Get<DataDrivenAbilityEvent>();
		
		switch (abilityEvent) {
		case DataDrivenAbilityEvent.ABILITY_USED:
			{
				// Clamped at zero so extra uses never make the count negative.
				chargesLeft = Mathf.Max(chargesLeft - 1, 0);
			}
			break;
		}
	}
	
	public override void AddBehavior(BehaviourTreeBuilder builder) {
		base.AddBehavior(builder);
		
		// Both conditions share the CHARGE_CHECK name; the sequence stops at the first false one,
		// so moving and recharging happen only with no charges left and the unit idle.
		builder
			.Sequence(CHECK_CHARGES)
				.Condition(CHARGE_CHECK, t => chargesLeft <= 0)
				.Condition(CHARGE_CHECK, t => unit.currentState == GameUnitState.idle)
				.Do(MOVE_TO_STATION, MoveToNearestRechargeStation)
				.Do(RECHARGE, Recharge)
			.End();
	}
	
	bool OtherAbilitiesAvailable(TimeData t) {
		for (int i = 0; i < unit.abilities.Count; i++) {
			if (unit.abilities[i].abilityData.id == abilityUseId) {
				continue;
			}
			
			if (unit.abilities[i].abilityState == GameUnitDataDrivenAbility.AbilityState.READY) {
				return false;
			}
		}
		return true;
	}
	
	BehaviourTreeStatus MoveToNearestRechargeStation(TimeData t) {
		if (!cachedRechargeStations) {
			rechargeObjects = GameObject.FindGameObjectsWithTag(objectRechargeTag);
		}
		
		if (rechargeObjects == null || rechargeObjects.Length == 0) {
			return BehaviourTreeStatus.Failure;
		}
		
		PooledList<GameObject> rechargeObjectsSorted = PooledList<GameObject>.Get();
		rechargeObjectsSorted.AddRange(rechargeObjects);
		
		// Sorted nearest first, so after filtering index 0 is the closest station.
		rechargeObjectsSorted.Sort((x, y) => {
			var xRange = GameUnit.GetRange(x.transform.position, unit);
			var yRange = GameUnit.GetRange(y.transform.position, unit);

			return xRange.CompareTo(yRange);
		});
		
		// Compared with the radius squared, e.g. 16 becomes 256.
		rechargeObjectsSorted.RemoveAll(q => GameUnit.GetRange(q.transform.position, unit) > maxRechargeStationSearchRadius * maxRechargeStationSearchRadius);
		
		if (rechargeObjectsSorted.Count == 0) {
			rechargeObjectsSorted.ReturnToPool(false);
			return BehaviourTreeStatus.Failure;
		}
		
		var nearestRechargeStation = rechargeObjectsSorted[0].transform;
		rechargeObjectsSorted.ReturnToPool(false);
		
		// Outside rechargeRange this step returns MoveToLocation's status; inside it, Success lets
		// the sequence reach Recharge.
		if (GameUnit.GetRange(nearestRechargeStation.position, unit) > rechargeRange * rechargeRange) {
			recharging = false;
			return MoveToLocation(nearestRechargeStation.position, true);
		}
		
		return BehaviourTreeStatus.Success;
	}
	
	BehaviourTreeStatus Recharge(TimeData t) {
		if (!recharging) {
			OnRechargeStart.Invoke();

			rechargeEndTime = Time.time + rechargeDuration;
			
			// The key holds the instance id so the matching UnlockMovement releases only this
			// behaviour's lock.
			unit.LockMovement("Recharging " + GetInstanceID());
		}
		
		recharging = true;
		
		if (Time.time > rechargeEndTime) {
			// Adds abilityUseCount rather than resetting, so from 0 with a count of 1 the unit
			// gets 1 charge back.
			chargesLeft += abilityUseCount;
			recharging = false;
			
			OnRechargeEnd.Invoke();
			
			unit.UnlockMovement("Recharging " + GetInstanceID());
			
			return BehaviourTreeStatus.Success;
		}
		
		return BehaviourTreeStatus.Running;
	}
}
