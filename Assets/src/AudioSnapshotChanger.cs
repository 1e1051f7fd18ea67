/*
 * Each time the component is enabled, it asks Game to move to the named audio snapshot over
 * duration.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSnapshotChanger : MonoBehaviour {

	public string snapshotName;
	public float duration;

	void OnEnable() {
		Game.Instance.TransitionToSnapshot (this.snapshotName, duration);
	}
}
