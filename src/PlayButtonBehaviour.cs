/*
 * Keeps a play button's label at the total won level nodes across all worlds plus one, and runs
 * the play action on click. OnEnable caches the meta pool and hooks the click and the game-session
 * group, so the label refreshes when a session entity is added. Start, which Unity runs after the
 * first OnEnable, hooks UI screen add and remove events to hide the button while the level info
 * screen's configuration entity has a given component. Label refreshes also tie visibility to
 * whether a configured unlock node exists in the player's level node states.
 */
using Entitas;
using TMPro;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonBehaviour : MonoBehaviour
{
	[SerializeField]
	TextMeshProUGUI CounterLabel;

	private Pool _metaPool;

	private void Start()
	{
		// Depends on _metaPool being set in OnEnable. These handlers stay attached while the
		// object is disabled and are removed only in OnDestroy, so screen changes can re-show the
		// button.
		_metaPool.GetGroup(MetaMatcher.UIScreen).OnEntityAdded += OnUIScreenUpdated;
		_metaPool.GetGroup(MetaMatcher.UIScreen).OnEntityRemoved += OnUIScreenUpdated;
	}

	private void OnEnable()
	{
		_metaPool = Pools.meta;
		GetComponent<Button>().onClick.AddListener(HandleClick);
		UpdateCounterLabel();
		_metaPool.GetGroup(MetaMatcher.GameSession).OnEntityAdded += OnSaveGameSession;
	}

	private void OnUIScreenUpdated(Group group, Entity entity, int index, IComponent component)
	{
		var levelScreens = _metaPool.GetGroup(MetaMatcher.UIScreenConfiguration)
										.GetEntities().Where(e =>
											e.uIScreenConfiguration.path == "Generated/UIScreens/LevelInfoPopup");

		// Only the first matching configuration entity is checked; when there is none, the button
		// is set active.
		var levelScreenOpen = levelScreens.Any() &&
								levelScreens.First().HasComponent(27);

		gameObject.SetActive(!levelScreenOpen);
	}

	private void OnSaveGameSession(Group group, Entity entity, int index, IComponent component)
	{
		UpdateCounterLabel();
	}

	private void OnDisable()
	{
		GetComponent<Button>().onClick.RemoveListener(HandleClick);
		_metaPool.GetGroup(MetaMatcher.GameSession).OnEntityAdded -= OnSaveGameSession;
	}

	private void OnDestroy()
	{
		_metaPool.GetGroup(MetaMatcher.UIScreen).OnEntityAdded -= OnUIScreenUpdated;
		_metaPool.GetGroup(MetaMatcher.UIScreen).OnEntityRemoved -= OnUIScreenUpdated;
	}

	private void UpdateCounterLabel()
	{
		int levelsWon = GetWonLevelsAcrossAllWorlds();
		// Shows the next level number, e.g. 4 wins across worlds gives 5.
		int levelsWonNew = levelsWon + 1;
		CounterLabel.text = levelsWonNew.ToString();
		RefreshVisibility();
	}

	private int GetWonLevelsAcrossAllWorlds()
	{
		var player = _metaPool.playerStateService.instance.GetPlayerState();
		var worlds = player.worldProgresses;
		var result = 0;
		// Iterate over the worlds and add the wonLevelNodes
		foreach(var entry in worlds)
		{
			result += entry.Value.wonLevelNodes;
		}
		return result;
	}

	private void RefreshVisibility()
	{
		// Each prerequisite is guarded. A missing pool, service, config, node id or state leaves
		// the active state unchanged instead of hiding the button.
		if (_metaPool != null && _metaPool.hasPlayerStateService && ConfigService.HasConfig<MetaGameConfig>())
		{
			var config = ConfigService.GetConfig<MetaGameConfig>();
			if (config != null && !config.play_button_unlock_level_node_id.IsNullOrEmpty())
			{
				var state = _metaPool.playerStateService.instance.GetPlayerState();
				if (state != null && state.levelNodeStates != null)
				{
					var unlocked = state.levelNodeStates.ContainsKey(config.play_button_unlock_level_node_id);
					gameObject.SetActive(unlocked);
				}
			}
		}
	}

	private void HandleClick()
	{
  		Pool currentPool = Pools.world;
		// Blocked clicks return before the sound, so nothing plays while an animation flow runs or
		// camera focus blocks input.
		if (currentPool.isAnimationFlowRunning) return;
		if (currentPool.cameraFocus.options != null &&
			currentPool.cameraFocus.options.blockInput) return;
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
        ButtonHelper.HandlePlayButtonClicked(Pools.world);
	}
}
