/*
 * Shakes the plant when a collider on one of interactiveLayers enters its trigger, in position or
 * rotation depending on mode, then raises OnPlantHit. The shake direction is the unit vector from
 * the other object to the plant, scaled by intensity, for jitterDuration seconds. isMoving blocks
 * new shakes and events until the DOTween shake's OnComplete clears it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plant colliders responsible of displacing the plants
/// </summary>
[RequireComponent(typeof(Collider))]
public class InteractivePlant : MonoBehaviour 
{
	public LayerMask interactiveLayers = LayerMasks.BitShift(LayerMasks.Player, LayerMasks.TeamAlly, LayerMasks.TeamAllyRemote, LayerMasks.TeamAllySelectable, LayerMasks.TeamEnemy);
	public enum MovementMode { Position, Rotation }
	public MovementMode mode = MovementMode.Rotation;
	public UnityEngine.Events.UnityEvent OnPlantHit;
	public float jitterDuration = 2.0f;
	public float intensity = 30f;
	public int vibration = 3;
	bool isMoving;

	void Start() {
                enabled = false;
	}

	void OnTriggerEnter(Collider collider) 
	{
		if (isMoving)
			return;
			
		if (interactiveLayers.Contains(collider.gameObject.layer))
		{
			var offset = (transform.position - collider.transform.position).normalized;
			switch(mode) {
				case MovementMode.Position:
					isMoving = true;
					transform.DOShakePosition(jitterDuration, offset * intensity, vibration).OnComplete(() => isMoving = false );
					break;
				case MovementMode.Rotation:
					isMoving = true;
					transform.DOShakeRotation(jitterDuration, offset * intensity, vibration).OnComplete(() => isMoving = false );
					break;
			}
			OnPlantHit.Invoke();
		}
	}
}
