using UnityEngine;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

/// <summary>
/// Triggers on StateEnter. Latches on to an ability event for a unit. Once a set event has been fired from GameUnit within the NetworkLib, this state machine applies the trigger parameter to the animator.
/// </summary>
public class WaitForAbilityEvent : StateMachineBehaviour {
	private bool setup = false;

	private GameUnit unit;

	private bool triggered = false;

	/// <summary>
	/// The ability event trigger type to latch on to. Chosen from a list defined in NetworkLib.
	/// </summary>
	public DataDrivenAbilityEvent eventType = DataDrivenAbilityEvent.OnStop;

	/// <summary>
	/// The name of the animator parameter to control.
	/// </summary>
	public string parameterName = "AbilityTrigger";

	/// <summary>
	/// Executed when an animation state is entered.
	/// Checks if the unit is correct by searching parent object, then subscribes to GameUnit ability event game message.
	/// </summary>
	/// <param name="animator">The animator for the current unit.</param>
	/// <param name="stateInfo">The state information.</param>
	/// <param name="layerIndex">The layer index.</param>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The latch is cleared on each entry, so an event from an earlier state does not carry
		// over.
		triggered = false;
		// Subscribes once per behaviour instance; if no GameUnit is found, it tries again on the
		// next entry.
		if (!setup)
		{
			unit = animator.gameObject.SearchParents<GameUnit>();
			if (unit)
			{
				setup = true;
				Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnGameUnitAbilityEvent, this);
			}
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateUpdate(animator, stateInfo, layerIndex);
		// Once latched, the trigger is set again every frame until the state exits.
		if (triggered)
		{
			animator.SetTrigger(parameterName);
		}
	}

	/// <summary>
	/// Executed when an animation state is exited.
	/// Resets the trigger parameter in the animator when the state machine is exited.
	/// </summary>
	/// <param name="animator">The animator for the current unit.</param>
	/// <param name="stateInfo">The state information.</param>
	/// <param name="layerIndex">The layer index.</param>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateExit(animator, stateInfo, layerIndex);
		// Clears a trigger that was set but not yet consumed, so it cannot fire a transition
		// later.
		animator.ResetTrigger(parameterName);
	}

	void OnDestroy()
	{
		Game.UnsubscribeAll(this);
	}

	void OnGameUnitAbilityEvent(GameMessage msg)
	{
		GameUnitDataDrivenAbility ability = msg.Get<GameUnitDataDrivenAbility>();
		DataDrivenAbilityEvent evt = msg.Get<DataDrivenAbilityEvent>();
		// Only events from this unit with the chosen event type set the latch; it is set even
		// while the state is not active.
		if (ability.unit == unit && evt == eventType)
		{
			triggered = true;
		}
	}
}
