/*
 * On initialize, sets up the pool's rooms from the level and an initial active area that spans the
 * level's width.
 */
using System;
using Entitas;

public class InitActiveAreaSystem : ISetPool, IInitializeSystem
{
	Pool _pool;
	readonly Level _level;

	public InitActiveAreaSystem(Level level)
	{
		_level = level;
	}

	public void SetPool (Pool pool)
	{
		_pool = pool;
	}

	public void Initialize ()
	{
		// initialize grid
		_pool.SetRooms (0, _level.roomDividers);
		// initialize active area
		int height = Math.Min (_level.rows, ActiveAreaMoveSystem.EMPTY_ZONE_HEIGHT * 3);
		// The window sits at the top of the level: 20 rows gives height 9 and offset 11, and 5
		// rows gives height 5 and offset 0.
		_pool.SetActiveArea (Math.Max (_level.rows - height, 0), _level.columns, height);
	}
}
