/*
 * Core component recording a swap's source cell, target cell and swap type.
 */
using System;
using Entitas;
using Alsanor.Unity;
using Object = UnityEngine.Object;

[Core]
public sealed class SwapComponent : IComponent
{
	public IntVector2 from;
	public IntVector2 to;
	public SwapType type;
}
