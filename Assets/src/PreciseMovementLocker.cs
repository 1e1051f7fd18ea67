/*
 * While its animator state runs, locks the unit's movement, and optionally its rotation, through
 * an AnimationEventForwarder fetched or added on the animator; exit undoes the same locks.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Utilities;

#pragma warning disable 1591

public class PreciseMovementLocker : StateMachineBehaviour
{
	AnimationEventForwarder forwarder;
	public bool claimMovement = true;
	public bool lockRotation = true;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (forwarder == null)
			forwarder = animator.GetOrAdd<AnimationEventForwarder>();
		// Claiming passes this behaviour as owner and the plain lock does not; exit picks its
		// branch from the flags as they are then, so the calls pair up only if the flags stay
		// unchanged.
		if (claimMovement)
			forwarder.ClaimMovement(this);
		else
			forwarder.LockUnitMovement();
		if (lockRotation)
			forwarder.LockUnitRotation();
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (forwarder == null)
			forwarder = animator.GetOrAdd<AnimationEventForwarder>();
		if (claimMovement)
			forwarder.ReleaseMovement(this);
		else
			forwarder.UnlockUnitMovement();
		if (lockRotation)
			forwarder.UnlockUnitRotation();
	}
}

#pragma warning restore 1591
