using UnityEngine;

/// <summary>
/// Triggers on StateEnter. This state machine behaviour will add to the cooldown timer of a unit's ability.
/// </summary>
public class AdditionalCooldownEvent : StateMachineBehaviour {
	/// <summary>
	/// The ability slot number to apply the additional cooldown to.
	/// </summary>
	public int abilityIndex;

	/// <summary>
	/// The amount of time to add to the cooldown.
	/// </summary>
	public float additionalCooldown = 1f;

	/// <summary>
	/// Executed when an animation state is entered.
	/// This state machine will search for the GameUnit component in the parent of the animator and apply the additional cooldown for the given ability index.
	/// </summary>
	/// <param name="animator">The animator for the current unit.</param>
	/// <param name="stateInfo">The state information.</param>
	/// <param name="layerIndex">The layer index.</param>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Only the first ability whose assigned slot matches is affected; a unit without a
		// GameUnit above the animator is ignored.
		GameUnit unit = animator.gameObject.SearchParents<GameUnit>();
		if (unit)
		{
			for (int i = 0; i < unit.abilities.Count; i++)
			{
				if (unit.abilities[i].assignedSlot == abilityIndex)
				{
					// The value is passed to ResetCooldown, so its exact effect depends on that
					// method.
					unit.abilities[i].ResetCooldown(additionalCooldown);
					break;
				}
			}
		}
	}
}
