using System;
using System.IO;
using System.Linq;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using Xunit;

/// <summary>
/// The mission scene's part, which no scene here supplies: a ModularWorldGenerator with the room prefabs of
/// Resources/Rooms, in a room of its own host. It runs in an application domain of its own, so its engine and
/// network statics are not those of the in-process game of the other tests.
/// </summary>
[Collection("Server")]
public class WorldGenerationTests
{
	public class Scene : MarshalByRefObject
	{
		public Scene()
		{
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			EngineHost.Initialize(Path.Combine(baseDir, "Resources"), Path.Combine(Path.GetTempPath(), "rb-world-" + Guid.NewGuid().ToString("N")));
			new NetService(true);
			NetService.room = new NetRoomDataModel();
			Guid session = NetService.Instance.netClient.Session;
			NetService.room.playerData[session] = new NetRoomPlayerData { playerId = session };
		}

		/// <summary>
		/// Generates from the seed; gives, from the start room to the end room, each room's name, flags,
		/// entrance and exit, and whether its exit meets the next room's entrance.
		/// </summary>
		public string[] Generate(int seed)
		{
			var generator = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Rooms/ModularWorldGenerator")).GetComponent<ModularWorldGenerator>();
			generator.seed = seed;
			generator.forceSetSeed = true;
			generator.Generate();
			if (!generator.generationComplete || generator.generationFailed)
				return new string[0];
			var rooms = generator.generatedRooms.AsEnumerable().Reverse().ToList();
			var layout = rooms.Select((r, i) => string.Format("{0} start={1} end={2} in={3} out={4} joined={5}",
				r.name, r.isStart, r.isEnd, r.entrance.transform.position, r.exit.transform.position,
				i + 1 < rooms.Count && r.nextRoom == rooms[i + 1] && r.exit.transform.position == rooms[i + 1].entrance.transform.position)).ToArray();
			UnityEngine.Object.Destroy(generator.gameObject);
			generator.DeleteRooms();
			return layout;
		}
	}

	[Fact]
	public void GeneratesRoomsFromASeedJoinedEntranceToExitAndTheSameSeedGivesTheSameLayout()
	{
		var domain = AppDomain.CreateDomain("WorldGeneration", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			var scene = (Scene)domain.CreateInstanceAndUnwrap(typeof(Scene).Assembly.FullName, typeof(Scene).FullName);
			string[] first = scene.Generate(1);
			Assert.Equal(first, scene.Generate(1));
			Assert.Equal(6, first.Length);
			Assert.Equal(4, scene.Generate(2).Length);
			Assert.StartsWith("Room_Start", first[0]);
			Assert.StartsWith("Room_End", first[first.Length - 1]);
			Assert.All(first.Skip(1).Take(first.Length - 2), r => Assert.StartsWith("Room_Middle", r));
			Assert.All(first.Take(first.Length - 1), r => Assert.EndsWith("joined=True", r));
			Assert.Contains("start=True end=False", first[0]);
			Assert.Contains("start=False end=True", first[first.Length - 1]);
		}
		finally
		{
			AppDomain.Unload(domain);
		}
	}
}
