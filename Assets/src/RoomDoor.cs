/*
 * A trigger volume that opens once enough objects have entered and closes when the last one
 * leaves. It fires DoorOpen or DoorClosed on each change, and once at Awake for its starting
 * state. A locked door ignores entries. A one-way door opens only for objects on the side that
 * openDirection points to.
 */
using UnityEngine;
using TorlaNex.RocketBoy;
using UnityEngine.Events;

public class RoomDoor : TriggerVolume
{
	public UnityEvent DoorOpen;
	public UnityEvent DoorClosed;

	public Vector3 openDirection = new Vector3(0f, 0f, 1f);
	public Vector3 transformedOpenDirection
	{
		get { return this.mTransform.TransformDirection(this.openDirection); }
	}
	
	public bool isOpen;
	public bool isLocked;
	public bool twoWay = true;

	protected override void Awake()
	{
		base.Awake();

		this.FireDoorEvent();
	}

	private void FireDoorEvent()
	{
		if(this.isOpen && this.DoorOpen != null)
		{
			this.DoorOpen.Invoke();
		}
		else if(!this.isOpen && this.DoorClosed != null)
		{
			this.DoorClosed.Invoke();
		}
	}

	public void SetLocked(bool locked)
	{
		this.isLocked = locked;
	}

	protected override void OnTriggerExit(Collider other)
	{
		if(this.ProcessEvent(this.TriggerExit, this.TriggerExitCollider, other, this.exitTriggerLimit, ref this.exitFireCount))
		{
			this.objectsInside.Remove(other);
			if(this.objectsInside.Count == 0 && this.isOpen)
			{
				this.isOpen = false;
				this.FireDoorEvent();
			}
		}
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if(this.isLocked)
		{
			return;
		}

		if(this.ProcessEvent(this.TriggerEnter, this.TriggerEnterCollider, other, this.enterTriggerLimit, ref this.enterFireCount))
		{
			this.objectsInside.Add(other);
			if(!this.isOpen)
			{
				if(!this.twoWay)
				{
					// The ray runs from the object against openDirection, so it meets the plane
					// only when the object lies on the side openDirection points to. From the
					// other side the method returns without opening, though the object stays
					// counted in objectsInside.
					var plane = new Plane(this.transformedOpenDirection, this.mTransform.position);
					var ray = new Ray(other.transform.position, -this.transformedOpenDirection);
					var distance = 0f;
					if(!plane.Raycast(ray, out distance))
					{
						return;
					}
				}

				if(this.objectsInside.Count > 0 && this.objectsInside.Count >= this.enterObjRequirement)
				{
					this.isOpen = true;
					this.FireDoorEvent();
				}
			}
		}
	}
}
