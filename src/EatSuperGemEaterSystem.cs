/*
 * After a move is counted, lets each super gem eater with spare capacity eat one eatable super gem
 * within its range. The nearest eatable in the active area is chosen, at random among ties. That
 * gem stops spawning a companion gem and gets a non-animated destroy animation and a delay before
 * it is flagged for destruction. Its type and colour are stored on the eater, which switches to
 * the full piece type and records the eaten gem's view as its target.
 */
using System.Collections.Generic;

using Entitas;

using UnityEngine.Assertions;

using Alsanor.Unity;

public class EatSuperGemEaterSystem : ISetPool, IReactiveSystem
{
	private Pool _pool;

	private Group _superGemEaters;
	private Group _eatables;

	public EatSuperGemEaterSystem()
	{
	}

	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.MovesCount.OnEntityAdded(); }
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
		_superGemEaters = pool.GetGroup( CoreMatcher.SuperGemEater );
		// Eatables that carry Destroy or have any disabling owner are left out of this group.
		_eatables = pool.GetGroup( Matcher.AllOf( CoreMatcher.SuperGemEaterEatable )
		                   .NoneOf( CoreMatcher.SuperGemEaterEatableDisabled, CoreMatcher.Destroy ) );
	}

	public void Execute( List<Entity> entities )
	{
		var area = _pool.activeArea;
		MovesCountComponent movesCount = entities.SingleEntity().movesCount;

		// A made count of zero or less skips eating entirely.
		if ( movesCount.made > 0 ) {
			foreach ( var superGemEater in _superGemEaters.GetEntities() ) {
				// The eatables are re-read for each eater, after earlier eaters in this loop have
				// flagged their gems.
				var eatablesInArea = _eatables.GetEntities().InActiveArea( area );
				if ( superGemEater.superGemsCollected.superGemTypes.Count < superGemEater.superGemsCollected.capacity ) {
					var distance = 0;
					var closestEntites = SuperGemEaterUtils.GetClosestEntities( superGemEater.gridPosition.position, eatablesInArea, out distance );
					// With no eatable in the area, GetClosestEntities reports int.MaxValue. That
					// fails this test unless range is int.MaxValue, so RandomElement does not get
					// the empty list.
					if ( distance <= superGemEater.superGemEater.range ) {
						var supergem = GameRandom.core.RandomElement( closestEntites );
						var animation = new NonAnimatedDestroyAnimation( supergem.pieceViewController.viewController, AnimationPhase.EatSuperGemEater );
						supergem.isSpawnsCompanionGem = false;

						supergem.ReplaceDestroyAnimation( animation );
						supergem.ReplaceAnimationDelay( AnimationDurations.instance.SuperGemEaterEatDuration );
						supergem.flagDestroy = true;

						// The component's own list is mutated and passed back to Replace so the
						// change is raised as a replacement.
						var superGemsCollected = superGemEater.superGemsCollected.superGemTypes;
						superGemsCollected.Add( supergem.superGem.type );

						var hasColorId = superGemEater.superGemsCollected.hasColorId;
						var colorId = superGemEater.superGemsCollected.colorId;
						// The eater keeps its stored colour unless the eaten gem has one, so the
						// last coloured gem eaten wins.
						if ( supergem.hasColorId ) {
							hasColorId = true;
							colorId = supergem.colorId.value;
						}

						superGemEater.ReplaceSuperGemsCollected( superGemsCollected, hasColorId, colorId,
						                                         superGemEater.superGemsCollected.capacity );
						superGemEater.ReplacePieceType( PieceType.SuperGemEaterFull );
						superGemEater.AddSuperGemEaterTarget( supergem.pieceViewController.viewController );
					}
				}
				
			}
		}
	}
}
