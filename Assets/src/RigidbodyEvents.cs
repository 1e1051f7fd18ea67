/*
 * Polls a Rigidbody each frame and raises inspector events when its velocity starts or stops being
 * zero, or when its isKinematic or useGravity flags change. Start caches the initial state, so
 * only later changes fire.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class RigidbodyEvents : MonoBehaviour
{
	/// <summary>
	/// Serializable so that an event carrying a bool can be shown in the inspector.
	/// </summary>
	[Serializable]
	public class UnityBoolEvent : UnityEvent<bool>
	{
	}

	public Rigidbody targetRigidbody;

	public UnityEvent OnStartedMoving;

	public UnityEvent OnStoppedMoving;

	public UnityBoolEvent OnKinematicSet;

	public UnityBoolEvent OnUseGravitySet;

	private bool mKinematic;

	private bool mGravity;

	private Vector3 mVelocity;

	private void Start()
	{
		// Falls back to a Rigidbody on this GameObject; with none, the component disables itself.
		if (this.targetRigidbody == null)
		{
			this.targetRigidbody = base.GetComponent<Rigidbody>();
			if (this.targetRigidbody == null)
			{
				base.enabled = false;
				return;
			}
		}
		this.mKinematic = this.targetRigidbody.isKinematic;
		this.mGravity = this.targetRigidbody.useGravity;
		this.mVelocity = this.targetRigidbody.velocity;
	}

	private void Update()
	{
		if (this.targetRigidbody == null)
		{
			base.enabled = false;
			return;
		}
		// Comparisons are exact. A change between two non-zero velocities fires nothing but still
		// updates the cache, and a stop needs a velocity of exactly zero.
		if (this.mVelocity != this.targetRigidbody.velocity)
		{
			if (this.targetRigidbody.velocity == Vector3.zero)
			{
				this.OnStoppedMoving.Invoke();
			}
			else if (this.mVelocity == Vector3.zero)
			{
				this.OnStartedMoving.Invoke();
			}
			this.mVelocity = this.targetRigidbody.velocity;
		}
		if (this.mKinematic != this.targetRigidbody.isKinematic)
		{
			this.mKinematic = this.targetRigidbody.isKinematic;
			// The new flag value is passed to listeners.
			this.OnKinematicSet.Invoke(this.mKinematic);
		}
		if (this.mGravity != this.targetRigidbody.useGravity)
		{
			this.mGravity = this.targetRigidbody.useGravity;
			this.OnUseGravitySet.Invoke(this.mGravity);
		}
	}
}
