using UnityEngine;
using TorlaNex.RocketBoy.Utilities;
using System.Collections.Generic;

/// <summary>
/// Triggers on StateEnter. This state machine will set an animation parameter for random animation. The animator controller logic
/// determines how the animations will be triggered, and this component simply sets the parameter value to drive the animation.
/// </summary>
public class RandomAnimationSwitch : StateMachineBehaviour
{
	/// <summary>
	/// Animation Chance Element for element mapping. Animation is the index of the animation to link to the chance to trigger the animation.
	/// </summary>
	[System.Serializable]
	public class AnimationChances
	{
		/// <summary>
		/// Which animation index to link this chance to.
		/// </summary>
		public int animation;

		/// <summary>
		/// Chance between 0 and 100 to trigger the corresponding animation. The sum total of the chances will equal 100%.
		/// </summary>
		[Range(0, 100)]
		public int chance = 100;
	}

	/// <summary>
	/// Full list of animation chances to include in the random animation chooser. Must be populated manually in the inspector.
	/// </summary>
	public AnimationChances[] randomChances;

	/// <summary>
	/// The name of the parameter to control within the animator.
	/// </summary>
	public string parameterName = "RandomAnimation";

	/// <summary>
	/// The total number of animations in the animator. Used to create the default positions where each animation is always equal.
	/// </summary>
	public int randomAnimations = 2;
	
	/// <summary>
	/// Executed when an animation state is entered.
	/// This function uses <see cref="WeightedRandomization"/> to choose a random number based on the given chances in <see cref="RandomAnimationSwitch.AnimationChances"/>.
	/// Once the random number has been chosen, the parameter value in the animator is set to the chosen value.
	/// </summary>
	/// <param name="animator">The animator for the current unit.</param>
	/// <param name="stateInfo">The state information.</param>
	/// <param name="layerIndex">The layer index.</param>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Every index below randomAnimations starts at weight 100, and entries in randomChances
		// override the weight of their index.
		Dictionary<int, int> dict = new Dictionary<int, int>();
		for (int i = 0; i < randomAnimations; i++)
		{
			dict.Add(i, 100);
		}
		for (int i = 0; i < randomChances.Length; i++)
		{
			// An entry whose index is outside 0 to randomAnimations-1 is ignored, and for
			// duplicate entries the last one wins.
			if (dict.ContainsKey(randomChances[i].animation))
				dict[randomChances[i].animation] = randomChances[i].chance;
		}
		// The weights are relative and need not add up to 100; for example, with weights 100 and
		// 50 the first index is chosen about two thirds of the time.
		int select = WeightedRandomization.Choose(dict);
		animator.SetInteger(parameterName, select);
	}
}
