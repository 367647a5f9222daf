/*
 * The popup a level node opens for the world map's selected node: the level's name, the stars won
 * so far, the rewards it still gives (a won level gives none again) and a play button. Playing
 * needs a life: without one, and without unlimited lives, the out-of-lives popup opens instead;
 * otherwise the SceneLoader prepares the game session and switches to the core game. Closing the
 * popup frees the node selection.
 */
using System.Linq;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoPopupController : UIScreen
{
	public TextMeshProUGUI levelTitle;
	public GameObject[] stars;
	public CounterPanel rewardPanelPrefab;
	public Button playButton;
	public Button closeButton;
	public PointerListenerBehaviour background;

	private LevelNode _levelNode;
	private GameSessionSourceEvent _source = GameSessionSourceEvent.Unknown;

	public override bool isPopup
	{
		get { return true; }
	}

	public override void Init()
	{
		onClose += ReleaseSelectedWorldNode;

		var worldPool = Pools.world;
		var levelNodeEntity = worldPool.hasSelectedWorldNode
			? worldPool.GetEntities(WorldMatcher.LevelNode).FirstOrDefault(e => e.levelNode.instance.nodeId == worldPool.selectedWorldNode.nodeId)
			: null;
		if (levelNodeEntity == null)
		{
			CloseScreen();
			return;
		}

		_levelNode = levelNodeEntity.levelNode.instance;
		var state = levelNodeEntity.levelNodeState.nodeState;
		levelTitle.SetText(Localization.GetContent(_levelNode.nodeId + ".name"));
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < state.mastery);
		}

		rewardPanelPrefab.gameObject.SetActive(false);
		if (state.current != LevelNodeState.States.Won)
		{
			foreach (var reward in _levelNode.rewards.Where(r => r.Value > 0))
			{
				rewardPanelPrefab.CloneInHierarchy().Setup(reward.Key.GetAsset(), reward.Value);
			}
		}

		playButton.onClick.AddListener(Play);
		closeButton.onClick.AddListener(Close);
		if (background)
		{
			background.onClick.AddListener(data => Close());
		}
		onAndroidBackButton += HandleBackButton;
	}

	/// <summary>
	/// Records what opened the popup; the game session started from it carries this source.
	/// </summary>
	public void Init(GameSessionSourceEvent source)
	{
		_source = source;
	}

	private void Play()
	{
		var metaPool = Pools.meta;
		if (metaPool.lives.value <= 0 && !metaPool.HasUnlimitedLives())
		{
			metaPool.AddSoundEffect(SoundEffectName.OutOfLives);
			UIScreenLoader.Load<OutOfLivesPopupController>(OutOfLivesPopup);
			return;
		}

		metaPool.AddSoundEffect(SoundEffectName.UIStrongConfirm);
		var levelId = _levelNode.levelId;
		CloseScreen();
		metaPool.sceneLoader.instance.GoToCoreGame(_source, levelId);
	}

	private void Close()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
		CloseScreen();
	}

	private void HandleBackButton()
	{
		if (IsBackButtonReciever())
		{
			onAndroidBackButton -= HandleBackButton;
			Close();
		}
	}

	private static void ReleaseSelectedWorldNode()
	{
		if (Pools.world.hasSelectedWorldNode)
		{
			Pools.world.RemoveSelectedWorldNode();
		}
	}
}
