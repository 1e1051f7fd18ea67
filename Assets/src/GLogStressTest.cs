using UnityEngine;

/// <summary>
/// Debugging playground for GLog. 
/// </summary>
public class GLogStressTest : MonoBehaviour {

	public GLogConfig config;
	private float i;
	public int testsPerSecond = 1;

	// Update is called once per frame
	void Update () {
			// Reassigns the config and logs one exception every frame; testsPerSecond is not read
			// here.
			GLog.config = config;
			try {
				throw new System.Exception("Test");
			} catch (System.Exception e) {
				GLog.LogException(e);
			}
	}
}
