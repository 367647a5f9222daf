/*
 * Intercepts the world map unlock sequence for configured habitat nodes to walk the player through
 * the habitat popup. Execute runs whenever an animation state is added and reads the step at the
 * queue head. FocusFinishedWorldNodeWithItem resets the remembered node, and
 * ShowWorldNodesUnlockAnimation picks a newly unlocked configured habitat and blocks navigation.
 * The mission slider or unlock reminder step starts the guided routine, and CleanUpGameSession
 * drops the block if the routine never ran. The routine saves and removes the queue, plays the
 * dialog while highlighting parts of the habitat popup, and restores the queue once the popup
 * closes.
 */
using Entitas;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Promises;

public class TutorialModifyHabitatUnlockFlowSystem : IReactiveSystem, ISetPool
{
	private Pool _worldPool;
	/// <summary>
	/// Dialogs keyed by habitat node id; only listed habitats are guided.
	/// </summary>
	private Dictionary<string, CompanionDialog> _modifications;
	/// <summary>
	/// Habitat picked at the unlock step and kept across later Execute calls until the routine or
	/// clean-up clears it.
	/// </summary>
	private Entity _unlockedHabitatNodeEntity;
	private Entity _tabModifierEntity;

	public TutorialModifyHabitatUnlockFlowSystem( Dictionary<string, CompanionDialog> modifications )
	{
		_modifications = modifications;
	}

