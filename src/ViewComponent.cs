/*
 * The view an entity got from a view object pool.
 */
using Entitas;

[Core]
public class ViewComponent : IComponent
{
	public ICoreGameViewController controller;
}
