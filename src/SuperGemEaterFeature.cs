/*
 * Groups the eater systems in order: eaters move toward super gems first, then eat within range.
 */
using Entitas;
using Alsanor.Unity;

public class SuperGemEaterFeature : Feature
{
	public SuperGemEaterFeature( Entitas.Pool corePool ) : base( "SuperGem Eater" )
	{
		Add( corePool.CreateSystem( new MoveSuperGemEaterSystem() ) );
		Add( corePool.CreateSystem( new EatSuperGemEaterSystem() ) );
	}
}
