/*
 * Shows a companion dialog before the node unlock animation when a configured node is among the
 * session's next nodes. Execute runs for the ShowWorldNodesUnlockAnimation step. TriggerDialog
 * saves and removes the queue, blocks navigation, pulls up the task slider, points at the node and
 * opens the dialog. Closing the dialog undoes these and restores the same queue.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialShowDialogBeforeNodeUnlocksSystem : AWorldMapAnimationStepSystem
{
	/// <summary>
	/// Dialogs keyed by node id; an entry is removed once shown, so each dialog appears at most
	/// once per system instance.
	/// </summary>
	private Dictionary<string, CompanionDialog> _config;
	private Queue<WorldMapAnimationState> _interruptedAnimationFlow;

	public TutorialShowDialogBeforeNodeUnlocksSystem( Pool metaPool, Dictionary<string, CompanionDialog> nodeUnlockDialogs )
	: base( metaPool )
	{
		_config = nodeUnlockDialogs;
	}

	public override WorldMapAnimationState animationStep { get { return WorldMapAnimationState.ShowWorldNodesUnlockAnimation; } }

	public override void Execute()
	{
		// Fix for map loading
		if( metaPool.hasGameSession && GotNextNodeIds() )
		{
			// FirstOrDefault yields a default pair with a null Value when no key matches, which
			// the check below skips.
			var msgNode = _config.FirstOrDefault( kv => metaPool.gameSession.nextNodeIds.Contains( kv.Key ) );
			if( msgNode.Value != null )
			{
				// Remove current node unlock and save node, so that only the companion msg will be presented
				TriggerDialog( msgNode.Value, msgNode.Key );
				// With the entry gone, this dialog is not shown again when the restored queue
				// brings the step back.
				_config.Remove( msgNode.Key );
			}
		}
	}

	public void TriggerDialog( CompanionDialog dialog, string nodeId )
	{
		InterruptAnimationFlow();

		// Deactivate worldmap navigation
		var tabModifier = worldPool.CreateEntity().AddSliderCategoryModifier( -1, true, false );

		// Pull up task slider
		worldPool.CreateEntity().AddSliderAction( 0, false );

		// Focus first node
		var nodeButtonEntity = worldPool.GetEntities( WorldMatcher.WorldNodeButtonLink ).FirstOrDefault( e => e.GetWorldNode().nodeId == nodeId );
		// If no button has this node id, the dialog still opens, just without a pointer.
		if( nodeButtonEntity != null )
		{
			var focusRadius = Vector2.one * 500;
			// Points at the node with a 500 by 500 focus radius.
			worldPool.ReplaceWorldPointer( nodeButtonEntity.worldNodeButtonLink.instance, Vector2.zero, focusRadius, 0.5f, false, false );
		}

		// Open companion dialog
		var companionDialog = UIScreenLoader.Load<CompanionDialogController>( "Generated/UIScreens/CompanionDialog", UIScreenOptions.Default, 0 );
		companionDialog.StartDialog( dialog );
		companionDialog.onClose += () =>
		{
			if( worldPool.hasWorldPointer )
				worldPool.RemoveWorldPointer();
			worldPool.DestroyEntity( tabModifier );
			ResumeFlow();
		};
	}

	private void InterruptAnimationFlow()
	{
		_interruptedAnimationFlow = worldPool.worldMapAnimationState.queue;
		worldPool.RemoveWorldMapAnimationState();
	}

	private void ResumeFlow()
	{
		// Puts back the queue object taken earlier, unchanged, so the interrupted step comes up
		// again.
		worldPool.ReplaceWorldMapAnimationState( _interruptedAnimationFlow );
	}
}
