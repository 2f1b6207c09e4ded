// Stand-in for the A* Pathfinding Project (a third-party Unity package, not on NuGet): AstarPath.Scan and an
// AIPath that walks straight at its target (there is no navigation graph), with the two members this game
// added to it (moveSpeed, trapped). The Pathfinding types below are empty: the game's Astar files only name them.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	/// <summary>Stand-in only: how many times the graphs were scanned.</summary>
	public int scans;
	public void Scan() { scans++; }
}

public class AIPath : MonoBehaviour
{
	public Transform target;
	public float speed = 3f;
	public bool canMove = true;
	public float moveSpeed = 3f;
	public bool trapped;

	void Update()
	{
		if (target == null || !canMove || trapped) return;
		Vector3 goal = new Vector3(target.position.x, transform.position.y, target.position.z);
		if (goal != transform.position) transform.rotation = Quaternion.LookRotation(goal - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
	}
}

namespace Pathfinding
{
	public class GraphNode { }
	public class Path { }
	public class NavGraph { }
	public struct Int3 { }
	public struct GraphHitInfo { }
	public class GraphUpdateObject { }
	public struct Progress { }
}

namespace Pathfinding.Serialization.JsonFx { class Unused { } }
