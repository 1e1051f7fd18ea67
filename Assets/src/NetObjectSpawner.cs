/*
 * Spawns randomly chosen networked prefabs around its own position once the level is initialized
 * and, by default, once its enclosing Room activates. Only the host creates objects. It then
 * broadcasts each new NetView id through the ObjectSpawned RPC so every client tracks the same
 * spawned list. When respawn is on, Update polls that list to schedule replacements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;

public class NetObjectSpawner : NetServiceCachedMonoBehaviour, ISerializationCallbackReceiver
{
    public float timeBetweenSpawns = 0;
	public bool respawn = false;
    public GameObject[] prefabs;

    [ReadOnly]
    public string[] prefabPaths;

	[Range(0f, 1f)]
	public float chanceToSpawn = 1f;
    public int numberToSpawn = 1;
    public float randomSpawnRadius = 1;
    public bool snapToNavmesh = true;

	public float respawnDelay = 10;

    public bool useReycler = true;

    public bool waitForRoomActivation = true;


    private List<NetView> spawnedObjects = new List<NetView>();

    protected virtual void OnEnable()
    {
        // If the level is already initialized, setup runs immediately; otherwise it waits for the
        // LevelInitialized event.
        if (LevelManager.Initialized) OnLevelInitialized(null);
        else Game.Subscribe(GameEvent.LevelInitialized, OnLevelInitialized, this);
    }

    protected virtual void OnDisable()
    {
        Game.UnsubscribeAll(this);
    }

    protected virtual void Update()
    {
        if(respawn)
        {
            // Scans backward so RemoveAt does not skip the next entry; a null entry, or one
            // deactivated when the recycler is used, counts as gone and schedules one SpawnObject
            // after respawnDelay.
            for(var i = spawnedObjects.Count - 1; i >= 0; i--)
            {
                if(spawnedObjects[i] == null || (useReycler && !spawnedObjects[i].isActiveAndEnabled))
                {
                    spawnedObjects.RemoveAt(i);
                    chanceToSpawn = 1; // guarantee respawn after destroy
                    Invoke("SpawnObject", respawnDelay);
                }
            }
        }
    }

    protected virtual void OnLevelInitialized(GameMessage msg)
    {
        // Ensures a NetView component exists before components are recached.
        this.GetOrAdd<NetView>();

        RecacheComponents();

        if (waitForRoomActivation)
        {
            // Uses the nearest parent Room, falling back to the currently activated room when the
            // spawner is not nested in one.
            var room = mTransform.SearchParents<Room>();

            if (room == null)
            {
                room = Room.activatedRoom;
            }

            if(room.isActivated)
            {
                BeginSpawning();
            }
            else
            {
                room.OnRoomActivated.AddListener(BeginSpawning);
            }
        }
        else
        {
            BeginSpawning();
        }
    }

    protected virtual void BeginSpawning()
    {
        // Schedules numberToSpawn calls spaced by timeBetweenSpawns; for example, 3 spawns at 2
        // seconds apart happen at 0, 2 and 4 seconds.
        for(var i = 0; i < numberToSpawn; i++)
        {
            Invoke("SpawnObject", i * timeBetweenSpawns);
        }
    }

    [NetRPC]
    protected virtual void ObjectSpawned(int id)
    {
        var netView = NetView.Find(id);
        if (netView)
        {
            spawnedObjects.Add(netView);
        }
    }

    public virtual void SpawnObject()
    {
        if (!Game.isHost) return;

        float randVal = Random.value;

        if (randVal <= chanceToSpawn)
        {
            // The index is drawn over prefabs but used to read prefabPaths, so both arrays must
            // match in length and order.
            var prefabIndex = Random.Range(0, prefabs.Length);

            // A random unit-sphere direction with y zeroed lands within randomSpawnRadius
            // horizontally of the spawner, before any navmesh snapping.
            Vector3 spawnPoint = (Random.onUnitSphere * randomSpawnRadius);
            spawnPoint.y = 0;
            spawnPoint += mTransform.position;
            if (snapToNavmesh)
            {
                spawnPoint = World.ClosestPointOnNavmesh(spawnPoint);
            }

            GameObject newPrefab = NetService.Instantiate(prefabPaths[prefabIndex], spawnPoint, mTransform.rotation, useReycler);
            newPrefab.transform.parent = mTransform.parent;

            //Tell all clients that the object has been spawned
            RPC(NetRPCMethod.ObjectSpawned_NetObjectSpawner, newPrefab.GetComponent<NetView>().id);
        }
    }

    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
    }
}
