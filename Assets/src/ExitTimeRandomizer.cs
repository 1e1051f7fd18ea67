/*
 * Sets an animator trigger once a random delay, drawn on state entry, has passed, and sets it
 * again every frame after that.
 */
using UnityEngine;
#pragma warning disable 1591

public class ExitTimeRandomizer : StateMachineBehaviour {

	public string ParameterTriggerName = "RandomExitTime";

	public float minTime = 1f;
	public float maxTime = 1f;

	float exitTime = 0f;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Float Random.Range includes both bounds, so the default 1 and 1 give exactly one second.
		exitTime = Time.time + Random.Range(minTime, maxTime);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateUpdate(animator, stateInfo, layerIndex);
		if (Time.time > exitTime)
		{
			animator.SetTrigger(ParameterTriggerName);
		}
	}
}
#pragma warning restore 1591
