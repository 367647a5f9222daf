/*
 * Removes bring-down collectables that reach the bottom. An enabled one at row zero or below, in
 * one of the given exit columns, is flagged for destruction and marked collected; elsewhere it
 * stays.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Entitas.Unity;

public class BringDownRemoveSystem : IMultiReactiveSystem, IReactiveExecuteSystem, IEnsureComponents {
	readonly int[] _validOutColumns;

	public BringDownRemoveSystem ( int[] validOutColumns)
	{
		_validOutColumns = validOutColumns;
	}

	/// <summary>
	/// The second trigger fires when CollectableDisabled is removed, so a piece re-enabled while
	/// already at the bottom is checked again.
	/// </summary>
	public TriggerOnEvent[] triggers {
		get {
			return new[] {
				Matcher.AllOf(CoreMatcher.BringDown, CoreMatcher.Collectable, CoreMatcher.GridPosition)
					.OnEntityAdded(),
				Matcher.AllOf(CoreMatcher.BringDown, CoreMatcher.Collectable, CoreMatcher.GridPosition, CoreMatcher.CollectableDisabled)
					.OnEntityRemoved()
			};
		}
	}

	public IMatcher ensureComponents {
		get {
			return Matcher.AllOf(CoreMatcher.BringDown, CoreMatcher.Collectable, CoreMatcher.GridPosition)
				.NoneOf(CoreMatcher.CollectableDisabled);
		}
	}

	public void Execute (List<Entity> entities)
	{
		foreach (var e in entities) {
			// With exit columns {2, 5}, a piece at (5, 0) is removed while one at (3, 0) stays.
			bool canDestroy = Array.IndexOf(_validOutColumns, e.gridPosition.position.x) != -1;
			bool outOfBounds = e.gridPosition.position.y <= 0;
			if (outOfBounds)
			{
				if(canDestroy)
				{
					e.flagDestroy = true;
					e.isCollected = true;
				}
			}

		}		
	}
}
