/*
 * Core component that carries a SimpleColoredViewControllerInfo for an entity.
 */
using Entitas;

[Core]
public class ColorBlobViewControllerInfoComponent : IComponent
{
	public SimpleColoredViewControllerInfo info;
}
