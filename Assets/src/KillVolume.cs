/*
 * Sends a die RPC to any game unit whose collider enters this volume; colliders without a GameUnit
 * are ignored.
 */
using UnityEngine;

public class KillVolume : TriggerVolume {

	protected override void Awake()
	{
		base.Awake();		
		TriggerEnterCollider.AddListener((col)=>
			{
				var u = col.GetComponent<GameUnit>();
				if(u)
				{
					u.RPC(NetRPCMethod.Die_GameUnit);
				}
			});
	}
}
