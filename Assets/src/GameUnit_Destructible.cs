/*
 * Turns a GameUnit into a static destructible prop. The state machine, movement, unit data loading
 * and player control are switched off, and health comes from an inspector value. UnityEvents fire
 * on damage and on destruction, and the network owner is the room host.
 */
using TorlaNex.RocketBoy.Contracts;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class GameUnit_Destructible : GameUnit
{
    /// <summary>
    /// FormerlySerializedAs loads values saved under the name destrucibleHealth into this field;
    /// EnableData copies it into both health and maxHealth.
    /// </summary>
    [FormerlySerializedAs("destrucibleHealth")]
    public int destructibleHealth = 10;

    public UnityEvent OnObjectDamaged;
    public UnityEvent OnObjectDestroyed;

    protected override void EnableStateMachine()
    {
        //disable state machine
    }

    protected override void EnableData()
    {
        ignoreData = true;
        health = destructibleHealth;
        maxHealth = destructibleHealth;
        level = 1;
    }

    protected override void EnableNetworking()
    {
        base.EnableNetworking();

        // The owner is the room's player data entry whose key is the host Guid stored in the room
        // properties.
        if (NetService.inRoom)
            mNetworkView.SetOwner(NetService.room.playerData[NetService.room.GetProperty<Guid>(RoomProperty.RoomHost)]);
    }

    protected override void EnableMovement()
    {
        //disable movement
    }

    public override void EnableInteraction()
    {
        canPlayerControl = false;
    }

    /// <summary>
    /// Skips all per-frame work until LevelManager reports that it is initialized.
    /// </summary>
    protected override void Update()
    {
        if (!LevelManager.Initialized)
            return;

        base.Update();
    }

    protected override void UpdateMovement()
    {
        //do nothing
    }

    protected override void UpdateStateMachines()
    {
        //do nothing cause we don't have a state machine
    }

    protected override void OnThisUnitDied(GameUnit unit)
    {
        base.OnThisUnitDied(unit);

        OnObjectDestroyed.Invoke();
    }

    protected override void Damage(AbilityDamage damage)
    {
        base.Damage(damage);

        // Fires only when the summed damage is negative, for example -4; a zero or positive sum
        // does not invoke OnObjectDamaged.
        if(damage.sumDamage < 0)
        {
            OnObjectDamaged.Invoke();
        }
    }

    protected override void SpawnUnitSkin()
    {
        if(GetComponentInChildren<Renderer>())
        {
            skin = GetComponentInChildren<Renderer>().transform;
        }
    }

    protected override void RemoveUnitSkin()
    {
        //do nothing
    }

    /// <summary>
    /// Ignores the unit ID and level, so the values set in EnableData stay in place.
    /// </summary>
    public override void SetData(int unitID, int unitLevel = 1)
    {
        return;
    }

    public override void SetTeam(Team newTeam)
    {
        base.SetTeam(newTeam);

        // Neutral props are moved to the TeamEnemyPlayerOnly layer.
        if(newTeam == Team.Neutral)
        {
            mGameObject.layer = LayerMasks.TeamEnemyPlayerOnly;
        }
    }
}
