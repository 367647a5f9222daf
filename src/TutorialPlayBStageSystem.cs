/*
 * Keeps a pointer flag on configured B-stage level nodes that are visible and unlocked. Initialize
 * stores the ids in the pool's LevelNodePoints. Execute runs when a level node state is added or a
 * node stops being hidden; for listed visible nodes it sets the flag when unlocked and clears it
 * otherwise.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;

public class TutorialPlayBStageSystem : IInitializeSystem, IMultiReactiveSystem, IEnsureComponents, ISetPool
{
	private Pool _worldPool;
	private readonly ITracker _tracker;
	private readonly string[] _ids;

	public TutorialPlayBStageSystem( ITracker tracker, string[] ids )
	{
		_tracker = tracker;
		_ids = ids;
	}

	public TriggerOnEvent[] triggers
	{
		get
		{
			return new[]
			{
				WorldMatcher.LevelNodeState.OnEntityAdded(),
				WorldMatcher.LevelNodeHidden.OnEntityRemoved()
			};
		}
	}

	public IMatcher ensureComponents { get { return WorldMatcher.LevelNode; } }

	public void SetPool( Pool worldPool ) { _worldPool = worldPool; }

	public void Initialize() { _worldPool.ReplaceLevelNodePoints( _ids ); }

	public void Execute( List<Entity> entities )
	{
		foreach( var e in entities )
		{
			// Hidden or unlisted nodes are skipped, so their flag stays as it was.
			if( IsPointableLevelNode( e ) )
			{
				if( IsNodeUnlocked( e ) ) AddNodePointAndTrack( e );
				else RemoveNodePoint( e );
			}
		}
	}

	private static bool IsNodeUnlocked( Entity e ) { return e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked; }

	private bool IsPointableLevelNode( Entity e )
	{
		return IsNodeInLevelNodePoints( e ) && !e.isLevelNodeHidden;
	}

	private bool IsNodeInLevelNodePoints( Entity e )
	{
		return _worldPool.levelNodePoints.ids.Contains( e.levelNode.instance.nodeId );
	}

	private static void RemoveNodePoint( Entity e ) { e.hasLevelNodePoint = false; }

	private void AddNodePointAndTrack( Entity e )
	{
		// The guard makes the funnel event fire once each time the flag turns on, not on every
		// state change.
		if( e.hasLevelNodePoint ) return;
		e.hasLevelNodePoint = true;
		_tracker.TrackFunnel( "pointer_b_stages" );
	}
}
