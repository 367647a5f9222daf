/*
 * Gives a piece an oil immunity type that GrowOilSystem checks per cell.
 */
using Entitas;
using UnityEngine;

[Core]
public class ImmuneToOilComponent : IComponent {
	public OilImmunity immunityType;
}
