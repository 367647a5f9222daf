/*
 * Debug cheat menu whose buttons close the panel, shift unlimited lives, or wipe player state. The
 * lives buttons add or remove 30 minutes (30 * 60 = 1800 seconds) only when the meta pool has
 * lives.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class CheatMenuController : MonoBehaviour {
	public Button closeButton;

	public Button resetPlayerStateButton;
	public Button addUnlimitedLivesButton;
	public Button substractUnlimitedLivesButton;
	
	private void Awake() {
		closeButton.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
		resetPlayerStateButton.onClick.AddListener(ResetPlayerState);
		addUnlimitedLivesButton.onClick.AddListener(() => AddUnlimitedLives(30 * 60));
		substractUnlimitedLivesButton.onClick.AddListener(() => AddUnlimitedLives(-30 * 60));
	}

	private void AddUnlimitedLives(float seconds) {
		var meta = Pools.meta;
		// Without a lives component the cheat does nothing.
		if (meta.hasLives) {
			meta.AddUnlimitedLives(seconds);
		}
	}
	
	private void ResetPlayerState() {
		var metaPool = Pools.meta;
		// Resets the stored player state, destroys the service entity and quits, so the reset data
		// is used on the next launch.
		metaPool.playerStateService.instance.ResetPlayerState();
		metaPool.DestroyEntity(metaPool.playerStateServiceEntity);
		Application.Quit();
	}
}
