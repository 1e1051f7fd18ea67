/*
 * Turns controller input into actions for the unit this client has selected. EnableInteraction
 * decides whether the local client may control the unit; Select makes it the single selected unit
 * and builds its CharacterActions; Update calls UpdateInput each frame while it is selected. In
 * the idle, moving and ability states UpdateInput gives ability presses first claim, then dodge,
 * then interact and movement, while the look vector feeds UpdateRotation. Moves go through
 * selectedUnit.RequestMove with this unit as requester, and abilities, cancels and dodges are sent
 * as RPCs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using DG.Tweening;

using InControl;

using Pathfinding;

using UnityEngine;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

public partial class GameUnit
{
    #region Interaction Properties

    /// <summary>
    /// True only for player units this client owns with data enabled, as set in EnableInteraction.
    /// </summary>
    public bool canPlayerControl { get; set; }
    /// <summary>
    /// Set by Select and cleared by Deselect; Update runs input only while it is true.
    /// </summary>
    public bool isSelected { get; set; }
    public float lastInputTime { get; set; }
    #endregion

    #region Unity Events

    /// <summary>
    /// Player units get the Player tag whether or not this client controls them.
    /// </summary>
    public virtual void EnableInteraction()
    {
        canPlayerControl = !ignoreData && !data.npc && isMine;
        if (canPlayerControl || (!data.npc && !isMine))
        {
            mGameObject.tag = "Player";
        }
    }

    public virtual void DisableInteraction()
    {
        // A selected unit is deselected before control is turned off, because Deselect stops early
        // for units without control.
        if (isSelected)
        {
            Deselect();
        }

        canPlayerControl = false;
    }

    public virtual void SelectUnit()
    {
        if (canPlayerControl)
        {
            if (!isSelected)
            {
                Select();
            }
        }
    }

    /// <summary>
    /// Owner only. It claims the selected slot, demotes every other selected unit, sets layer 16
    /// and a short path limit, and builds input actions.
    /// </summary>
    protected virtual void Select()
    {
        if (!isOwner)
            return;

        // Publishes the selected unit's network id as a player property.
        NetService.Instance.SetPlayerProperty(owningPlayer.playerId, PlayerProperty.SelectedUnitId, id);
        mAgent.avoidancePriority = 1;
        isSelected = true;
        Game.BroadcastMessage(GameEvent.UnitSelected).SetData(this);
        // Any other unit still flagged selected is deselected, so only one stays selected.
        foreach (var u in units)
        {
            if (u.Value != this && u.Value.isSelected)
            {
                u.Value.Deselect();
            }
        }

        // On this layer SetTeam and GetLayerMask treat the unit as the selected one.
        mGameObject.layer = LayerMasks.TeamAllySelectable;
        selectedUnit = this;

        // SetupActions returns the existing actions when present, so selecting again keeps the
        // same bindings.
        characterActions = SetupActions();
        mAgent.maxPathLenth = AstarAgent.maxPlayerPathLength;

        // The transform is captured for the debugger module, whose callback reads characterActions
        // and abilityQueue each time it draws.
        var targetTransform = mTransform;
        OnGUIModularDebugger.AddModule("Unit Input: " + GetInstanceID(), (sb) =>
        {
            sb.AppendLineFormat("Move: {0}", characterActions.Move.Vector);
            sb.AppendLineFormat("Look: {0}", characterActions.Look.Vector);

            for (int i = 0; i < characterActions.abilityActions.Length; ++i)
            {
                sb.AppendLineFormat("{0}: {1}", characterActions.abilityActions[i].Name, characterActions.abilityActions[i].IsPressed);
            }

            sb.AppendLineFormat("Can Activate Ability?: {0}", canActivateAbility);
            sb.AppendLineFormat("Ability Queue (Size: {0})", data.abilityQueueSize);
            byte q = 0;
            foreach (var ability in abilityQueue)
            {
                sb.AppendLineFormat("\tQueued Ability {0}: {1}", ++q, ability.abilityName);
            }

            sb.AppendLine("Touches:");
            for (int i = 0; i < Input.touchCount; ++i)
            {
                var touch = Input.GetTouch(i);
                sb.AppendLineFormat("\t{0}: phase={1}", touch.fingerId, touch.phase);
            }
        }, "GameUnit.Interaction", targetTransform: targetTransform);

        CreateSpecialUI();
    }

    /// Find and create special UI for this unit's abilities
    private void CreateSpecialUI()
    {
        // Overheat meter
        if (mTransform.Search("OverheatUI") == null)
        {
            // Skipped when an OverheatUI child already exists, so selecting again does not
            // duplicate it; only the first OVERHEAT ability gets a meter.
            foreach (var ability in abilities)
            {
                if (ability.HasBehavior(DataDrivenAbilityBehavior.OVERHEAT))
                {
                    var ui = GameObject.Instantiate(Resources.Load<OverheatMeter>("UI/OverheatUI"));
                    ui.overheatAbility = ability;
                    ui.name = "OverheatUI";
                    ui.transform.SetParent(this.transform, false);
                    break;
                }
            }
        }

        // Magazine regeneration meter
        if (mTransform.Search("RegeneratingMagUI") == null)
        {
            // The same rule holds for the magazine meter: one meter, for the first matching
            // ability.
            foreach (var ability in abilities)
            {
                if (ability.HasBehavior(DataDrivenAbilityBehavior.REGENERATING_MAGAZINE))
                {
                    var ui = GameObject.Instantiate(Resources.Load<RegeneratingMagazineUI>("UI/RegeneratingMagUI"));
                    ui.regenAbility = ability;
                    ui.name = "RegeneratingMagUI";
                    ui.transform.SetParent(this.transform, false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// When control is lost, only the broadcast happens and the selected flags stay as they are.
    /// </summary>
    protected virtual void Deselect()
    {
        if (isSelected)
        {
            if (this)
            {
                Game.BroadcastMessage(GameEvent.UnitDeselected).SetData(this);
            }
            if (!canPlayerControl)
                return;

            // Random.Range with ints excludes 99, so the priority becomes 50 to 98, against 1
            // while selected.
            mAgent.avoidancePriority = UnityEngine.Random.Range(50, 99);

            isSelected = false;
            // The path length limit goes back to the AI value.
            mAgent.maxPathLenth = AstarAgent.maxAIPathLength;
            if (selectedUnit == this)
                selectedUnit = null;
        }
    }

    protected virtual void UpdateInput()
    {
        // If the unit is no longer selected, its actions are destroyed and cleared.
        if (!isSelected)
        {
            characterActions.Destroy();
            characterActions = null;
            return;
        }

        if (!canPlayerControl)
            return;

        // Input is handled only in the idle, moving and ability states; other states ignore it.
        switch (currentState)
        {
            case GameUnitState.idle:
            case GameUnitState.moving:
            case GameUnitState.ability:
                // A fired or cancelled ability uses up the frame's input.
                if (UpdateInteractionAbility())
                    return;

                // Under a movement lock, look, dodge, interact and movement are all skipped.
                if (movementLocked)
                    return;

                UpdateInteractionLook();
                // Dodge is rate-limited by nextDodge, which opens one second after each dodge.
                if (characterActions.Dodge.IsPressed && Time.time > nextDodge)
                {
                    UpdateDodge();
                }
                else
                {
                    // Interact fires on release, and movement still runs in the same frame.
                    if (characterActions.Interact.WasReleased)
                    {
                        DoInteract();
                    }
                    UpdateInteractionMovement();
                }

                break;
        }
    }
    #endregion

    #region Actions
    /// <summary>
    /// Pressed slots activate the first ready primary ability in that slot. Releasing cancels an
    /// active channeled one. Queued abilities fire once ready.
    /// </summary>
    protected virtual bool UpdateInteractionAbility()
    {
        for (int i = 0; i < characterActions.abilityActions.Length; ++i)
        {
            if (characterActions.abilityActions[i].IsPressed)
            {
                for (int j = 0; j < controllableAbilities.Count; ++j)
                {
                    var ability = controllableAbilities[j];
                    
                    // Candidates must be primary, READY and in slot i.
                    if (ability.assignedSlot != i 
                        || ability.isSecondaryAbility 
                        || ability.abilityState != GameUnitDataDrivenAbility.AbilityState.READY)
                        continue;
                    
                    // While the unit cannot act, only synergy abilities owned by another unit can
                    // still fire.
                    if (canActivateAbility == false)
                    { // this is specific to synergy abilities, for when they get a cast point while the unit action ones cannot
                        if (ability.unit == this) 
                            continue; // let it fall to the next ability/upcoming return false if there are none remaining
                    }
                    // Firing directly clears the queued abilities, so a press overrides the queue.
                    abilityQueue.Clear();
                    // The RPC goes to the ability's own unit, which for synergy abilities may not
                    // be this one.
                    ability.unit.RPC(NetRPCMethod.ActivateAbility_GameUnit, ability.abilityData.id);
                    return true;
                }
            }
            else if(characterActions.abilityActions[i].WasReleased)
            {
                for (int j = 0; j < controllableAbilities.Count; ++j)
                {
                    var ability = controllableAbilities[j];
                    // Releasing cancels only ACTIVE channeled primary abilities in that slot.
                    if (ability.assignedSlot != i 
                        || ability.isSecondaryAbility 
                        || ability.abilityState != GameUnitDataDrivenAbility.AbilityState.ACTIVE
                        || !ability.HasBehavior(DataDrivenAbilityBehavior.CHANNELED))
                        continue;
                    
                    abilityQueue.Clear();
                    ability.unit.RPC(NetRPCMethod.CancelAbility_GameUnit, ability.abilityData.id);
                    return true;
                }
            }
        }

        if (abilityQueue.Count > 0)
        {
            // The head of the queue waits until it is READY, and later entries never bypass it.
            var ability = abilityQueue.Peek();
            if (ability.abilityState == GameUnitDataDrivenAbility.AbilityState.READY)
            {
                ability = abilityQueue.Dequeue();
                ability.unit.RPC(NetRPCMethod.ActivateAbility_GameUnit, ability.abilityData.id);
                return true;
            }
        }
        else
        {
            // This branch only runs while the queue is empty, so at most one press per frame is
            // queued.
            if (abilityQueue.Count < data.abilityQueueSize)
            {
                for (int i = 0; i < characterActions.abilityActions.Length; ++i)
                {
                    if (characterActions.abilityActions[i].WasPressed)
                    {
                        for (int j = 0; j < controllableAbilities.Count; ++j)
                        {
                            var ability = controllableAbilities[j];
                            // Every queueable primary ability in a pressed slot is queued.
                            if (ability.assignedSlot != i || ability.isSecondaryAbility || !ability.HasBehavior(DataDrivenAbilityBehavior.QUEUEABLE))
                                continue;
                            
                            abilityQueue.Enqueue(ability);
                        }
                    }
                }
            }
        }

        return false;
    }

    protected virtual void DoInteract()
    {
        // Interacting lasts one frame, and the next frame returns to idle.
        SwitchState(GameUnitState.interacting);
        Game.BroadcastMessage(GameEvent.ClientInteractedWithObject).SetData(this);
        ThreadedDelegate.ExecuteNextFrame(() => SwitchState(GameUnitState.idle));
    }

    protected virtual void UpdateDodge()
    {
        var movement = characterActions.Move.Vector;
        var forward = mTransform.forward;
        // With stick input the dodge follows the stick rotated by the camera yaw; otherwise it
        // uses the unit's facing.
        if (movement.magnitude > 0)
        {
            var camEuler = GameCamera.Instance.mTransform.rotation.eulerAngles;
            var rot = Quaternion.Euler(0, camEuler.y, 0);
            forward = rot * new Vector3(movement.x, 0, movement.y);
        }

        RPC(NetRPCMethod.Dodge_GameUnit, forward);
        // nextDodge is set locally right after sending, so held input dodges once per second.
        nextDodge = Time.time + 1;
    }

    protected virtual void UpdateInteractionMovement()
    {
        var movement = characterActions.Move.Vector;
        if (movement.sqrMagnitude > 0)
        {
            // The target lies 5 units along the camera-relative stick direction and is recomputed
            // every frame, so the unit keeps moving while the stick is held.
            var input = GameCamera.Instance.projectedLookRotation * new Vector3(movement.x, 0, movement.y);
            var velocityTarget = selectedUnit.mTransform.position + input * 5;
            // Requests go to selectedUnit with this as requester, so a movement claim held by
            // another object refuses them.
            selectedUnit.RequestMove(velocityTarget, this);
        }
        else
        {
            // Letting go of the stick stops the unit by dropping its path.
            if (selectedUnit.hasPath)
                selectedUnit.ResetPath();
        }
    }

    protected virtual void UpdateInteractionLook()
    {
        var look = characterActions.Look.Vector;
        if (look.sqrMagnitude > 0)
        {
            var cameraEuler = GameCamera.Instance.mTransform.rotation.eulerAngles;
            var rot = Quaternion.Euler(0, cameraEuler.y, 0);
            // Stick values are rotated by the camera yaw only, so pushing up faces along the
            // camera's flat forward.
            lookVector = rot * new Vector3(look.x, 0, look.y);
        }
        else
        {
            lookVector = Vector3.zero;
        }
    }

    public CharacterActions characterActions
    {
        get; private set;
    }
    /// <summary>
    /// Time after which the next dodge is allowed.
    /// </summary>
    private float nextDodge { get; set; }

    /// <summary>
    /// Ten ability actions. Slot i binds Button i, Action i+1 for slots below 12, and the triggers
    /// and bumpers for slots 0 to 3.
    /// </summary>
    protected virtual CharacterActions SetupActions()
    {
        if (characterActions != null)
            return characterActions;

        // Ten ability slots, whose indices match assignedSlot in UpdateInteractionAbility.
        var actions = new CharacterActions(10);

        actions.LeftStickLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        // Each left-stick direction also binds the matching d-pad direction; the right stick has
        // no d-pad fallback.
        actions.LeftStickLeft.AddDefaultBinding(InputControlType.DPadLeft);

        actions.LeftStickRight.AddDefaultBinding(InputControlType.LeftStickRight);
        actions.LeftStickRight.AddDefaultBinding(InputControlType.DPadRight);

        actions.LeftStickUp.AddDefaultBinding(InputControlType.LeftStickUp);
        actions.LeftStickUp.AddDefaultBinding(InputControlType.DPadUp);

        actions.LeftStickDown.AddDefaultBinding(InputControlType.LeftStickDown);
        actions.LeftStickDown.AddDefaultBinding(InputControlType.DPadDown);

        actions.RightStickLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        actions.RightStickRight.AddDefaultBinding(InputControlType.RightStickRight);
        actions.RightStickUp.AddDefaultBinding(InputControlType.RightStickUp);
        actions.RightStickDown.AddDefaultBinding(InputControlType.RightStickDown);

        for (int i = 0; i < actions.abilityActions.Length; ++i)
        {
            var action = actions.abilityActions[i];
            // Binding names are built from the index and parsed from the enum, so slot 2 binds
            // Button2 and Action3.
            if (i < 20) action.AddDefaultBinding((InputControlType)System.Enum.Parse(typeof(InputControlType), "Button" + i));
            if (i < 12) action.AddDefaultBinding((InputControlType)System.Enum.Parse(typeof(InputControlType), "Action" + (i + 1)));
            switch (i)
            {
                case 0:
                    action.AddDefaultBinding(InputControlType.RightTrigger);
                    break;
                case 1:
                    action.AddDefaultBinding(InputControlType.LeftTrigger);
                    break;
                case 2:
                    action.AddDefaultBinding(InputControlType.RightBumper);
                    break;
                case 3:
                    action.AddDefaultBinding(InputControlType.LeftBumper);
                    break;
            }
        }
        // Interact is bound to the Select button.
        actions.Interact.AddDefaultBinding(InputControlType.Select);

        return actions;
    }
    #endregion
}
