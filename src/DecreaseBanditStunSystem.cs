/*
 * Counts down the Stunned component each time it is added to an entity, removing it at a count of
 * one rather than storing zero.
 */
using Entitas;

public class DecreaseBanditStunSystem : Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem, Entitas.IEnsureComponents
{
	#region Trigger
	public Entitas.TriggerOnEvent trigger {
		get {
			return CoreMatcher
				.Stunned.OnEntityAdded();
		}
	}
	#endregion
	#region EnsureComponents
	public Entitas.IMatcher ensureComponents {
		get {
			return CoreMatcher
				.Stunned;
		}
	}
	#endregion
	#region IReactiveExecuteSystem
	public void Execute(System.Collections.Generic.List<Entitas.Entity> entities) {
		foreach (var entity in entities)
		{
			// A count of 2 becomes 1; a count of 1 removes the component.
			if (entity.stunned.moves == 1)
			{
				entity.RemoveStunned();
			}
			else
			{
				entity.ReplaceStunned(entity.stunned.moves - 1);
			}
		}
	}
	#endregion
}
