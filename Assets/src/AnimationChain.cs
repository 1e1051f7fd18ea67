using UnityEngine;

/// <summary>
/// Triggers on StateEnter. Cylces through an animation chain based on the state machine behaviour settings.
/// </summary>
public class AnimationChain : StateMachineBehaviour {
	/// <summary>
	/// The name of the animator parameter to control.
	/// </summary>
	public string parameterName = "AbilityAnimIndex";

	/// <summary>
	/// The number of animations to cycle through.
	/// </summary>
	public int chainLength = 1;

	/// <summary>
	/// Reset the current chain index after this amount of time has passed.
	/// </summary>
	public float chainTimeout = 3f;

	/// <summary>
	/// The current chain index.
	/// </summary>
	int currentChain = 0;

	/// <summary>
	/// Execution time of the chain.
	/// </summary>
	float timeoutTime = 0f;

	/// <summary>
	/// Executed when an animation state is entered.
	/// Checks if animation chain timeout has occured before advancing the chain.
	/// </summary>
	/// <param name="animator">The animator for the current unit.</param>
	/// <param name="stateInfo">The state information.</param>
	/// <param name="layerIndex">The layer index.</param>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// An entry after the timeout restarts the chain at 0. Each entry otherwise uses the
		// current index and then advances it, wrapping at chainLength.
		if (Time.time > timeoutTime)
			currentChain = 0;
		animator.SetInteger(parameterName, currentChain);
		// With chainLength 3, entries inside the timeout set 0, 1, 2, 0 and so on.
		currentChain++;
		if (currentChain >= chainLength)
			currentChain = 0;
		timeoutTime = Time.time + chainTimeout;
	}
}
