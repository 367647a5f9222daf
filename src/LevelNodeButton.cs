/*
 * A level on the world map. It shows the node's state (locked, unlocked or won, with the stars
 * won) and keeps to the state of the map animation: while a previous state waits to be animated,
 * that one is shown. A tutorial-hidden node is not shown and ignores taps. Tapping an open level,
 * or a camera focus asking for it, opens the level info popup.
 */
using Entitas;
using UnityEngine;

public class LevelNodeButton : WorldNodeButton
{
	public GameObject pathMainSegRoot;
	public GameObject pathSideSegRoot;
	public GameObject view;
	public GameObject lockedView;
	public GameObject unlockedView;
	public GameObject wonView;
	public GameObject[] stars;
	public GameObject pointer;

	public override void Init()
	{
		var worldPool = Pools.world;
		worldPool.GetGroup(WorldMatcher.LevelNodeState).AddObserver(this, GroupEventType.OnEntityAdded).OnChange += UpdateViewFor;
		worldPool.GetGroup(WorldMatcher.PreviousLevelNodeState).AddObserver(this, GroupEventType.OnEntityAddedOrRemoved).OnChange += UpdateViewFor;
		worldPool.GetGroup(WorldMatcher.LevelNodeHidden).AddObserver(this, GroupEventType.OnEntityAddedOrRemoved).OnChange += UpdateViewFor;
		worldPool.GetGroup(WorldMatcher.LevelNodePoint).AddObserver(this, GroupEventType.OnEntityAddedOrRemoved).OnChange += UpdateViewFor;
		UpdateView();
	}

	public override void OnClick()
	{
		if (worldNodeEntity.isLevelNodeHidden)
		{
			return;
		}

		if (ShownState.current == LevelNodeState.States.Locked)
		{
			Pools.meta.AddSoundEffect(SoundEffectName.UIGenericError);
			return;
		}

		OpenLevelInfoPopup(GameSessionSourceEvent.LevelNodeButton);
	}

	/// <summary>
	/// Selects this node and opens its popup, unless another node is selected already.
	/// </summary>
	public void OpenLevelInfoPopup(GameSessionSourceEvent source)
	{
		var worldPool = Pools.world;
		if (worldPool.hasSelectedWorldNode)
		{
			return;
		}

		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupOpen);
		worldPool.SetSelectedWorldNode(nodeId);
		var popup = UIScreenLoader.Load<LevelInfoPopupController>("Generated/UIScreens/LevelInfoPopup");
		popup.Init(source);
	}

	private LevelNodeState ShownState
	{
		get
		{
			return worldNodeEntity.hasPreviousLevelNodeState
				? worldNodeEntity.previousLevelNodeState.nodeState
				: worldNodeEntity.levelNodeState.nodeState;
		}
	}

	private void UpdateViewFor(Entity entity)
	{
		if (entity == worldNodeEntity)
		{
			UpdateView();
		}
	}

	private void UpdateView()
	{
		if (!worldNodeEntity.hasLevelNodeState)
		{
			return;
		}

		var state = ShownState;
		view.SetActive(!worldNodeEntity.isLevelNodeHidden);
		lockedView.SetActive(state.current == LevelNodeState.States.Locked);
		unlockedView.SetActive(state.current == LevelNodeState.States.Unlocked);
		wonView.SetActive(state.current == LevelNodeState.States.Won);
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(state.current == LevelNodeState.States.Won && i < state.mastery);
		}
		pointer.SetActive(worldNodeEntity.hasLevelNodePoint);
	}
}
