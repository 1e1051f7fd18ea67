/*
 * Pushes colliders that enter this volume back outside it, optionally onto the navmesh.
 */
using UnityEngine;

public class BlockingVolume : TriggerVolume 
{
	public bool snapToNavmesh = true;

	protected override void Awake()
	{
		base.Awake();
		TriggerEnterCollider.AddListener((col) =>
			{
				col.transform.position = mCollider.ClosestPointOnBounds(col.transform.position);
				var dir = (mTransform.position - col.transform.position).normalized;
				// The ray starts 50 units back from the entrant, away from the volume's centre, so
				// it begins outside the collider and hits its surface from the side the entrant
				// came in.
				var ray = new Ray(col.transform.position - dir*50f, dir);
				Debug.DrawLine(ray.origin, ray.origin + ray.direction * 50f, Color.cyan);
				RaycastHit hit;
				if(mCollider.Raycast(ray, out hit, 1000f))
				{
					// Stepping back by the entrant's bounds size on X keeps it clear of the
					// surface.
					var extraDist = col.bounds.size.x;
					var targetPos = hit.point - ray.direction * extraDist;
					if(snapToNavmesh) targetPos = World.ClosestPointOnNavmesh(targetPos);
					col.transform.position = targetPos;
				}
			});
	}
}
