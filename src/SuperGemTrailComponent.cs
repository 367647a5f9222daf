/*
 * Core component holding a trail's start and end cells, its type and the ignoreToPosition flag.
 */
using System;
using Entitas;
using Alsanor.Unity;
using Object = UnityEngine.Object;

[Core]
public class SuperGemTrailComponent : IComponent
{
	public IntVector2 from;
	public IntVector2 to;
	public TrailType type;
	public bool ignoreToPosition;
}
