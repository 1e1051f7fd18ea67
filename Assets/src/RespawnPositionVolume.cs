/*
 * Teleports a revived unit to an offset point when it revives inside this object's collider
 * bounds, and draws that point as an editor gizmo.
 */
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;

public class RespawnPositionVolume : MonoBehaviour
{
	public Vector3 respawnOffset;
	
	void OnEnable()
	{
		Game.Subscribe(GameEvent.GameUnitRevived, OnGameUnitRevived, this, GameMessageProcessInstruction.Simulation);
	}
	
	void OnDisable()
	{
		Game.UnsubscribeAll(this);
	}
	
	void OnGameUnitRevived(GameMessage msg)
	{
		var unit = msg.Get<GameUnit>(-1);
		var col = GetComponent<Collider>();
		// Tests the collider's axis-aligned world bounds, so a rotated collider checks a larger
		// box than its own shape.
		if(col.bounds.Contains(unit.mTransform.position))
		{
			// respawnOffset is in local space, so the target point moves, rotates and scales with
			// this object.
			unit.RPC(NetRPCMethod.Teleport_GameUnit, transform.TransformPoint(respawnOffset));
		}
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Debug.DrawLine(transform.position, transform.TransformPoint(respawnOffset), Color.green);
		Gizmos.DrawWireSphere(transform.TransformPoint(respawnOffset), 1f);
	}
}
