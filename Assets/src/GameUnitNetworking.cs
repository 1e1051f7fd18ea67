/*
 * Network identity and state sync for a unit. The owner samples GetSyncState through the NetView
 * updater registered in EnableNetworking. Each receiver keeps the newest state in SetSyncState,
 * and UpdateRemoteState then eases the transform toward it every frame and copies level, health,
 * immunity and team.
 */
using System.Reflection;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using ProtoBuf;
using UnityEngine;
using UnityEngine.Events;

public partial class GameUnit
{
    public int id { get { if (mNetworkView) mStoredId = mNetworkView.id; return mStoredId; } }
    public bool isMine { get { return isOwner && !ignoreData && !data.npc && !isBot; } }
    public bool isOwner { get { return mNetworkView.isOwner; } }
    public bool isRealPlayer { get { return !data.npc && !isBot; } }

    /// <summary>
    /// Without an owning player the unit counts as a bot. A player counts as a bot if flagged
    /// IsBot, and also when not flagged but not Ready.
    /// </summary>
    public bool isBot
    {
        get
        {
            if (owningPlayer == null)
                return true;

            var isBot = owningPlayer.GetProperty<bool>(PlayerProperty.IsBot);
            return !isBot ? !owningPlayer.GetProperty<bool>(PlayerProperty.Ready) : isBot;
        }
    }

    public NetRoomPlayerData owningPlayer { get; set; }

    protected virtual void EnableNetworking()
    {
        // Registers the sync state with a 0.2 interval, the null-aware comparer, and
        // FlushAnimatorChanges as the last callback.
        mNetworkView.AddStateUpdater<GameUnitSyncState>(NET_STATE,
                                                        GetSyncState,
                                                        SetSyncState,
                                                        0.2f,
                                                        syncStateComparer,
                                                        FlushAnimatorChanges);

        mNetworkView.OnOwnerChanged.AddListener(OnOwnerChanged);
    }

    protected virtual void DisableNetworking()
    {
        mNetworkView.OnOwnerChanged.RemoveListener(OnOwnerChanged);
        Game.UnsubscribeAll(this);
    }

    /// <summary>
    /// Two seconds after an ownership change, a player unit reruns EnableAI without force, which
    /// adds AI components only if the unit now counts as a bot.
    /// </summary>
    protected virtual void OnOwnerChanged(NetRoomPlayerData newOwner)
    {
        if (!data.npc)
        {
            ThreadedDelegate.ExecuteDelayed(2.0f, () => EnableAI(false));
        }
    }

    protected virtual GameUnitSyncState GetSyncState()
    {
        var state = new GameUnitSyncState();
        var position = mTransform.position.ClampAccuracy(1);
        var forward = mTransform.forward.ClampAccuracy(1);

        state.position = position.ToSerializedVector();
        state.forward = forward.ToSerializedVector();
        state.level = (byte)level;
        state.health = health;
        state.immune = isImmune;
        state.team = team;
        state.immuneDirections = immuneDirections;

        if (mHasAnimator)
        {
            state.animationState = mAnimator.GetState();
        }

        state.version = syncStateVersion;

        // The version counts up by one and restarts at 0 instead of reaching uint.MaxValue.
        if (syncStateVersion + 1 == uint.MaxValue)
        {
            syncStateVersion = 0;
        }
        else
        {
            syncStateVersion += 1;
        }
        return state;
    }

    protected virtual void SetSyncState(GameUnitSyncState state)
    {
        // Older states are dropped, but version 0 is always accepted, so the restart after
        // wrap-around is taken.
        if (state.version > 0 && lastRecievedSyncState != null && lastRecievedSyncState.version > state.version)
        {
            return;
        }

        lastRecievedSyncState = state;
        lastRecievedSyncStatePos = state.position.ToVector3();
        lastRecievedSyncStateForward = state.forward.ToVector3();

        lastRecievedSyncStateRot = Quaternion.LookRotation(lastRecievedSyncStateForward);

        if (mHasAnimator)
        {
            mAnimator.SetRemoteState(state.animationState);
        }
    }

    protected virtual void UpdateRemoteState()
    {
        if (isOwner)
        {
            return;
        }

        if (lastRecievedSyncState != null)
        {
            if (!DOTween.IsTweening(mTransform))
            {
                // Position moves at the unit's speed and rotation at 1080 degrees per second. Both
                // pause while a DOTween tween targets the transform, so the two do not fight.
                mTransform.position = Vector3.MoveTowards(mTransform.position, lastRecievedSyncStatePos, Time.deltaTime * speed);
                mTransform.rotation = Quaternion.RotateTowards(mTransform.rotation, lastRecievedSyncStateRot, Time.deltaTime * 1080);
            }

            if (level != lastRecievedSyncState.level)
            {
                SetLevel(lastRecievedSyncState.level);
            }

            if (health != lastRecievedSyncState.health)
            {
                health = lastRecievedSyncState.health;
            }

            isImmune = lastRecievedSyncState.immune;

            if (team != lastRecievedSyncState.team)
            {
                SetTeam(lastRecievedSyncState.team);
            }

            if (mHasAnimator)
            {
                mAnimator.ProcessRemoteState();
            }
        }
    }
    
    protected virtual void FlushAnimatorChanges()
    {
        if (mHasAnimator)
        {
            mAnimator.FlushStateChanges();
        }
    }
}
