/*
 * Melee hit volume that stays off until an animation event named "Cast" arrives from an
 * AnimationEventForwarder in a parent. Enabling or disabling the component switches the trigger
 * collider with it, so hits register only after the cast. Each Red-team, non-boss GameUnit that
 * enters the trigger is sent, by RPC, 50 health damage carrying the owner's and target's network
 * ids, and a knockback of 0.5 along the owner's forward direction.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;

public class InstakillCollider : MonoBehaviour
{
        [SerializeField]
        private Collider trigger;

        void Start()
        {
                transform.GetComponentInParent<AnimationEventForwarder>().AnimationEvent += InstakillCollider_AnimationEvent;
                enabled = false;
        }

        void InstakillCollider_AnimationEvent(string obj)
        {
                if (obj == "Cast")
                        enabled = true;
        }

        void OnTriggerEnter(Collider other)
        {
                GameUnit target = other.GetComponent<GameUnit>();
                if (target && target.team == Team.Red && !target.isBoss)
                {
                        var ad = new AbilityDamage();
                        ad.values.Add(UnitStatType.Health, -50);
                        var me = GetComponentInParent<GameUnit>();
                        ad.senderID = me.mNetworkView.id;
                        ad.receiverID = target.mNetworkView.id;
                        ad.displayStr = "PAWNCH!";
                        target.RPC(NetRPCMethod.Damage_GameUnit, ad);
                        target.RPC(NetRPCMethod.Knockback_GameUnit, me.mTransform.forward, 0.5f);
                }
        }

        #region monobehaviour

        void OnEnable()
        {
                trigger.enabled = true;
        }

        void OnDisable()
        {
                trigger.enabled = false;
        }

        #endregion

}
