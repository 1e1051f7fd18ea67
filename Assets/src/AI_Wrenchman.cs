/*
 * Specialises the basic ability-using AI for ability 51 and passes every other ability to the base
 * class. Targets are monsters far enough from players and not claimed by another mover. The first
 * one is claimed while this unit walks to the spot just behind it as seen from the nearest player
 * and turns to face that player. The claim is released when movement stops running or
 * ExecuteAbility fires.
 */
using UnityEngine;
using System.Collections.Generic;
using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;
using TorlaNex.RocketBoy.Contracts;

public class AI_Wrenchman : AI_BasicAbilityUser
{
	[Tooltip("The minimum distance required for the Wrenchman to consider a target valid for ability 51.")]
	public float minHitRange = 5f;

	const int ABILITY = 51;

	private string movementLockStr;

	/// <summary>
	/// Target claimed in the last move step; kept so the claim can be released when the choice
	/// changes or the ability is cast.
	/// </summary>
	private GameUnit lastTarget;

	private GameUnit thisUnit;

	protected override void Awake()
	{
		base.Awake();
		
		movementLockStr = "AI_Wrenchman51_" + base.GetInstanceID();
		thisUnit = GetComponent<GameUnit>();
	}

	protected override BehaviourTreeStatus MoveIntoAbilityCastLocation(GameUnitDataDrivenAbility ability)
	{
		if (ability.abilityData.id != ABILITY)
		{
			return base.MoveIntoAbilityCastLocation(ability);
		}

		PooledList<GameUnit> pooledList = GetSpecialAbilityTargets(ability);

		if (pooledList.Count == 0) {
			return BehaviourTreeStatus.Failure;
		}

		// Drops the claim on a previous target when the first candidate is now a different unit.
		if (lastTarget && lastTarget != pooledList[0]) {
			lastTarget.ReleaseMovement(this);
		}
		lastTarget = pooledList[0];
		
		GameUnit player = GetNearestPlayer(lastTarget);
		
		Vector3 dirToTarget = (lastTarget.mTransform.position - player.mTransform.position).normalized;
		
		// One unit past the target on the line from the nearest player, e.g. player at (0,0,0) and
		// target at (3,0,0) give (4,0,0).
		Vector3 destination = lastTarget.mTransform.position + dirToTarget;
		
		if (Vector3.Distance(transform.position, destination) <= 2.0f) {
			Vector3 dirToUs = (player.transform.position - transform.position).normalized;
			
			// A dot product of 0.8 or more means the forward axis is within about 37 degrees of
			// the player direction.
			if (Vector3.Dot(dirToUs, transform.forward) >= 0.8f) {
				return BehaviourTreeStatus.Success;
			}
			
			lookatInstant = true;
			var lookStatus = LookAtLocation(player.transform.position);
			lookatInstant = false;
			return lookStatus;
		}
		
		// The claim is held only while movement is Running, so other claimants filter this target
		// out meanwhile.
		var status = MoveToLocation(destination, true);
		
		if (status == BehaviourTreeStatus.Running) {
			lastTarget.ClaimMovement(this);
		} else {
			lastTarget.ReleaseMovement(this);
		}
		
		return status;
	}

	protected override BehaviourTreeStatus ExecuteAbility(GameUnitDataDrivenAbility ability)
	{
		if (ability.abilityData.id == ABILITY && lastTarget) {
			lastTarget.ReleaseMovement(this);
			
			lastTarget = null;
		}
		
		return base.ExecuteAbility(ability);
	}
	
	protected override BehaviourTreeStatus TargetsInRangeOfAbility(GameUnitDataDrivenAbility ability)
	{
		if (ability.abilityData.id != ABILITY) {
			return base.TargetsInRangeOfAbility(ability);
		}
		
		PooledList<GameUnit> pooledList = GetSpecialAbilityTargets(ability);

		int count = pooledList.Count;
		// Only the count is needed, so the list goes back to the pool at once.
		pooledList.ReturnToPool();
		
		if (count > 0) {
			return BehaviourTreeStatus.Success;
		}
		return BehaviourTreeStatus.Failure;
	}

	private PooledList<GameUnit> GetSpecialAbilityTargets(GameUnitDataDrivenAbility ability)
	{
		PooledList<GameUnit> pooledList = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, -1f, true);
		pooledList.RemoveAll(target => 
		{
			if (target.data.affiliation != UnitAffiliation.MONSTER) {
				return true;
			}
			
			if (target.data.id == 26) {
				return true;
			}
			
			// Drops targets whose movement another object has claimed.
			if (target.claimedMovementLock != null && target.claimedMovementLock != this) {
				return true;
			}
			
			if (GetNearestPlayerDistSqr(target) < minHitRange) {
				return true;
			}
			
			return false;
		});
		return pooledList;
	}
	
	private GameUnit GetNearestPlayer(GameUnit target)
	{
		// Needs at least one player unit; with none, reading element 0 fails.
		PooledList<GameUnit> pooledList = PooledList<GameUnit>.Get(GameUnit.playerUnits.Count);
		pooledList.AddRange(GameUnit.playerUnits);
		
		pooledList.Sort_NoHeapAlloc((GameUnit player) => GameUnit.GetRange(target, player));
		
		return pooledList[0];
	}
	
	private float GetNearestPlayerDistSqr(GameUnit target)
	{
		PooledList<GameUnit> pooledList = PooledList<GameUnit>.Get(GameUnit.playerUnits.Count);
		pooledList.AddRange(GameUnit.playerUnits);
		
		pooledList.Sort_NoHeapAlloc((GameUnit player) => GameUnit.GetRange(target, player));
		
		return GameUnit.GetRange(target, pooledList[0]);
	}
}
