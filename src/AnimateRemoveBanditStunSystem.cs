/*
 * Reactive Entitas system that, when the Stunned component leaves an entity that still has a piece
 * view controller, puts a bandit view on that entity back into its idle state.
 */
using Entitas;
using Game.Core;
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections.Generic;
using Alsanor.UIAutomation.PuzzleEngine;

public class AnimateRemoveBanditStunSystem : IReactiveSystem, IEnsureComponents
{
	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.Stunned.OnEntityRemoved(); }
	}

	public IMatcher ensureComponents
	{
		get { return CoreMatcher.PieceViewController; }
	}

	public void Execute(List<Entity> entities)
	{
		foreach (var e in entities)
		{
			// The as-cast gives null for views that are not bandits, and those entities are
			// skipped.
			var banditController = e.pieceViewController.viewController as BanditController;
			if (banditController != null)
			{
				banditController.SetState(BanditViewState.Idle);
			}
		}
	}
}
