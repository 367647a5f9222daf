/*
 * Pool helpers used by the cleanup systems: strip one component from matching entities, destroy
 * matching entities, or destroy a singleton if one exists.
 */
using Entitas;

using UnityEngine.Assertions;

public static class PoolCleanupExtension
{
	public static void RemoveComponentFromEntities( this Pool pool, IMatcher matcher )
	{
		foreach ( var entity in pool.GetEntities( matcher ) ) {
			// Only the matcher's first component index is removed, so callers pass
			// single-component matchers.
			entity.RemoveComponent( matcher.indices[0] );
		}
	}

	public static void DestroyEntitiesWithComponent( this Pool pool, IMatcher matcher )
	{
		foreach ( var entity in pool.GetEntities( matcher ) ) {
			pool.DestroyEntity( entity );
		}
	}

	public static void RemoveSingleEntity( this Pool pool, IMatcher matcher )
	{
		var entity = pool.GetGroup( matcher ).GetSingleEntity();
		if ( entity != null ) {
			pool.DestroyEntity( entity );
		}
	}
}
