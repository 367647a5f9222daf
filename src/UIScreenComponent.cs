/*
 * The loaded controller of an open UI screen.
 */
using Entitas;

[Meta]
public class UIScreenComponent : IComponent
{
	public UIScreen instance;
}
