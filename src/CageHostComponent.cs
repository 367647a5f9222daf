/*
 * Marks entities that can host a cage. GetCageHost builds a whole-board grid of the non-destroyed
 * CageHost entities and returns the top one at a global position, or null when the position lies
 * outside that grid.
 */
using Entitas;

[Core]
public class CageHostComponent : IComponent
{ }

public static class CageHostComponentExtension
{
	public static Entity GetCageHost(this Pool pool, IntVector2 position)
	{
		Entity[] entities = pool.GetEntities(Matcher.AllOf(CoreMatcher.CageHost, CoreMatcher.GridPosition));

		FlatGrid flatGrid = Grid.CreateGridForEntireBoard(entities, pool.level.instance, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
								.GetTopGrid(CoreMatcher.CageHost);
		LocalPosition? localPosition = flatGrid.grid.GlobalToLocal(position);

		if (localPosition != null)
		{
			return flatGrid[(LocalPosition)localPosition];
		}

		return null;
	}
}
