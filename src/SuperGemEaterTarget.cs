/*
 * Core component holding the eaten gem's piece controller; PhaseCleanupSystem strips it every run.
 */
using System.Collections.Generic;
using Entitas;
using Alsanor.Coroutines;
using Alsanor.Unity;
using IntVectorList = System.Collections.Generic.List<IntVector2>;

[Core]
public class SuperGemEaterTarget : IComponent
{
	public IPieceController controller;
}
