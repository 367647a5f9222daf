/*
 * Core components for super gem eaters: the eating range, the collected gems with their colour and
 * capacity, a marker for eatable gems and a list of owner ids that disables eating. The extensions
 * add and remove those owners.
 */
using System.Collections.Generic;
using Entitas;
using Alsanor.Coroutines;
using Alsanor.Unity;
using IntVectorList = System.Collections.Generic.List<IntVector2>;

[Core]
public class SpawnedBySuperGemEaterComponent : IComponent
{

}

[Core]
public class SuperGemEaterComponent : IComponent
{
	public int range;
}

[Core]
public class SuperGemsCollectedComponent : IComponent
{
	public List<SuperGemType> superGemTypes;
	public bool hasColorId;
	public int colorId;
	/// <summary>
	/// EatSuperGemEaterSystem eats only while superGemTypes.Count is below capacity.
	/// </summary>
	public int capacity;
}

[Core]
public class SuperGemEaterEatableComponent : IComponent
{

}

[Core]
public class SuperGemEaterEatableDisabledComponent : IComponent
{
	public List<int> ids;
}

public static class SuperGemEaterEatableDisabledComponentExtension
{
	public static void DisableSuperGemEaterEatable( this Entity entity, Entity owner )
	{
		// The existing list is reused, and Replace raises the change.
		var disabledUndestroyable = entity.hasSuperGemEaterEatableDisabled ? entity.superGemEaterEatableDisabled.ids : new List<int>();
		disabledUndestroyable.Add( owner.id.value );
		entity.ReplaceSuperGemEaterEatableDisabled( disabledUndestroyable );
	}

	public static void RemoveDisableSuperGemEaterEatable( this Entity entity, Entity owner )
	{
		if ( entity.hasSuperGemEaterEatableDisabled ) {
			var disabledUndestroyable = entity.superGemEaterEatableDisabled.ids;
			// Remove drops one occurrence, so an owner added twice must be removed twice before
			// the component goes away at zero.
			var removed = disabledUndestroyable.Remove( owner.id.value );
			if ( removed ) {
				if ( disabledUndestroyable.Count == 0 ) {
					entity.RemoveSuperGemEaterEatableDisabled();
				}
				else {
					entity.ReplaceSuperGemEaterEatableDisabled( disabledUndestroyable );
				}
			}
		}
	}
}
