/*
 * Core component listing the ids of owners that disable swapping. DisableSwapping appends the
 * owner's id to the existing list or to a new one and calls Replace.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Alsanor.Unity;
using Object = UnityEngine.Object;

[Core]
public class SwappableDisabledComponent : IComponent
{
	public List<int> ids;
}

public static class SwappableDisabledComponentExtension
{
	public static void DisableSwapping( this Entity entity, Entity owner )
	{
		var disabledUndestroyable = entity.hasSwappableDisabled ? entity.swappableDisabled.ids : new List<int>();
		disabledUndestroyable.Add( owner.id.value );
		entity.ReplaceSwappableDisabled( disabledUndestroyable );
	}
}
