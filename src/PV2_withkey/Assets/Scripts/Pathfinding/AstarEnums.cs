/*
 * Declares the enums and delegate signatures shared by the pathfinding code and its callers;
 * nothing here holds state or runs logic. The delegates fix callback shapes for paths, graphs,
 * nodes, scans and scan progress, and the enums name modes for heuristics, debug views, logging,
 * threading and path stages.
 */
using UnityEngine;

public enum ConnectionType {
	Connection,
	ModifyNode
}

public delegate Vector3[] GetNextTargetDelegate (Pathfinding.Path p, Vector3 currentPosition);

public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}

public enum GraphUpdateThreading {
	UnityThread,
	SeparateThread,
	SeparateAndUnityInit
}

public enum Heuristic {
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	None
}

public delegate void NodeDelegate (Pathfinding.GraphNode node);

public delegate void OnGraphDelegate (Pathfinding.NavGraph graph);

public delegate void OnPathDelegate (Pathfinding.Path p);

public delegate void OnScanDelegate (AstarPath script);

public delegate void OnScanStatus (Pathfinding.Progress progress);

public delegate void OnVoidDelegate ();

/// <summary>
/// Explicit values keep the numbers fixed when cast to int, with NotCalculated as the zero default.
/// </summary>
public enum PathCompleteState {
	NotCalculated = 0,
	Error = 1,
	Complete = 2,
	Partial = 3
}

public enum PathLog {
	None,
	Normal,
	Heavy,
	InGame,
	OnlyErrors
}

public enum PathState {
	Created = 0,
	PathQueue = 1,
	Processing = 2,
	ReturnQueue = 3,
	Returned = 4
}

/// <summary>
/// Negative members mark the automatic choices; from None upward each value equals its thread
/// count, e.g. Four is 4.
/// </summary>
public enum ThreadCount {
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8
}

namespace Pathfinding {
	public enum ColliderType {
		Sphere,
		Capsule,
		Ray
	}

	public delegate void GraphNodeDelegate (GraphNode node);

	public delegate bool GraphNodeDelegateCancelable (GraphNode node);

	public enum HeuristicOptimizationMode {
		None,
		Random,
		RandomSpreadOut,
		Custom
	}

	/// <summary>
	/// All is -1, so every bit is set; Nodes is 1|2 = 3 and Vector is 4|8 = 12, so (x &amp; Nodes)
	/// != 0 matches either node form.
	/// </summary>
	[System.Flags]
	public enum ModifierData {
		All = -1,
		StrictNodePath = 1 << 0,
		NodePath = 1 << 1,
		StrictVectorPath = 1 << 2,
		VectorPath = 1 << 3,
		Original = 1 << 4,
		None = 0,
		Nodes = NodePath | StrictNodePath,
		Vector = VectorPath | StrictVectorPath
	}

	public enum NumNeighbours {
		Four,
		Eight
	}

	public enum RayDirection {
		Up,
		Down,
		Both
	}
}
