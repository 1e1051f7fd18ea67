/*
 * Sends a damage RPC to each game unit whose collider touches this volume, either once on entry or
 * repeatedly while it stays. For repeated damage, damageTimes holds a next-allowed time per unit.
 * With groupCheck, a unit that is still waiting in any DamageVolume under the same parent is
 * skipped here too, so overlapping sibling volumes share one rate limit.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using System.Collections.Generic;

public class DamageVolume : TriggerVolume 
{
	public int damage = 0;
	public UnitStatType dmgType = UnitStatType.Health;
	public bool continuousDamage = false;
	public float frequency = 0.5f;
	public bool rebalance = true;
	public bool groupCheck = true;

	private Dictionary<GameUnit, float> damageTimes = new Dictionary<GameUnit, float>();
	private DamageVolume[] groupVolumes;

	protected override void Awake()
	{
		base.Awake();
		if(!continuousDamage)
			TriggerEnterCollider.AddListener((col)=>{DoDamage(col);});
		else
			TriggerStayCollider.AddListener((col)=>{DoDamage(col);});

		// GetComponentsInChildren on the parent also returns this volume, so the group check
		// covers its own times as well.
		if(groupCheck && mTransform.parent)
			groupVolumes = mTransform.parent.gameObject.GetComponentsInChildren<DamageVolume>();
	}

	private void DoDamage(Collider collider)
	{
		var u = collider.GetComponent<GameUnit>();
		if(u)
		{
			// damageTimes holds the earliest time a unit may be hit again: with frequency 0.5, a
			// hit at Time.time 10 blocks further hits until 10.5.
			if(continuousDamage && damageTimes.ContainsKey(u) && damageTimes[u] > Time.time)
				return;
			if(continuousDamage && groupCheck && groupVolumes != null)
			{
				for(int i = 0; i<groupVolumes.Length; i++)
					if(groupVolumes[i] &&groupVolumes[i].damageTimes.ContainsKey(u) && groupVolumes[i].damageTimes[u] > Time.time)
						return;
			}
			var dmg = damage;
			// With rebalance, the base damage is scaled by the receiving unit's level and data
			// before it is sent.
			if(rebalance)
				dmg = StatFunctions.GetScaledDamage(this.damage, u.level, Game.dataModel.gameMetaData, u.data);

			var d = new AbilityDamage();
			d.values.Add(this.dmgType, dmg);
			d.senderID = 0;
			d.receiverID = u.mNetworkView.id;

			u.RPC(NetRPCMethod.Damage_GameUnit, d);
			damageTimes.AddOrUpdate(u, Time.time + this.frequency);
		}
	}
}
