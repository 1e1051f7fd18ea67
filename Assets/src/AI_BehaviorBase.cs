#if UNITY_EDITOR
using ExtendedFolderStructure.Icon;
#endif
using FluentBehaviourTree;
using UnityEngine;

public class AI_BehaviorBase : CachedMonoBehaviour
{
    protected GameUnit unit { get; private set; }
    public int priority;
    public bool lookatInstant = true;
    public float lookatSpeed = 20;

    protected virtual void Awake()
    {

    }

    protected virtual void OnEnable()
    {
        unit = GetComponent<GameUnit>();
    }

    protected virtual void OnDisable()
    {
        Game.UnsubscribeAll(this);
    }

    protected virtual void OnDestroy()
    {

    }

    public virtual void AddBehavior(BehaviourTreeBuilder builder)
    {

    }

    protected virtual BehaviourTreeStatus MoveToLocation(Vector3 location, bool updateWhileMoving = true)
    {
        if (unit.movementLocked)
            return BehaviourTreeStatus.Failure;

        // If the unit is already moving, then return running.
        if (unit.isMoving && !updateWhileMoving)
        {
            return BehaviourTreeStatus.Running;
        }

        // Request a movement to location (we are the owner)
        if (unit.RequestMove(location, this))
        {
            return BehaviourTreeStatus.Running;
        }

        // If none of the above, return failure
        return BehaviourTreeStatus.Failure;
    }

    protected virtual BehaviourTreeStatus LookAtLocation(Vector3 location)
    {
        if (unit.isStunned)
            return BehaviourTreeStatus.Failure;

        unit.LookAt(location, lookatInstant, lookatSpeed);
        return BehaviourTreeStatus.Success;
    }

    /// <summary>
    /// Move the unit into a position to where the ability can be cast
    /// </summary>
    protected virtual BehaviourTreeStatus MoveIntoAbilityCastLocation(GameUnitDataDrivenAbility ability)
    {
        // We need to know if there are any targets our ability can find
        var pooledTargets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, -1f, true);
        if (pooledTargets.Count == 0)
        {
            return BehaviourTreeStatus.Failure;
        }

        // We always want to move into the first target position
        var position = pooledTargets[0].mTransform.position;

        // Now we need to know where we need to stop
        var direction = mTransform.position - position;
        var range = ability.GetFloatValue(ability.abilityData.defaultTargeter.targeterShape.range);
        var sqrRange = range * range;

        // If we're already in range, we don't need to move, return success
        if (direction.sqrMagnitude <= sqrRange || direction.sqrMagnitude.Approx(sqrRange, unit.radius + unit.radius))
        {
            return BehaviourTreeStatus.Success;
        }

        // Otherwise, we want to set the position to walk in the direction of that direction, a radius
        // inside the range: the agent stops short of its goal by up to its stopping distance
        position += direction.normalized * (range - unit.radius);

        // Set the movement
        return MoveToLocation(position);
    }

    /// <summary>
    /// Execute the ability
    /// </summary>
    protected virtual BehaviourTreeStatus ExecuteAbility(GameUnitDataDrivenAbility ability)
    {
        if (!unit.canActivateAbility)
            return BehaviourTreeStatus.Failure;

        switch (ability.abilityState)
        {
            case GameUnitDataDrivenAbility.AbilityState.READY:
                unit.RPC(NetRPCMethod.ActivateAbility_GameUnit, ability.abilityData.id);
                return BehaviourTreeStatus.Running;
            case GameUnitDataDrivenAbility.AbilityState.NOT_READY:
                return BehaviourTreeStatus.Failure;
            default:
                return BehaviourTreeStatus.Running;
        }
    }

    protected virtual BehaviourTreeStatus Wander(float radius)
    {
        if (unit.movementLocked)
            return BehaviourTreeStatus.Failure;

        // Running if it is moving
        if (unit.isMoving)
            return BehaviourTreeStatus.Running;

        // Try to go to a point
        var p = World.ClosestPointOnNavmesh(unit.mTransform.position + Random.onUnitSphere * radius, -1);
        return MoveToLocation(p);
    }

    protected virtual BehaviourTreeStatus TargetsInRangeOfAbility(GameUnitDataDrivenAbility ability)
    {
        var pooledTargets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, -1f, true);
        var count = pooledTargets.Count;
        pooledTargets.ReturnToPool(false);

        if (count > 0)
        {
            return BehaviourTreeStatus.Success;
        }

        return BehaviourTreeStatus.Failure;
    }

    /// <summary>
    /// Make the unit look at the targeted ability area
    /// </summary>
    protected virtual BehaviourTreeStatus LookAtAbilityTarget(GameUnitDataDrivenAbility ability)
    {
        // We need to know if there are any targets our ability can find
        var pooledTargets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, -1f, true);
        if (pooledTargets.Count == 0)
        {
            return BehaviourTreeStatus.Failure;
        }

        // We always want to move into the first target position
        var position = pooledTargets[0].mTransform.position;

        // Rotate the destination by the accuracy
        var offset = Random.Range(-ability.abilityData.defaultTargeter.accuracyOffset, ability.abilityData.defaultTargeter.accuracyOffset);

        var direction = position - mTransform.position;
        var rotate = Quaternion.Euler(0, offset, 0);
        direction = rotate * direction;

        return LookAtLocation(mTransform.position + direction);
    }

    protected virtual bool FailCondition(TimeData timeData)
    {
        return false;
    }
}
