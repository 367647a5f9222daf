/*
 * Loads a companion model at start, attaches it at this transform with zeroed local position and
 * rotation, and hands it to the parent CompanionNodeButton.
 */
using System.Resources;
using UnityEngine;

public class LoadCompanionOnWorldmap : MonoBehaviour
{
	public CompanionType companion;

	private void Start()
	{
		var companionController = CompanionTypeExtensions.LoadCompanionController(companion);

		if (companionController != null) {
			companionController.transform.SetParent(transform);
			companionController.transform.localPosition = Vector3.zero;
			companionController.transform.localEulerAngles = Vector3.zero;
			// Scales uniformly by the companion's coreScaleOverride.
			companionController.transform.localScale = companionController.coreScaleOverride * Vector3.one;
			
			var e = GetComponentInParent<CompanionNodeButton>();
			// The node button replays any state it cached while it had no controller.
			e.SetCompanionController(companionController);
		}
		
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Draws a red 3-unit cube in the editor to mark where the companion is placed.
		Gizmos.DrawCube(transform.position, 3 * Vector3.one);
	}
}
