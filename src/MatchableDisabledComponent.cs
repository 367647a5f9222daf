/*
 * An entity's matching is disabled while one or more owner ids sit in its list.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class MatchableDisabledComponent : IComponent {
	public List<int> ids;
}

public static class MatchableDisabledComponentExtension {
	/// <summary>
	/// Appends without checking for duplicates, so calling it twice with the same owner needs two
	/// removals.
	/// </summary>
	public static void DisableMatching (this Entity entity, Entity owner) {
		var list = entity.hasMatchableDisabled ? entity.matchableDisabled.ids : new List<int>();
		list.Add (owner.id.value);
		entity.ReplaceMatchableDisabled (list);
	}

	public static void RemoveDisableMatching (this Entity entity, Entity ownerEntity) {
		if (entity.hasMatchableDisabled) {
			var list = entity.matchableDisabled.ids;
			// List.Remove drops one occurrence. When the last owner leaves, the whole component is
			// removed.
			if (list.Remove (ownerEntity.id.value)) {
				if (list.Count == 0) {
					entity.RemoveMatchableDisabled ();
				} else {
					entity.ReplaceMatchableDisabled (list);
				}
			}
		}
	}
}
