/*
 * Declares the contracts a graph or helper can implement to take part in funnel building, navmesh
 * node walks, vertex and tile lookup, path modifying, line casting, graph updates and pooling;
 * only signatures appear, so behaviour rests with each implementer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pathfinding {
	public interface IFunnelGraph {
		void BuildFunnelCorridor (List<GraphNode> path, int sIndex, int eIndex, List<Vector3> left, List<Vector3> right);

		void AddPortal (GraphNode n1, GraphNode n2, List<Vector3> left, List<Vector3> right);
	}

	public interface INavmesh {
		void GetNodes (GraphNodeDelegateCancelable del);
	}

	public interface INavmeshHolder {
		Int3 GetVertex (int i);
		int GetVertexArrayIndex (int index);
		void GetTileCoordinates (int tileIndex, out int x, out int z);
	}

	public interface IPathModifier {
		int Priority { get; set; }

		ModifierData input { get; }
		ModifierData output { get; }

		void ApplyOriginal (Path p);
		void Apply (Path p, ModifierData source);
		void PreProcess (Path p);
	}

	/// <summary>
	/// The four Linecast overloads add, in turn, a start node hint, an out hit record and a list
	/// that receives the nodes crossed.
	/// </summary>
	public interface IRaycastableGraph {
		bool Linecast (Vector3 start, Vector3 end);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	public interface IUpdatableGraph {
		void UpdateArea (GraphUpdateObject o);
		void UpdateAreaInit (GraphUpdateObject o);
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}
}

namespace Pathfinding.Util {
	public interface IAstarPooledObject {
		void OnEnterPool ();
	}
}
