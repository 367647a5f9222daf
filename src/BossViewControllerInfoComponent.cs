/*
 * Field-less Core component; its presence on an entity is its only data.
 */
using UnityEngine;
using Entitas;


[Core]
public class BossViewControllerInfoComponent : IComponent
{
}
