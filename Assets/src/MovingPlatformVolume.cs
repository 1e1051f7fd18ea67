/*
 * Carries objects with a moving platform by parenting their transforms to it while they stay in
 * the volume and restoring the original parent when they exit. A static dictionary, shared by all
 * platforms, maps each collider to its original parent and its current platform. A collider that
 * moves from one platform to another therefore keeps the original parent first recorded for it,
 * and only the platform it is on can release it. When this platform's room is activated, its
 * playing DOTween animations restart and its visual managers are reset.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Utilities;

[RequireComponent(typeof(Rigidbody))]
public class MovingPlatformVolume : TriggerVolume 
{
	private Vector3 previousPosition;
	private Vector3 previousRotation;
	public bool onlyEnterFromTop = true;
	/// <summary>
	/// Shared by every platform instance; a collider has an entry from the moment a platform picks
	/// it up until it exits that platform or the platform is disabled.
	/// </summary>
	static Dictionary<Collider, MovingPlatformTarget> platformTargets = new Dictionary<Collider, MovingPlatformTarget>();


	private class MovingPlatformTarget
	{
		public Collider target { get; set; }
		public Transform targetOriginalParent { get; set; }
		public MovingPlatformVolume currentPlatform { get; set; }
		public MovingPlatformVolume lastPlatform { get; set; }
	}



	protected override void Awake()
	{
		base.Awake();
		stayOverridesExit = false;
		TriggerStayCollider.AddListener(OnObjectStayPlatform);
		TriggerExitCollider.AddListener(OnObjectExitPlatform);
		Game.Subscribe(GameEvent.RoomActivated, OnRoomActivated, this, GameMessageProcessInstruction.Simulation);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Returns every collider currently parented to this platform to its original parent, then
		// drops their entries.
		foreach(var pair in platformTargets)
			if(pair.Value.currentPlatform == this && pair.Value.target != null)
				pair.Value.target.transform.SetParent(pair.Value.targetOriginalParent, true);
		platformTargets.RemoveAll(q=>q.Value.currentPlatform == this);
	}

	protected virtual void OnDestroy()
	{
		Game.UnsubscribeAll(this);
	}

	protected virtual void OnRoomActivated(GameMessage msg)
	{
		//If our room is newly activated, reset any animations. Some animations depend on stuff inside of trigger volumes, don't want to send it off into fireland.
		if(Room.activatedRoom == gameObject.SearchParents<Room>())
		{
			var visualManagers = gameObject.GetComponentsAndInChildren<DOTweenVisualManager>();
			var animations = gameObject.GetComponentsAndInChildren<DOTweenAnimation>();
			// Only tweens that are already playing are restarted; paused or finished tweens are
			// left alone.
			for(int i = 0; i < animations.Length; i++)
				if(animations[i].tween.IsPlaying())
					animations[i].tween.Restart(true);

			for(int i = 0; i<visualManagers.Length; i++)
			{
				// Disabling and then re-enabling each visual manager makes it run its disable and
				// enable handling again.
				visualManagers[i].enabled = false;
				visualManagers[i].enabled = true;
			}
		}
	}

	protected virtual void OnObjectStayPlatform(Collider other)
	{
		// A collider that is already on this platform needs no work on later stay events.
		if(platformTargets.ContainsKey(other) && platformTargets[other].currentPlatform == this)
			return;
	
		float otherY = other.transform.position.y;
		float platformY = mTransform.position.y;
		// With onlyEnterFromTop, an object whose pivot is below the platform's pivot is not picked
		// up, while equal heights within float tolerance still count: with the platform at y 2, an
		// object at y 1.5 is skipped.
		if (onlyEnterFromTop && otherY < platformY && !Mathf.Approximately(otherY, platformY)) 
			return; 

		MovingPlatformTarget target = null;
		if(!platformTargets.TryGetValue(other, out target))
		{
			target = new MovingPlatformTarget();
			target.target = other;
			// The original parent is recorded only when the entry is created, so moving from one
			// platform to another keeps the parent from before the first platform.
			target.targetOriginalParent = other.transform.parent;
			platformTargets.Add(other, target);
		}
		target.lastPlatform = target.currentPlatform; //If this is due to crossing between platforms, this will stick around for a second, allows the platforms to ignore each other for a second until the player gets off. (Hackfix)
		target.currentPlatform = this;
		target.target.transform.SetParent(mTransform, true);
	}

	protected virtual void OnObjectExitPlatform(Collider other)
	{
		MovingPlatformTarget target = null;
		// Only the platform currently holding the collider releases it, so exiting an old platform
		// after stepping onto a new one leaves the new parenting in place.
		if(platformTargets.TryGetValue(other, out target) && target.currentPlatform == this)
		{
			target.target.transform.SetParent(target.targetOriginalParent, true);
			platformTargets.Remove(other);
		}
	}
}
