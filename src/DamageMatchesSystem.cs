/*
 * Applies shaped-match damage and staggers despawn animations once matches are set. Each match
 * gets one damager id shared by all its pieces, which are damaged on a DamageableGrid built from
 * the pool and, unless a cage or colour blob, flagged to damage their neighbours. Piece animation
 * delays grow with distance from the match intersection, and the piece at the intersection gets a
 * sound picked from the current cascade length.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DamageMatchesSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.ShapedMatches.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var shapedMatches = entities.SingleEntity().shapedMatches;
        
        var grid = DamageableGrid.Create(_pool);
        var cascadeLength = 0;
        if (_pool.hasCascadeStatistics)
        {
            cascadeLength = _pool.cascadeStatistics.cascadeLength;
        }
        
        foreach (var shapedMatch in shapedMatches.matches)
        {
            var damagerType = DamagerType.ShapedMatch;
            var damagerUid = DamagerUidGenerator.Next;

            foreach (var entity in shapedMatch.entities)
            {
                var originalPosition = entity.gridPosition.position;
                var localPosition = grid.grid.GlobalToLocalUnsafe(originalPosition);
                var gridEntity = grid[localPosition];

                gridEntity.DamagedBy(damagerType, damagerUid);

                if (!gridEntity.isCage && !gridEntity.isColorBlob)
                {
                    gridEntity.isDamagesNeighbors = true;
                }
                if (!entity.hasDestroyAnimation) continue;

                var pieceAnimation = entity.destroyAnimation.value as PieceAnimation;
                if (pieceAnimation == null) continue;
                var intersection = (Vector3) shapedMatch.intersection.position;
                var distanceToIntersection = Vector3.Distance(intersection, (Vector3) originalPosition);

                var delay = !entity.hasAnimationDelay ? 0f : entity.animationDelay.value;
				// Example: with the intersection at (3,3) and a piece at (5,3) the distance is 2,
				// so the delay grows by twice despawnDelayFactor on top of any existing delay.
				delay += (distanceToIntersection * AnimationDurations.instance.despawnDelayFactor);
                entity.ReplaceAnimationDelay(delay);
                pieceAnimation.delay = delay;

                // Only a piece sitting exactly on the intersection gets a sound, so at most one
                // piece per match carries it.
                if ((Vector3) originalPosition != intersection) continue;

                pieceAnimation.sound = GetMatchSoundForMatchLevel(cascadeLength);
            }
        }
    }

    /// <summary>
    /// Cascade lengths 0 to 3 map to pitches 1 to 4; any longer cascade gets pitch 5.
    /// </summary>
    static SoundEffectName GetMatchSoundForMatchLevel(int cascadeLength)
    {
        switch (cascadeLength)
        {
            case 0:
                return SoundEffectName.MatchPitch1;
            case 1:
                return SoundEffectName.MatchPitch2;
            case 2:
                return SoundEffectName.MatchPitch3;
            case 3:
                return SoundEffectName.MatchPitch4;
            default:
                return SoundEffectName.MatchPitch5;
        }
    }
}
