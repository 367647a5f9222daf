/*
 * Puts the companion type's blocker icon on every sprite renderer, inactive ones included, under
 * each active surrounding slot, on the Default layer at order 55. A null type changes nothing.
 */
using UnityEngine;

public class CompanionSurroundingController : MonoBehaviour
{
	public void SetCompanion(CompanionType? companion)
	{
		if (companion == null)
		{
			return;
		}

		var sprite = companion.Value.GetBlockerIcon();
		var surroundings = GetComponentsInChildren<SurroundingSlot>();
		foreach (var surrounding in surroundings)
		{
			var spriteRenderers = surrounding.GetComponentsInChildren<SpriteRenderer>(true);
			foreach (var spriteRenderer in spriteRenderers)
			{
				spriteRenderer.sortingLayerName = "Default";
				spriteRenderer.sortingOrder = 55;

				spriteRenderer.sprite = sprite;
			}
		}
	}
}
