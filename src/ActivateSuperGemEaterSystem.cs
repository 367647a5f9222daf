/*
 * Reacts when a super gem eater is flagged for destruction, skipping entities without Health, and
 * passes each one to Activate. It also offers a random pick among three combination handlers, each
 * built from the pool and a grid position.
 */
using System.Collections.Generic;
using UnityEngine.Assertions;

using Entitas;

using Alsanor.Unity;

public partial class ActivateSuperGemEaterSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
	private Pool _pool;
	private ISupergemActivator _activator;

	public ActivateSuperGemEaterSystem()
	{
		_activator = new SupergemActivator();
	}

	public TriggerOnEvent trigger
	{
		get { return Matcher.AllOf( CoreMatcher.SuperGemEater, CoreMatcher.Destroy ).OnEntityAdded(); }
	}

	public IMatcher ensureComponents
	{
		get { return CoreMatcher.Health; }
	}

	public void SetPool( Pool pool )
	{
		_pool = pool;
	}

	public void Execute( List<Entity> entities )
	{
		foreach ( Entity entity in entities )
		{
			Activate( entity );
		}
	}

	ISupergemHandler GetRandomSuperComboGemHandler( IntVector2 position )
	{
		// Index 0, 1 or 2 selects a handler below; any other value reaches the default and yields
		// null.
		int randomComboIndex = GameRandom.core.RandomInt( 0, 3 );
		switch ( randomComboIndex )
		{
		case 0:
			return new LineBombCombinationHandler( _pool, position );
		case 1:
			return new BombCombinationHandler( _pool, position );
		case 2:
			return new LineRemoverCombinationHandler( _pool, position );
		default:
			return null;
		}
	}
}