	public TriggerOnEvent trigger { get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); } }

	public void SetPool( Pool worldPool )
	{
		_worldPool = worldPool;
	}

	public void Execute( List<Entity> entities )
	{
		if( _worldPool.hasWorldMapAnimationState )
		{
			if( _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.FocusFinishedWorldNodeWithItem )
			{
				_tabModifierEntity        = null;
				_unlockedHabitatNodeEntity = null;
			}

			if( _unlockedHabitatNodeEntity == null &&
			    _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowWorldNodesUnlockAnimation )
			{
				// A node qualifies only if it has a previous state, its current state is Unlocked,
				// and it has a config entry; the first match wins.
				var unlockTimerNodeEntities = _worldPool.GetEntities( Matcher.AllOf( WorldMatcher.HabitatNode, WorldMatcher.PreviousHabitatNodeState, WorldMatcher.HabitatNodeState ) );
				_unlockedHabitatNodeEntity = unlockTimerNodeEntities.FirstOrDefault( e => e.habitatNodeState.nodeState.current == TimerNodeState.States.Unlocked && _modifications.ContainsKey( e.habitatNode.instance.nodeId ) );
				if( _unlockedHabitatNodeEntity != null )
				{
					// Deactivate worldmap navigation
					_tabModifierEntity = _worldPool.CreateEntity()
						.AddSliderCategoryModifier( -1, true, false );
				}
			}
			else if( _unlockedHabitatNodeEntity != null )
			{
				if( _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowMissionSlider ||
				    _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowWorldUnlockReminderPopup )
				{
					// The routine removes the animation state itself, so no further step arrives
					// until it puts the saved queue back.
					Promise.WithCoroutine<bool>( () => UnlockHabitatRoutine( _unlockedHabitatNodeEntity ) );
				}
				else if( _unlockedHabitatNodeEntity != null && _tabModifierEntity != null &&
						 _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.CleanUpGameSession )
				{
					// Clean-up when a node was picked but no guided step came up: forget the node
					// and end the navigation block.
					_unlockedHabitatNodeEntity = null;
					_worldPool.DestroyEntity( _tabModifierEntity );
				}
			}
		}
	}

	private IEnumerator UnlockHabitatRoutine( Entity unlockedHabitatNodeEntity )
	{
		var habitatNodeId = _unlockedHabitatNodeEntity.habitatNode.instance.nodeId;

		CompanionDialog dialog = null;

		// For h2 and h3, the dialog keeps the first configured line and adds a generated line that
		// names the habitat and the bonus of the upgrade indexed by the upgrade count.
		if( habitatNodeId == "h2" || habitatNodeId == "h3" )
		{
			// Build unique h2 and h3 dialogs on the fly to show how to leave a rewards here...
			dialog = new CompanionDialog {
				companion = _modifications[habitatNodeId].companion,
			};

			var line1 = _modifications[habitatNodeId].lines[0];
			var line2 = new CompanionDialogLine();
			var habitatNameKey = "habitat.name." + _unlockedHabitatNodeEntity.habitatNode.instance.habitatId;
			var habitatName = Localization.GetContent( habitatNameKey );
			var habitatMaxUpgradeLevel = _unlockedHabitatNodeEntity.habitatConfig.instance.upgrades.Count;
			var habitatUpgrade = _unlockedHabitatNodeEntity.habitatConfig.instance.upgrades[habitatMaxUpgradeLevel];
			var bonusRewardName = habitatUpgrade.bonusType.GetNameText();
			var text = Localization.TutorialHabitatDialog7WithHabitatReward( habitatName, bonusRewardName );
			line2.textkey = text;
			line2.emotion = CompanionState.Happy;

			dialog.lines = new[]
			{
				line1,
				line2
			};
		}
		else
		{
			dialog = _modifications[habitatNodeId];
		}

		if( dialog != null )
		{
			// Cash world map animation flow state for later resume
			var interruptedAnimationFlow = _worldPool.worldMapAnimationState.queue;

			// Interrupt world nodes unlock flow
			_worldPool.RemoveWorldMapAnimationState();

			// Pull up task slider
			_worldPool.CreateEntity()
				.AddSliderAction( 0, false );

			// Waits until the slider is no longer open and no transition runs, so the focus and
			// dialog start on a settled map.
			while( _worldPool.hasSliderState && _worldPool.sliderState.current == SliderState.Open ||
			       _worldPool.hasSliderTransitionState )
				yield return null;
			
			// Focus unlocked habitat node
			_worldPool.ReplaceCameraFocus( unlockedHabitatNodeEntity.worldNodeButtonLink.instance, 0f, 0.5f, new CameraFocusOptions
			{
				offset = new Vector2(0, 0.15f)
			} );
		
			// Show dialog
			var companionDialog = UIScreenLoader.Load<CompanionDialogController>( "Generated/UIScreens/CompanionDialog", UIScreenOptions.Default, 0 );
			companionDialog.StartDialog( dialog );
			companionDialog.SetSortingLayerName("UI+3");

			var startRenderingHightlightBoxAtLineIndex = dialog.lines.Length - 2;

			while( companionDialog.CurrentLineIndex < startRenderingHightlightBoxAtLineIndex )
			{
				yield return null;
			}

			// Open habitat upgrade popup ...
			var unlockedHabitatNode = unlockedHabitatNodeEntity.worldNodeButtonLink.instance as HabitatNodeButton;
			// The habitat popup is opened through the node's own click handler after the mission
			// slider and other map popups are closed.
			unlockedHabitatNode.CloseMissionSliderAndWorldMapPopups();
			unlockedHabitatNode.OnClick();

			// Get a reference to the UI Screen
			var habitatUpgrade = UIScreenLoader.FindUIScreen<HabitatPopupController>( "Generated/UIScreens/HabitatPopup" );
			// The background blocker is hidden and popup clicks are disabled while the highlights
			// play.
			habitatUpgrade.ShowBackgroupClickBlocker(false);

			habitatUpgrade.DisableClickableBehaviours();
			habitatUpgrade.highLightMaskRender.RenderMask( 0.5f, habitatUpgrade.tutorialRewardsRect );
			while( habitatUpgrade.highLightMaskRender.IsTweening() )
			{
				yield return null;
			}

			while( companionDialog.CurrentLineIndex < startRenderingHightlightBoxAtLineIndex + 1 )
			{
				yield return null;
			}

			habitatUpgrade.highLightMaskRender.RenderMask( 0.5f, habitatUpgrade.tutorialLivesRect );
			while( habitatUpgrade.highLightMaskRender.IsTweening() )
			{
				yield return null;
			}

			while( companionDialog.CurrentLineIndex < startRenderingHightlightBoxAtLineIndex + 2 )
			{
				yield return null;
			}

			// Normal popup input is restored, then the routine waits for the player to close the
			// popup.
			habitatUpgrade.highLightMaskRender.RemoveMask( 0.01f );
			habitatUpgrade.EnableClickableBehaviours();
			habitatUpgrade.ShowBackgroupClickBlocker(true);

			bool popupClosed = false;
			habitatUpgrade.onClose += () => { popupClosed = true; };
			while( !popupClosed )
			{
				yield return null;
			}

			// Restores the exact queue saved above and ends the navigation block created at the
			// unlock step.
			_unlockedHabitatNodeEntity = null;
			_worldPool.ReplaceWorldMapAnimationState( interruptedAnimationFlow );
			_worldPool.DestroyEntity( _tabModifierEntity );
		}
	}
}
