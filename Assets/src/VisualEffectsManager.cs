/*
 * Lazy singleton: when none exists, Instance creates a GameObject with this component under the
 * LevelManager. Awake also stores whichever instance wakes, so an instance placed in the scene
 * replaces the stored reference.
 */
using UnityEngine;

public class VisualEffectsManager : MonoBehaviour {

    private static VisualEffectsManager mInstance;
    public static VisualEffectsManager Instance {
        get {
            if (mInstance == null) {
                mInstance = new GameObject("VisualEffectsManager").AddComponent<VisualEffectsManager>();
				// As a child of the level manager's object, it is destroyed along with it.
				mInstance.transform.SetParent (LevelManager.Instance.transform);
            }
            return mInstance;
        }
    }

    void Awake() {
        mInstance = this;
    }
}
