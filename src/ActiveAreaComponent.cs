/*
 * Defines a single-entity active area that holds a vertical window of rows, and a marker component
 * for anchors. Extension helpers test whether a grid position lies in that window and filter
 * entities down to those inside it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class ActiveAreaComponent : IComponent
{
	public int yOffset;
	public int width;
	public int height;
}

[Core]
public class ActiveAreaAnchorComponent : IComponent
{
}

public static class ActiveAreaExtensions
{
	public static bool IsInActiveArea (this ActiveAreaComponent activeArea, IntVector2 pos)
	{
		// Only rows are checked: yOffset is inclusive and yOffset + height is exclusive, and width
		// is ignored. With yOffset 4 and height 9, y from 4 to 12 is inside.
		return (pos.y >= activeArea.yOffset && pos.y < activeArea.yOffset + activeArea.height);
	}

	public static Entity[] InActiveArea (this ICollection<Entity> entities, ActiveAreaComponent activeArea)
	{
		List<Entity> foundEntities = new List<Entity> ();
		foreach (var e in entities) {
			if (e.hasGridPosition && activeArea.IsInActiveArea (e.gridPosition.position)) {
				foundEntities.Add (e);
			}
		}
		return foundEntities.ToArray ();
	}
}
