using UnityEngine;

/// <summary>
/// Used to forward finger events to another game object.
/// </summary>
public class FingerEventForwarder : MonoBehaviour {
	/// <summary>
	/// Object that receives the forwarded finger events.
	/// </summary>
	public GameObject target;
}
