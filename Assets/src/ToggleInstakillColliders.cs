/*
 * On leaving its animator state, disables each InstakillCollider on the animator's object and its
 * active children.
 */
using UnityEngine;

public class ToggleInstakillColliders : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateExit(animator, stateInfo, layerIndex);

		var colliders = animator.GetComponentsInChildren<InstakillCollider>();
		foreach (var i in colliders)
		{
			i.enabled = false;
		}
	}
}
