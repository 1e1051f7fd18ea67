/*
 * Spawns up to maxSpawned copies of a prefab through Recycler.Instantiate, from a coroutine that
 * starts on each enable and waits out an optional delay first. In distance mode a copy appears
 * each time this transform has moved a randomized distance since the last spawn. Otherwise copies
 * appear every rate seconds. GetSpawnPos turns the configured offset into a world position, and
 * copies can be parented to this transform.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
	public GameObject SpawnedPrefab;

	public float rate;

	public float randomness;

	public float delay;

	public bool useDistance = true;

	public int maxSpawned = 5;

	public bool randomizeSpawnPosition;

	public bool inheritPosition = true;

	public bool inheritRotation = true;

	public Space spawnPostionSpace;

	public Vector3 spawnPosition = Vector3.zero;

	public Vector3 spawnRotation = Vector3.zero;

	public bool parent;

	private GameObject go;

	private Transform mTrans;

	private Vector3 lastPosition = Vector3.zero;

	private void OnEnable()
	{
		this.StartCoroutine(this.Spawn());
	}

	/// <summary>
	/// Ends at once with a logged error when no prefab is set. mTrans is assigned only after the
	/// delay, and GetSpawnPos relies on it.
	/// </summary>
	private IEnumerator Spawn()
	{
		if (this.SpawnedPrefab == null)
		{
			GLog.LogError(GLogCategory.Spawning, "ObjectSpawner - " + this.gameObject.name + " - Object is null fool!");
			yield break;
		}
		if (this.delay > 0f)
		{
			yield return Yielders.Seconds(this.delay);
		}
		this.mTrans = base.transform;
		this.lastPosition = this.mTrans.position;
		int i = 0;
		if (this.useDistance)
		{
			while (i < this.maxSpawned)
			{
				// The threshold is re-rolled every frame. For example, rate 2 and randomness 1
				// give a distance between 2 and 3, so the squared movement is compared against a
				// value from 4 to 9.
				float randomDis = this.rate + UnityEngine.Random.Range(0f, this.randomness);
				if ((this.mTrans.position - this.lastPosition).sqrMagnitude > randomDis * randomDis)
				{
					// The rotation is this transform's when inheritRotation is set, and otherwise
					// the fixed spawnRotation Euler angles.
					this.go = Recycler.Instantiate(this.SpawnedPrefab, this.GetSpawnPos(), (!this.inheritRotation) ? Quaternion.Euler(this.spawnRotation) : this.mTrans.rotation);
					this.lastPosition = this.mTrans.position;
					i++;
					if (this.parent)
					{
						this.go.transform.parent = this.mTrans;
					}
				}
				yield return null;
			}
			yield break;
		}
		// Timed mode spawns immediately, then waits rate seconds before each next copy. With rate
		// 1 and maxSpawned 5, copies appear 0, 1, 2, 3 and 4 seconds after the delay.
		while (i < this.maxSpawned)
		{
			this.go = Recycler.Instantiate(this.SpawnedPrefab, this.GetSpawnPos(), (!this.inheritRotation) ? Quaternion.Euler(this.spawnRotation) : this.mTrans.rotation);
			i++;
			if (this.parent)
			{
				this.go.transform.parent = this.mTrans;
			}
			yield return Yielders.Seconds(this.rate);
		}
		yield break;
	}

	/// <summary>
	/// In Self space the offset is carried through this transform's position, rotation and scale.
	/// In World space it is added to this position when inheritPosition is set, and used as an
	/// absolute world position otherwise.
	/// </summary>
	private Vector3 GetSpawnPos()
	{
		Vector3 newPos = this.spawnPosition;
		if (this.randomizeSpawnPosition)
		{
			// Each axis is drawn between minus and plus that spawnPosition component, so (2, 0, 1)
			// gives x in [-2, 2], y 0 and z in [-1, 1].
			newPos = new Vector3(UnityEngine.Random.Range(-this.spawnPosition.x, this.spawnPosition.x), UnityEngine.Random.Range(-this.spawnPosition.y, this.spawnPosition.y), UnityEngine.Random.Range(-this.spawnPosition.z, this.spawnPosition.z));
		}
		if (this.inheritPosition)
		{
			Space space = this.spawnPostionSpace;
			if (space != Space.World)
			{
				if (space == Space.Self)
				{
					return this.mTrans.TransformPoint(newPos);
				}
			}
			else
			{
				return this.mTrans.position + newPos;
			}
		}
		Space space2 = this.spawnPostionSpace;
		if (space2 != Space.World)
		{
			if (space2 == Space.Self)
			{
				return this.mTrans.TransformPoint(newPos);
			}
			return this.spawnPosition;
		}
		return newPos;
	}
}
