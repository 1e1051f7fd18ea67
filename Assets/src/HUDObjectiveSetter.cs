/*
 * Sets the HUD objective to the chosen localization key, either plainly (optionally on enable) or
 * with a count of the listed objectives that are still active.
 */
using UnityEngine;

public class HUDObjectiveSetter : MonoBehaviour {

	[SearchableEnum(typeof(Localization.Keys))]
	public Localization.Keys objective;
    public bool setOnEnable = false;
    public float objectiveCheckDelay;
    public GameObject[] objectives;

    void OnEnable() {
        if (setOnEnable) {
            this.SetObjective();
        }
    }

	public void SetObjective() {
		HUD.SetObjective(objective, new object[0]);
	}

    public void SetObjectiveWithCounter() {
        // The count is taken after objectiveCheckDelay, so changes made before the delay elapses
        // are reflected; null entries are skipped.
        ThreadedDelegate.ExecuteDelayed(objectiveCheckDelay, () => {
            int counter = 0;

            for (int i = 0; i < objectives.Length; i++) {
                if (objectives[i] != null && objectives[i].activeInHierarchy) {
                    counter++;
                }
            }

            SetObjectiveWithCounter(counter);
        });
    }

    public void SetObjectiveWithCounter(int counter) {
        HUD.SetObjective(objective, new object[] { counter });
    }
}
