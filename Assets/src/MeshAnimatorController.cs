/*
 * Drives a MeshAnimator from the same parameter calls that StateAnimator takes, keeping bool,
 * trigger, float and integer values in local dictionaries instead of in an Animator. Each Set call
 * first runs SetupAnimators, stores the value, then reruns UpdateAnimationState. That method asks
 * UpdateStateMachine for a state id and a clip name, and crossfades only when either differs from
 * the last one played. Unlike the base class, these setters do not check network ownership and do
 * not record changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Action = System.Action;

using UnityEngine;
using Hash128 = System.UInt64;

public class MeshAnimatorController : StateAnimator {

	/// <summary>
	/// When left unassigned, this is found among the children during the first setup.
	/// </summary>
	[HideInInspector]
	public MeshAnimator meshAnimator;

    public string IDLE_ANIM = "idle";
	public string MOVING_ANIM = "run";
	public string[] ATTACK_ANIMS = new string[0];
	public string ABILITY_ANIM = "ability";
	public string DEATH_ANIM = "death";

    #region Private Members (7) 

    /// <summary>
    /// Maps Animator.StringToHash of "Base Layer." plus each clip name back to that clip name;
    /// filled once per setup.
    /// </summary>
    private Dictionary<int, string> animHashes= new Dictionary<int, string>();
    /// <summary>
    /// These hold the clip name and state id last passed to Crossfade. Empty and -1 make sure the
    /// next update always crossfades.
    /// </summary>
    private string cAnim= string.Empty;
    private int currentState= -1;
    private Dictionary<int, bool> boolValues= new Dictionary<int, bool>();
    private Dictionary<int, bool> triggerValues= new Dictionary<int, bool>();
    private Dictionary<int, float> floatValues= new Dictionary<int, float>();
    private Dictionary<int, int> intValues= new Dictionary<int, int>();

    /// <summary>
    /// base.OnEnable runs this class's SetupAnimators through virtual dispatch. The later
    /// SetupParameters call resets Moving to false and clears the triggers, so an enabled object
    /// starts from idle.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        currentState = -1;
        cAnim = string.Empty;

        SetupParameters();
        UpdateAnimationState();
    }

    public override void SetupAnimators() {
        if (setup)
            return;

        // If no MeshAnimator is found, setup stays false and every later Set call retries the
        // search.
        if (meshAnimator == null) {
            meshAnimator = mGameObject.GetComponentInChildren<MeshAnimator>();
            if (meshAnimator == null) {
                setup = false;
                return;
            }
        }

        // Store Human readable animation names hashes for more readable mapping
        for (int i= 0; i < meshAnimator.animations.Length; i++) {
            animHashes[Animator.StringToHash("Base Layer." + meshAnimator.animations[i].name)]= meshAnimator.animations[i].name;
        }

        SetupParameters();

        setup = true;
        UpdateAnimationState();
    }

    public override void SetBool(int name, bool value) {
        SetupAnimators();

        boolValues.AddOrUpdate<int, bool>(name, value);
        UpdateAnimationState();
    }

    public override void SetFloat(int name, float value) {
        SetupAnimators();

		floatValues.AddOrUpdate<int, float>(name, value);
        UpdateAnimationState();
    }

    public override void SetInteger(int name, int value) {
        SetupAnimators();

		intValues.AddOrUpdate<int, int>(name, value);
        UpdateAnimationState();
    }

    /// <summary>
    /// Triggers stay true until UpdateStateMachine clears them; Death is cleared only together with
    /// Revive.
    /// </summary>
    public override void SetTrigger(int name) {
        SetupAnimators();

		triggerValues.AddOrUpdate<int, bool>(name, true);
        UpdateAnimationState();
    }

    /// <summary>
    /// UpdateStateMachine indexes these keys directly, so they must be seeded before the first
    /// update or the lookup throws KeyNotFoundException.
    /// </summary>
    public virtual void SetupParameters() {
        boolValues.AddOrUpdate<int, bool>(Moving, false);
        triggerValues.AddOrUpdate<int, bool>(Death, false);
        triggerValues.AddOrUpdate<int, bool>(Ability, false);
        triggerValues.AddOrUpdate<int, bool>(Revive, false);
    }

    public virtual void UpdateAnimationState() {
        if (!setup)
            return;

        string anim= IDLE_ANIM;
        int newState= UpdateStateMachine(out anim);

        // Crossfading on every update would restart the clip, so it fires only on a change of
        // state id or clip; 0.25 is the crossfade time.
        if (newState != currentState || cAnim != anim) {
            currentState= newState;
            cAnim= anim;
            meshAnimator.Crossfade(anim, 0.25f);
        }
    }

    /// <summary>
    /// The priority order is Revive with Death, then Death, then Ability, then Moving. Example:
    /// with Death and Ability both set, this returns Death with DEATH_ANIM and leaves Ability
    /// pending. Ability is cleared on read, so the next update falls back to run or idle.
    /// </summary>
    protected virtual int UpdateStateMachine(out string anim) {
        if (triggerValues[Revive] && triggerValues[Death]) {
            triggerValues[Death]= false;
            triggerValues[Revive]= false;
            anim= IDLE_ANIM;
            return Revive;
        }

        if (triggerValues[Death]) {
            anim= DEATH_ANIM;
            return Death;
        }

        if (triggerValues[Ability]) {
            triggerValues[Ability]= false;
            anim= ABILITY_ANIM;
            return Ability;
        }

        anim= boolValues[Moving] ? MOVING_ANIM : IDLE_ANIM;
        // Idle returns the negated Moving hash so that idle and moving get distinct state ids.
        return boolValues[Moving] ? Moving : -Moving;
    }

    public override void Pause() {
        meshAnimator.Pause();
        base.Pause();
    }

    /// <summary>
    /// Waits the shorter of the current clip's length and maxWaitTime. It then empties cAnim so the
    /// next update crossfades again even if the state is unchanged. Example: a 1.2 s clip with
    /// maxWaitTime 3 waits 1.2 s.
    /// </summary>
    protected override IEnumerator WaitForState(float maxWaitTime, string nameHash= "") {
        if (!meshAnimator)
            yield break;

        maxWaitTime= Mathf.Min(meshAnimator.currentAnimation.length, maxWaitTime);
        yield return new WaitForSeconds(maxWaitTime);

        cAnim= string.Empty;
        UpdateAnimationState();
    }

    #endregion Private Members 
}
