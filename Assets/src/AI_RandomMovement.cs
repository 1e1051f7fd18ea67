/*
 * Makes a unit wander on a timer. ShouldMove opens the sequence at most once per relocateFrequency
 * seconds. RandomlyMove then computes a random path synchronously and moves to its end point,
 * pulled back to within maxWanderDistance of where the unit stood when the tree was built.
 */
using FluentBehaviourTree;
using UnityEngine;
using Pathfinding;

public class AI_RandomMovement : AI_BehaviorBase
{
    private const string NODE_NAME = "AI_RandomMovement.";
    private const string ABILITY_SEQUENCE = "AI_RandomMovement.CHECK_MOVEMENT";

    public float relocateFrequency = 5;
    public float relocateDistance = 10;
    public float maxWanderDistance = 50;

    private float nextMove;
    private Vector3 originalPosition;

    public override void AddBehavior(BehaviourTreeBuilder builder)
    {
        // The wander origin is fixed when the tree is built, not when the unit spawns.
        originalPosition = transform.position;

        builder.Sequence(ABILITY_SEQUENCE);
        builder.Condition("ShouldMove", ShouldMove);
        builder.Do("RandomlyMove", RandomlyMove);
        builder.End();
    }

    protected virtual BehaviourTreeStatus RandomlyMove(TimeData t)
    {
        // RandomPath length uses the pathfinding library's integer units of 1000 per world unit,
        // so 10 becomes 10000.
        var path = Pathfinding.RandomPath.Construct(transform.position, (int)(relocateDistance * 1000), null);
        AstarPath.StartPath(path, true);
        // Blocks until the path is computed, so vectorPath and CompleteState are final below.
        AstarPath.WaitForPath(path);
        if (path.vectorPath.Count == 0) {
            return BehaviourTreeStatus.Failure;
        }
        var newPosition = path.vectorPath[path.vectorPath.Count - 1];

        if (Vector3.Distance(originalPosition, newPosition) > maxWanderDistance) {
            // The end point is clamped; one 70 units from the origin with a 50 limit is pulled
            // back to 50 along the same direction.
            newPosition = originalPosition + (newPosition - originalPosition).normalized * maxWanderDistance;
        }

        if (path.CompleteState == Pathfinding.PathCompleteState.Complete) {
            return MoveToLocation(newPosition, true);
        }

        return BehaviourTreeStatus.Failure;
    }

    protected virtual bool ShouldMove(TimeData t)
    {
        // nextMove starts at 0, so the first check passes, and the timer restarts even if the move
        // then fails.
        bool result = Time.time > nextMove;
        if (result) {
            nextMove = Time.time + relocateFrequency;
        }

        return result;
    }
}
