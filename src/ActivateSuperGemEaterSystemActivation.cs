/*
 * The rest of ActivateSuperGemEaterSystem: a destroyed super gem eater releases what it ate. Two
 * eaten supergems come back as their mega gem (marked SpawnedBySuperGemEater), which
 * DestroyMegaGemSystem fires; a single one fires at the eater's position with the eater's handlers.
 */
using Entitas;

public partial class ActivateSuperGemEaterSystem
{
	void Activate( Entity superGemEater )
	{
		SuperGemsCollectedComponent collected = superGemEater.superGemsCollected;
		IntVector2 position = superGemEater.gridPosition.position;
		int colorId = collected.hasColorId ? collected.colorId : -1;

		if ( collected.superGemTypes.Count >= 2 )
		{
			BaseMegaGemDefinition megaGemDefinition = SuperGemHelper.GetCombinationMegagemDefinition(
				collected.superGemTypes[ 0 ], collected.superGemTypes[ 1 ], colorId );
			Entity megaGem = _pool.CreateEntity();
			megaGemDefinition.Apply( megaGem, megaGemDefinition.symbol, null, position.x, position.y );
			megaGem.isSpawnedBySuperGemEater = true;
		}
		else if ( collected.superGemTypes.Count == 1 )
		{
			ISupergemHandler handler = SuperGemHelper.GetSuperGemHandler( _pool, collected.superGemTypes[ 0 ], colorId, position, true );
			_activator.Activate( handler, _pool.AddScoreEvent );
		}
	}
}
