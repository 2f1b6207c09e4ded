/*
 * Builds a five-room level straight from the grid classes: RoomsToTheGrid places the rooms,
 * SideroomsToTheGrid adds siderooms and returns the special ones, and RoomInstantiator clones
 * prefabs into the scene from the finished grid. The grid is passed by ref through the first two
 * steps, so the calls must come in this order. A fixed random seed keeps the layout the same on
 * each run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GeneratorTests
{
	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		World.MakeAsset(g);
		return g;
	}
	/// <summary>
	/// Makes n prefabs named name1 to nameN.
	/// </summary>
	static GameObject[] Prefabs(string name, int n) { return Enumerable.Range(1, n).Select(i => Prefab(name + i)).ToArray(); }

	[Fact]
	public void FiveRoomLevelHasStartFourRoomsBossAndThreeSpecialSiderooms()
	{
		World.Clear();
		UnityEngine.Random.InitState(7);
		const int roomNumber = 5;
		var level = new GameObject("xManager");
		int[,] grid = new int[2 * roomNumber + 1, 7];
		level.AddComponent<RoomsToTheGrid>().PutRoomsToTheGrid(ref grid, roomNumber);
		List<GameObject> special = level.AddComponent<SideroomsToTheGrid>().PutSideRoomsToTheGrid(ref grid, roomNumber, 50,
			Prefabs("Combat", 3), Prefabs("Magic", 3), Prefabs("Deal", 3));
		level.AddComponent<RoomInstantiator>().InstantiateRooms(Prefab("Wall"), Prefab("Door"), Prefab("Plus"), Prefab("Corner"), Prefab("T"),
			Prefab("Start"), Prefab("Boss"), Prefabs("Room", roomNumber), Prefabs("Side", 2 * roomNumber), special, 10f, roomNumber, grid);

		var made = World.SceneObjects.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name).ToList();
		Assert.Single(made, n => n == "Start(Clone)");
		Assert.Single(made, n => n == "Boss(Clone)");
		Assert.Equal(roomNumber - 1, made.Count(n => n.StartsWith("Room")));
		Assert.Equal(3, made.Count(n => n.StartsWith("Combat") || n.StartsWith("Magic") || n.StartsWith("Deal")));
		// Only cells with codes 1 to 18 or 35 to 40 are counted, and there must be one clone for
		// each.
		int filled = grid.Cast<int>().Count(c => (c >= 1 && c <= 18) || (c >= 35 && c <= 40));
		Assert.Equal(filled, made.Count);
		Assert.Empty(World.Errors);
	}
}
