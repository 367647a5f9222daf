/*
 * Unique Core component holding the board's container objects. The view systems read it to parent
 * the mask, piece views and overlays.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core, SingleEntity]
public class GameboardViewComponent : IComponent
{
	public GameObject parent;
	public GameObject maskContainer;
	public GameObject gameboardViewsContainer;
	public GameObject backgroundBackTilesContainer;
	public GameObject extrasContainer;
}
