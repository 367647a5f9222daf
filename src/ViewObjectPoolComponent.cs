/*
 * The object pool an entity's view came from, to return it there.
 */
using Entitas;

[Core]
public class ViewObjectPoolComponent : IComponent
{
	public ObjectPool<ICoreGameViewController> objectPool;
}
