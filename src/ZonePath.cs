/*
 * Collects the level, bridge and companion node buttons under this object into arrays exposed as
 * properties, alongside an array of position segments that other code sets and reads.
 */
using UnityEngine;

public class ZonePath : MonoBehaviour {
	

	public GameObject[] _otherNodes;


	LevelNodeButton[] _levelNodes;
	CompanionNodeButton[] _companions;
	BridgeNodeButton[] _bridgeNodes;

	Vector3[][] _nodePosPairs;
	/// <summary>
	/// A jagged array: each inner array holds one segment's positions, and segments may differ in
	/// length.
	/// </summary>
	Vector3[][] _bezPathPosSegments;

	public LevelNodeButton[] LevelNodes {
		get{return _levelNodes;}
		set{ _levelNodes = value;}
	}

	public BridgeNodeButton[] BridgeNodes {
		get{return _bridgeNodes;}
		set{ _bridgeNodes = value;}
	}
    
	public CompanionNodeButton[] Companions {
		get{return _companions;}
		set{ _companions = value;}
	}
	

	public Vector3[][] BezPathPosSegments {
		get{ return _bezPathPosSegments;}
		set{ _bezPathPosSegments = value;}
	}

	void CreatePosPair () {
		
	}

	[ContextMenu("Play")]
	void allLevelNodesConnected () {
		
	}

	void ConnectByPriority (object[] items, int prioFilter) {
		
	}

	void ConnectByPriorityIncrement (int increment, int startNum) {

	}


	void SortByIntString(int startNum, string letter, object[] items) {

	}


	void GatherNodes () {
        // Searches this object and all its children; each call replaces the previous arrays rather
        // than adding to them.
        LevelNodes = gameObject.GetComponentsInChildren<LevelNodeButton>();
		BridgeNodes = gameObject.GetComponentsInChildren<BridgeNodeButton>();
		Companions = gameObject.GetComponentsInChildren<CompanionNodeButton>();
	}
	
	LevelNodeButton[][] LevelNodesOrdered (int prio, int increment, LevelNodeButton[] levelNodes) {
		return null;
	}
}
