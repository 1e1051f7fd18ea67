/*
 * Marks a point where a Room can be joined to another, with tags, an entrance flag and a used
 * flag. In the editor it draws its axes as gizmos.
 */
using UnityEngine;

public class RoomConnector : NetServiceCachedMonoBehaviour
{
	public bool isEntrance = false;
	public string[] tags = {"default"};
	[ReadOnly]
	public bool used = false;
	
	protected Room room;
	
	void Awake()
	{
		// Caches the Room that SearchParents finds from this GameObject.
		this.room = this.mGameObject.SearchParents<Room>();
	}
	
	void OnDrawGizmos()
	{
		const float size = 1f;

		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position, transform.position + transform.forward * size);

		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position - transform.right * size);
		Gizmos.DrawLine(transform.position, transform.position + transform.right * size);

		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up * size);

		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.125f);
	}

	/// <summary>
	/// RoomConnector_Cannon overrides this to add its offset.
	/// </summary>
	public virtual Vector3 GetAttachPoint()
	{
		return transform.position;
	}
}
