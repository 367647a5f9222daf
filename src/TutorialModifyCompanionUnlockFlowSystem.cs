/*
 * Takes over the world map's reward-animation step when a spend-currency mission that watches a
 * configured companion node can be paid for, and plays a scripted companion unlock instead.
 * Execute finds the mission and node, saves and removes the map's animation queue so the map
 * stops, and starts a coroutine on the node button. In the coroutine the item pops up, the camera
 * closes in, and the item flies into the node; only then is the mission finished and the cost
 * paid. Handlers on the UnlockCompanionFlow group swap in the configured message when that flow
 * starts. When it ends, they drop the navigation block and restore a reordered queue.
 */
using Entitas;
using Fabric;
using Lambda;
using NLog;
using Promises;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialModifyCompanionUnlockFlowSystem : AWorldMapAnimationStepSystem
{
	/// <summary>
	/// Maps companion node ids to unlock message lines; a node is handled only if its id is a key
	/// here.
	/// </summary>
	private readonly Dictionary<string, string[]> _modifications;

	/// <summary>
	/// Queue taken from the world map state when the flow is stopped; ResumeFlow dequeues from it
	/// and builds the next queue from what remains.
	/// </summary>
	private Queue<WorldMapAnimationState> _interruptedAnimationFlow;

	/// <summary>
	/// Slider category modifier of the running flow; destroyed when the UnlockCompanionFlow
	/// entity is removed.
	/// </summary>
	private Entity _tabModifierEntity;

	public TutorialModifyCompanionUnlockFlowSystem( Pool metaPool, Dictionary<string, string[]> modifications )
	: base( metaPool )
	{
		_modifications = modifications;
	}

	public override WorldMapAnimationState animationStep { get { return WorldMapAnimationState.AnimateRewards; } }

	public override void Execute()
	{
		Entity missionEntity, companionNodeEntity;
		// Returns without touching the map unless a matching mission is affordable right now, so
		// other reward steps run normally.
		if( !CheckForMissionFulfilled( out missionEntity, out companionNodeEntity ) ) return;

		// With the state removed, no further map step runs until ResumeFlow puts a queue back.
		InterruptAnimationFlow();

		var companionButton = (CompanionNodeButton)companionNodeEntity.worldNodeButtonLink.instance;
		Tracker.instance.TrackEvent( "end_unlock_companion", companionButton.nodeId );

		companionNodeEntity.worldNodeButtonLink.instance.StartCoroutine( CompanionUnlockFlowRoutine( companionNodeEntity, missionEntity ) );
	}

	private void InterruptAnimationFlow()
	{
		_interruptedAnimationFlow = worldPool.worldMapAnimationState.queue;
		worldPool.RemoveWorldMapAnimationState();
	}

	private void FinishMission( Entity missionEntity )
	{
		var slider          = worldPool.missionSlider.controller;
		missionEntity.isMissionFinished = true;

		slider.DestroyMissionPanelImmediate( missionEntity );
	}

	private IEnumerator CompanionUnlockFlowRoutine( Entity companionNodeEntity, Entity missionEntity )
	{
		// Slider category modifier held for the whole flow; it is destroyed only when the
		// UnlockCompanionFlow entity is removed.
		var tabModifierEntity = worldPool.CreateEntity()
			.AddSliderCategoryModifier( -1, false, false );

		( (CompanionNodeButton)companionNodeEntity.worldNodeButtonLink.instance ).DisableTimerNodePopup( true );

		if( companionNodeEntity.hasPreviousTimerNodeState )
			companionNodeEntity.RemovePreviousTimerNodeState();

		var itemAnimationController = UIScreenLoader.Load<ItemAnimationController>(
			"Generated/UIScreens/ItemAnimation",
			UIScreenOptions.Default,
			0 );

		// First cost whose resource is an item; First throws if the node's costs hold no item
		// resource. Its sprite drives both animations.
		var costItem = companionNodeEntity.companionNode.instance.costs.First( r => r.Key.IsItemResource() );
		var itemSprite = costItem.Key.GetAsset();
		SetupItemAninimationController( itemAnimationController, itemSprite );

		itemAnimationController.animation.Play( itemAnimationController.showItemAnimationClip.name );
		while( itemAnimationController.animation.isPlaying ) yield return null;

		worldPool.ReplaceCameraFocus( companionNodeEntity.worldNodeButtonLink.instance, 0f, 0.5f, new CameraFocusOptions
		{
			blockInput = true,
			closeUp = 1f
		} );

		yield return new WaitForSeconds( 0.5f );

		// The icon position is read before Close so that the spend animation starts where the
		// shown item was.
		var itemSpritePosition = itemAnimationController.icon.transform.position;
		itemAnimationController.Close();

		var companionNodeButton = (CompanionNodeButton)companionNodeEntity.worldNodeButtonLink.instance;
		var spendCompanionItemAnimationController = UIScreenLoader.Load<SpendItemAnimationController>(
			"Generated/UIScreens/SpendItemAnimation",
			UIScreenOptions.Default,
			0 );

		var animating = true;
		// Only the last item hit clears this flag, and it also starts the node's unlocking and
		// spend animations; the loop below waits on it.
		spendCompanionItemAnimationController.onLastItemHit += () =>
		{
			companionNodeButton.TriggerUnlockingAnimation();
			companionNodeButton.TriggerSpendItemAnimation();
			animating = false;
		};
		spendCompanionItemAnimationController.Animate( itemSprite, 1, itemSpritePosition, companionNodeButton.itemAnimationPivot.position );
		while( animating ) yield return null;

		yield return new WaitForSeconds( 1f );

		// Subscribed before the transaction so that an UnlockCompanionFlow entity added while the
		// transaction runs is still caught.
		worldPool.GetGroup( WorldMatcher.UnlockCompanionFlow ).OnEntityAdded += InterruptCompanionFlow;

		PerformTransaction( companionNodeEntity, missionEntity );

		// When the unlock flow entity leaves the group, the navigation block ends and the saved
		// map queue restarts.
		_tabModifierEntity = tabModifierEntity;
		worldPool.GetGroup( WorldMatcher.UnlockCompanionFlow ).OnEntityRemoved += EndCompanionFlow;
	}

	private void EndCompanionFlow( Group group, Entity entity, int index, IComponent component )
	{
		worldPool.GetGroup( WorldMatcher.UnlockCompanionFlow ).OnEntityRemoved -= EndCompanionFlow;
		worldPool.DestroyEntity( _tabModifierEntity );
		ResumeFlow();
	}

	/// <summary>
	/// Runs once because it unsubscribes first. It then edits the pool's unlock flow component so
	/// that the configured message shows without the companion and mission sliders. The indexer
	/// throws if the companion node id is not a key in the modifications.
	/// </summary>
	private void InterruptCompanionFlow( Group group, Entity entity, int index, IComponent component )
	{
		worldPool.GetGroup( WorldMatcher.UnlockCompanionFlow ).OnEntityAdded -= InterruptCompanionFlow;

		var unlockCompanion = worldPool.unlockCompanionFlow;
		unlockCompanion.unlockMessage         = _modifications[entity.unlockCompanionFlow.companionNodeId];
		unlockCompanion.showCompanionSlider   = false;
		unlockCompanion.showMissionSlider     = false;
	}

	private void SetupItemAninimationController( ItemAnimationController controller, Sprite itemIcon )
	{
		// Converts screen pixels to canvas units. For example, a 1920 px screen over a 960-unit
		// canvas gives 2, so a node at screen (400, 800) lands at (200, 400).
		float     pixelPerUnit    = Screen.height / controller.GetComponent<RectTransform>().rect.height;
		// Uses the node under the current camera focus, which is read before the focus moves to
		// the companion node.
		var       nodeButton      = worldPool.cameraFocus.worldNodeButton;
		var       iconScreenPos   = Camera.main.WorldToScreenPoint( nodeButton.transform.position );

		// Set item animation origin position
		controller.outerContainer.anchoredPosition      = iconScreenPos / pixelPerUnit;

		// Set item icon
		controller.icon.sprite                          = itemIcon;
	}

	private void ResumeFlow()
	{
		var exclude = new[] { WorldMapAnimationState.FocusFinishedWorldNodeWithItem, WorldMapAnimationState.ShowMissionSlider };
		// Drops the head step, the one this system took over, so it does not run twice.
		_interruptedAnimationFlow.Dequeue();

		// Drops the finished-node focus and mission slider steps, then moves the node unlock
		// animation to just before the highest-priority focus step. For example,
		// [ShowWorldNodesUnlockAnimation, ShowMissionSlider,
		// FocusUnlockedWorldNodeWithHighestPriority, CleanUpGameSession] becomes
		// [ShowWorldNodesUnlockAnimation, FocusUnlockedWorldNodeWithHighestPriority,
		// CleanUpGameSession]. Remove takes out only the first occurrence.
		var flow = _interruptedAnimationFlow.Where( s => !exclude.Contains( s ) ).ToList();
		flow.Remove( WorldMapAnimationState.ShowWorldNodesUnlockAnimation );

		var i = flow.IndexOf( WorldMapAnimationState.FocusUnlockedWorldNodeWithHighestPriority );
		// IndexOf gives -1 when the focus step is absent; then the error is logged, no queue is
		// put back, and the map flow stays stopped.
		if( i < 0 || i > flow.Count )
		{
			NLog.Log.Error( "Invalid index for flow: {0}, flow count/capacity: {1}/{2}",
				i, flow.Count, flow.Capacity );
			return;
		}

		flow.Insert( i, WorldMapAnimationState.ShowWorldNodesUnlockAnimation );
		var fixedflow = new Queue<WorldMapAnimationState>( flow );

		if( fixedflow.Count > 0 )
			worldPool.ReplaceWorldMapAnimationState( fixedflow );
	}

	private void PerformTransaction( Entity companionNodeEntity, Entity missionEntity )
	{
		// The mission is marked finished and its panel removed before the resources are spent.
		FinishMission( missionEntity );

		metaPool.RemoveAllResourceModifications();
		metaPool.SubtractResources( 
			companionNodeEntity.companionNode.instance.costs, 
			Tracker.HCT.Unlock, 
			"companion", 
			companionNodeEntity.companionNode.instance.nodeId,
            addModifier: false,
            failCallback: missingResources =>
		    {
		        // Called with the missing resources; only missing currency opens the shop.
		        if( missingResources.ContainsKey( ResourceType.Currency ) )
		        {
		            UIScreenShop.Open( "companion", Tracker.HCT.Unlock );
		        }
		    });

		// Replacing the component, not just editing the value, lets reactive systems see the
		// Finished state and its completion time.
		var node            = companionNodeEntity.timerNodeState.nodeState;
		node.current        = TimerNodeState.States.Finished;
		node.completeTime   = TimeService.UtcNow;
		companionNodeEntity.ReplaceTimerNodeState( node );
	}

	private bool CheckForMissionFulfilled( out Entity missionEntity, out Entity companionNodeEntity )
	{
		var companionNodes	= worldPool.GetEntities( WorldMatcher.CompanionNode );

		// Picks the first UnlockCompanionNode mission whose observed node is a configured companion node
		// and whose full cost the meta pool holds. Any runs before First, so First inside the
		// predicate always finds a node.
		missionEntity = worldPool.GetEntities( WorldMatcher.Mission )
			.FirstOrDefault( e => e.mission.type == MissionType.UnlockCompanionNode && _modifications.ContainsKey( e.mission.observedWorldNodeId ) &&
				companionNodes.Any( c => c.companionNode.instance.nodeId == e.mission.observedWorldNodeId ) &&
				metaPool.HasResources( companionNodes.First( c => c.companionNode.instance.nodeId == e.mission.observedWorldNodeId ).companionNode.instance.costs ) );

		if( missionEntity == null )
		{
			companionNodeEntity = null;
			return false;
		}

		var nodeId = missionEntity.mission.observedWorldNodeId;
		// A node exists here because the mission predicate already matched one.
		companionNodeEntity = companionNodes.First( e => e.companionNode.instance.nodeId == nodeId );

		return companionNodeEntity != null;
	}
}
