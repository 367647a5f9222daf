/*
 * Data-free Core marker; eater movement treats marked pieces as swap partners.
 */
using System;
using Entitas;
using Alsanor.Unity;
using Object = UnityEngine.Object;

[Core]
public class SwappableComponent : IComponent
{
}
