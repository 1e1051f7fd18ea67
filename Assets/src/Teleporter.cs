/*
 * Moves player-controllable units from this trigger to the target teleporter when the off-mesh
 * link is active and the unit can walk that link's area. teleportedUnits holds units already
 * inside a trigger, so they are not sent again until they leave; OnTriggerStay re-adds them and
 * OnTriggerExit clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Teleporter : CachedMonoBehaviour {
    public Teleporter target;
    public OffMeshLink link;
    public bool canTeleport = true;

    HashSet<GameUnit> teleportedUnits = new HashSet<GameUnit>();

    void Start() {
        if(mCollider) {
            mCollider.isTrigger = true;
        }
    }
    void OnTriggerEnter(Collider other) {
        if(!link.activated || !canTeleport) {
            return;
        }
        GameUnit unit = other.GetComponent<GameUnit>();
        if(unit) {
            if(!unit.canPlayerControl) {
                return;
            }
            if(teleportedUnits.Contains(unit)) {
                return;
            }
            // One bit per navmesh area, e.g. area 3 gives mask 8; the unit's walkable mask must
            // contain it.
            int mask = 1 << link.area;
            if((unit.walkableMask & mask) == mask) {
                TeleportUnit(unit);
            }
        }
    }
    void OnTriggerStay(Collider other) {
        GameUnit unit = other.GetComponent<GameUnit>();
        if(unit) {
            teleportedUnits.Add(unit);
        }
    }
    void OnTriggerExit(Collider other) {
        GameUnit unit = other.GetComponent<GameUnit>();
        if(unit && teleportedUnits.Contains(unit)) {
            teleportedUnits.Remove(unit);
        }
    }

    /// <summary>
    /// Only selected units teleport, and only when a target is set.
    /// </summary>
    public void TeleportUnit(GameUnit unit) {
        if(!unit.isSelected) {
            return;
        }
        if(!target) {
            return;
        }

        Recycler.Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/Effects/TeleportEffect"), unit.mTransform.position);

        // Hides the skin, freezes the camera and locks movement; 0.5 s later the camera moves to
        // the target, and 1 s after that the unit is restored and teleported. Adding it to the
        // target's set first keeps the destination from sending it straight back.
        unit.skin.gameObject.SetActive(false);
        GameCamera.Freeze();
        unit.LockMovement("Teleport");
        ThreadedDelegate.ExecuteDelayed(0.5f, () => {
            GameCamera.SetTarget(target.mTransform.position, true);
            ThreadedDelegate.ExecuteDelayed(1.0f, () => {
                unit.UnlockMovement("Teleport");
                unit.skin.gameObject.SetActive(true);
                target.teleportedUnits.Add(unit);
                unit.RPC(NetRPCMethod.Teleport_GameUnit, target.mTransform.position);
                GameCamera.Unfreeze();
                Recycler.Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/Effects/TeleportEffect"), unit.mTransform.position);
            });
        }
        );
    }
}
