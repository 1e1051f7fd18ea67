/*
 * A room connector that acts as a cannon. When it is enabled and a unit on a matching layer enters
 * its trigger, the unit's owner sends a launch RPC. LaunchUnit moves the unit along a three-point
 * path to the offset attach point, then teleports it there. For the local unit, camera smoothing
 * is tweened up during the flight and restored on landing. OnDrawGizmosSelected previews the path.
 */
using UnityEngine;
using TorlaNex.RocketBoy;
using DG.Tweening;

public class RoomConnector_Cannon : RoomConnector
{
	public float launchDuration = 1f;
	public float launchHeight;
	public PathType pathType;
	public Ease easeType = Ease.Linear;
	public Vector3 offset;
	public LayerMask layermask = ~0;

	public bool cannonEnabled;

	public override Vector3 GetAttachPoint()
	{
		return base.GetAttachPoint() + this.mTransform.TransformVector(this.offset);
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
		if(!this.cannonEnabled)
		{
			return;
		}

		// This is true only when the collider's layer bit is already set in layermask.
		if(this.layermask == (this.layermask | (1 << other.gameObject.layer)))
		{
			var unit = other.GetComponent<GameUnit>();
			// Only the owning client sends the RPC, so other clients that see the same trigger
			// send nothing.
			if(unit.isOwner)
			{
				this.RPC(NetRPCMethod.LaunchUnit_RoomConnector_Cannon, unit.id); 
			}
		}
	}
	
	[NetRPC]
	protected virtual void LaunchUnit(int viewId)
	{
		var unit = GameUnit.units[viewId];
		unit.ResetPath();
		// Movement stays locked under the "CannonLaunch" key until the path's completion callback
		// unlocks that same key.
		unit.LockMovement("CannonLaunch");
		var endPos = this.mTransform.TransformPoint(this.offset + (Vector3.forward * unit.radius));
		// The peak is the midpoint raised by launchHeight. From (0,0,0) to (10,0,0) with
		// launchHeight 4, the peak is (5,4,0).
		var peak = (unit.mTransform.position + endPos) * 0.5f;
		peak += Vector3.up * this.launchHeight;

		// These are saved before the tweens change them, so the completion callback can restore
		// them.
		var origPosSmoothing = GameCamera.Instance.autoCamRoomPosSmoothing;
		var origCamSmoothing = GameCamera.Instance.autoCamSmoothSpeed;
		if(unit.isMine)
		{
			DOTween.To(() => GameCamera.Instance.autoCamRoomPosSmoothing, (x) =>
			           {
						GameCamera.Instance.autoCamRoomPosSmoothing = x;
			           }, 1000, this.launchDuration * 0.25f).SetEase(Ease.InOutQuad);
			DOTween.To(() => GameCamera.Instance.autoCamSmoothSpeed, (x) =>
			           {
							GameCamera.Instance.autoCamSmoothSpeed = x;
			           }, 1000, this.launchDuration * 0.25f).SetEase(Ease.InOutQuad);
		}

		unit.mTransform.DOPath(new[]{unit.mTransform.position, peak, endPos}, this.launchDuration, this.pathType)
			.SetEase(this.easeType)
			.OnComplete(() =>
			{
					unit.RPC(NetRPCMethod.Teleport_GameUnit, endPos);

					if(unit.isMine)
					{
						GameCamera.Instance.autoCamRoomPosSmoothing = origPosSmoothing;
						GameCamera.Instance.autoCamSmoothSpeed = origCamSmoothing;
					}

					unit.UnlockMovement("CannonLaunch");
			});
	}

		public void SetCannon(bool isEnabled)
		{
				cannonEnabled = isEnabled;
		}

	protected virtual void OnDrawGizmosSelected()
	{
		var peak = this.GetAttachPoint() - this.mTransform.TransformPoint(this.offset * 0.5f);
		peak += Vector3.up * this.launchHeight;
		var pts = new[]
		{
			this.mTransform.position,
			peak, 
			this.GetAttachPoint(),
		};
		PooledList<Vector3> points;
		if(this.pathType == PathType.Linear)
		{
			points = pts.ToPooledList();
		}
		else
		{
			points = Interpolate.NewCatmullRom(pts, 5, false).ToPooledList();
		}
		for(int i = 0; i < points.Count; i++)
		{
			if(i == 0) continue;
			Gizmos.DrawLine(points[i - 1], points[i]);
		}
		points.ReturnToPool();
	}
}
