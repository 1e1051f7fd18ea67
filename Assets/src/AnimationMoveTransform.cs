using UnityEngine;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Triggers when a GameUnit animation ability event is fired. This StateMachineBehaviour is netcode-aware and will issue a synchronous
/// and asynchronous transform movement over the network, ensuring that the unit moves consistently.
/// </summary>
public class AnimationMoveTransform : StateMachineBehaviour
{
	/// <summary>
	/// How long to delay the movement from animation start.
	/// </summary>
	public float moveDelay;
	
	/// <summary>
	/// The Ease to use for the movement.
	/// </summary>
	public Ease easeMode = Ease.OutQuad;
	
	/// <summary>
	/// Distance to move a unit from its current location.
	/// </summary>
	public float distance = 3f;
	
	/// <summary>
	/// 0-1 range on how long to take to execute the move operation.
	/// </summary>
	public float durationPercentage = 1f;
	
	/// <summary>
	/// How closely to the owner unit needs to look at a target unit before desiring to change to a new unit.
	/// Imagine two units next to each other and the unit jumps forward a bit. It's looking at both units, but which one
	/// should we rotate to during the animation? This property uses the dot product checks to determine look direction threshold.
	/// </summary>
	[Range(0.0f, 1.0f)]
	public float lookAtSensitivity = 0.95f;
	
	/// <summary>
	/// Enable or disable the nearest unit behaviours. This option rotates the GameUnit towards the closest GameUnit in front of it
	/// by doing a dot product on the vectors of the target GameUnits and the owner GameUnit. If the dot result is above the sensitivitiy
	/// threshold, the owner GameUnit will rotate to face that unit.
	/// </summary>
	public bool lookAtNearest = true;
	
	/// <summary>
	/// Disables unit movement for the specified operation duration, combined with the moveDelay.
	/// </summary>
	public bool disableMovement = true;
	
	/// <summary>
	/// If overlapping with another unit, apply a knockback to it.
	/// </summary>
	public bool pushOtherUnits = true;
	
	/// <summary>
	/// Executes on AnimationEvent.
	/// This function performs a set of raycast tests to determine the direction and destination of the transform and issues a GameUnit RPC.
	/// </summary>
	/// <param name="animator">Animator.</param>
	/// <param name="stateInfo">State info.</param>
	/// <param name="layerIndex">Layer index.</param>
	/// <param name="controller">Controller.</param>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Experimental.Director.AnimatorControllerPlayable controller)
	{
		// Assumes the animator sits directly under the GameUnit; only the owning client computes
		// the move, and others receive it through the RPC.
		Transform model = animator.transform.parent;
		GameUnit unit = model.GetComponent<GameUnit>();
		if (!unit.isOwner)
			return;

		// The move fills the given share of the clip's playback time minus the delay, floored at
		// 0; for example, a 2 second clip at speed 1, with a percentage of 0.5 and a delay of
		// 0.25, gives 0.75 seconds.
		float duration = ((stateInfo.length / stateInfo.speed) * durationPercentage) - moveDelay;
		duration = Mathf.Max(duration, 0f);

		Vector3 targetPosition = Vector3.zero;
		Vector3 direction = Vector3.zero;

		if (unit.characterActions != null)
		{
			Vector3 mv = unit.characterActions.Move.Value;
			// Stick input (x, y) is mapped onto the ground plane as (x, 0, y), then rotated into
			// camera space below.
			direction = new Vector3(mv.x, 0f, mv.y);
		}

		if (direction == Vector3.zero)
			direction = model.forward;

		direction = (GameCamera.Instance.projectedLookRotation) * (direction);
		model.forward = direction;

		if (lookAtNearest)
		{
			PooledList<GameUnit> units = GameUnit.GetTargetsInRange(unit, 4f, Team.Red, false);
			if (units.Count > 0)
			{
				// The absolute dot value means a target directly behind also passes the
				// sensitivity test.
				float dot = Mathf.Abs(Vector3.Dot(direction, (units[0].mTransform.position - model.position).normalized));
				if (dot >= lookAtSensitivity)
				{
					unit.LookAt(units[0].mTransform);
					unit.FocusTarget(units[0].mTransform, duration);
					direction = unit.mTransform.forward;
				}
			}
			// The pooled list is returned on every path, including when it is empty.
			units.ReturnToPool();
		}

		targetPosition = model.position + (direction * distance);
		
		// Stops running movement and knockback tweens on this unit so they do not fight the new
		// move.
		DOTween.Kill(model, false);
		DOTween.Kill(unit.knockbackTag, false);

		Pathfinding.GraphHitInfo graphHit;
		// The target is clamped in order: navmesh edge, then a physics line from the unit's center
		// on layers 9 and 23, then snapped back onto the navmesh.
		if (World.RayCastNavmesh(model.position, targetPosition, out graphHit))
		{
			targetPosition = graphHit.point;
		}

		RaycastHit hit;
		if (Physics.Linecast(unit.center, targetPosition, out hit, LayerMasks.BitShift(LayerMasks.Navigation, LayerMasks.Walls)))
		{
			targetPosition = hit.point;
		}

		targetPosition = World.ClosestPointOnNavmesh(targetPosition);

		Vector3 finalDirection = targetPosition - model.position;
		// No RPC is sent when the clamped target equals the current position.
		if (finalDirection == Vector3.zero)
			return;

		unit.RPC(NetRPCMethod.AnimationMovement_GameUnit, targetPosition, duration, (int)easeMode, pushOtherUnits, disableMovement, moveDelay);
	}
}
