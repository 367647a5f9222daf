/*
 * Board distance helpers for the eater systems, using Chebyshev distance, where a diagonal step
 * counts as one. GetClosestEntities buckets entities by distance, returns the bucket at the
 * minimum and reports that minimum through its out parameter. CalculateDirection reduces an offset
 * to a single axis step.
 */
using System.Collections.Generic;

using Entitas;

using Alsanor.Unity;

using Math = System.Math;

public static class SuperGemEaterUtils
{
	public static List<Entity> GetClosestSuperGems( IntVector2 sourcePos, Entity[] superGems )
	{
		int closestDistance = 0;
		return GetClosestEntities( sourcePos, superGems, out closestDistance );
	}

	public static List<Entity> GetClosestEntities( IntVector2 sourcePos, Entity[] entities, out int closestDistance )
	{
		var entitiesSortedByDistance = new Dictionary<int, List<Entity>>();
		// Stays int.MaxValue for empty input, which yields a new empty list and that distance.
		int closestAvailableSuperWild = int.MaxValue;

		foreach ( Entity entity in entities ) {

			IntVector2 pos = entity.gridPosition.position;
			int distance = Distance( sourcePos, pos );

			if ( distance < closestAvailableSuperWild )
				closestAvailableSuperWild = distance;

			List<Entity> similarDistanceGemEntities = null;
			if ( !entitiesSortedByDistance.TryGetValue( distance, out similarDistanceGemEntities ) ) {
				similarDistanceGemEntities = new List<Entity>();
				entitiesSortedByDistance.Add( distance, similarDistanceGemEntities );
			}
			similarDistanceGemEntities.Add( entity );
		}

		closestDistance = closestAvailableSuperWild;

		List<Entity> closestSuperGems;
		return !entitiesSortedByDistance.TryGetValue( closestAvailableSuperWild, out closestSuperGems )
			? new List<Entity>()
			: closestSuperGems;
	}

	public static IntVector2 CalculateDirection( IntVector2 superGemEaterPos, IntVector2 closestSuperGemPos )
	{
		int diffX = closestSuperGemPos.x - superGemEaterPos.x;
		int diffY = closestSuperGemPos.y - superGemEaterPos.y;
		// Ties go vertical, so offset (2,-2) gives (0,-1); a zero offset gives (0,0).
		return Math.Abs( diffX ) <= Math.Abs( diffY ) ? new IntVector2( 0, Math.Sign( diffY ) ) : new IntVector2( Math.Sign( diffX ), 0 );
	}

	public static int Distance( IntVector2 first, IntVector2 second )
	{
		int diffX = Math.Abs( first.x - second.x );
		int diffY = Math.Abs( first.y - second.y );
		// Example: (1,1) to (4,3) gives max(3,2) = 3.
		int distance = Math.Max( diffX, diffY );

		return distance;
	}

	public static bool IsInEatingRange( IntVector2 first, IntVector2 second, int range )
	{
		int distance = Distance( first, second );

		// The range is inclusive: distance equal to range counts as in range.
		return distance <= range;
	}
}
