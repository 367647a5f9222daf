/*
 * Combines this object and its children for static batching once, at start.
 */
using UnityEngine;

public class StaticMeshCombiner : MonoBehaviour {

	void Start () {
		StaticBatchingUtility.Combine(gameObject);
	}
	
}
