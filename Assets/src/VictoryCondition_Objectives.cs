/*
 * Counts completed objectives and, once numberOfObjectives is reached, raises
 * OnObjectivesCompleted and switches the game to success after winDelay seconds.
 */
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Complete the mission by completing all objectives
/// </summary>
public class VictoryCondition_Objectives : MonoBehaviour
{
	public int numberOfObjectives = 1;
	public float winDelay = 0;
	[ReadOnly] public int completedObjectives;
	public UnityEvent OnObjectiveCountChanged;
	public UnityEvent OnObjectivesCompleted;

	void OnEnable()
	{
		completedObjectives = 0;
	}

	public void CompleteObjective()
	{
		completedObjectives++;
		OnObjectiveCountChanged.Invoke();

		// Every call at or past the target repeats the completion event and schedules another
		// switch: with 2 objectives, the 2nd and 3rd calls both do.
		if (completedObjectives >= numberOfObjectives)
		{
			OnObjectivesCompleted.Invoke();
			ThreadedDelegate.ExecuteDelayed(winDelay, () =>
			{
				Game.SwitchState(GameState.GameOverSuccess);
			});
		}
	}
}
