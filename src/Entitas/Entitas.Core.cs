/*
 * Declares the entity framework's system and matcher contracts. Systems implement ISystem
 * subinterfaces for the initialize, execute, cleanup and teardown phases. Reactive systems receive
 * a list of entities, chosen by a single trigger or by an array of triggers. Matchers test
 * entities against component indices, and an any-of matcher can be narrowed with NoneOf.
 */
namespace Entitas {
	/// <summary>
	/// Byte-sized event kind: 0 means added, 1 means removed, and 2 means either.
	/// </summary>
	public enum GroupEventType : byte {
		OnEntityAdded = 0,
		OnEntityRemoved = 1,
		OnEntityAddedOrRemoved = 2,
	}
	public interface IAnyOfMatcher : IMatcher, ICompoundMatcher {
		/// <summary>
		/// Both overloads return a none-of matcher. One excludes by raw component indices, the
		/// other by other matchers.
		/// </summary>
		INoneOfMatcher NoneOf (params int[] indices);
		INoneOfMatcher NoneOf (params IMatcher[] matchers);
	}
	public interface ICleanupSystem : ISystem {
		void Cleanup ();
	}
	public interface IEnsureComponents {
		IMatcher ensureComponents { get; }
	}
	public interface IEntityCollectorSystem : IReactiveExecuteSystem, ISystem {
		EntityCollector entityCollector { get; }
	}
	public interface IEntityIndex {
		void Activate ();
		void Deactivate ();
	}
	public interface IExcludeComponents {
		IMatcher excludeComponents { get; }
	}
	public interface IExecuteSystem : ISystem {
		void Execute ();
	}
	public interface IInitializeSystem : ISystem {
		void Initialize ();
	}
	public interface IMatcher {
		int[] indices { get; }
		bool Matches (Entity entity);
	}
	public interface IMultiReactiveSystem : IReactiveExecuteSystem, ISystem {
		TriggerOnEvent[] triggers { get; }
	}
	public interface IReactiveExecuteSystem : ISystem {
		void Execute (System.Collections.Generic.List<Entity> entities);
	}
	public interface IReactiveSystem : IReactiveExecuteSystem, ISystem {
		TriggerOnEvent trigger { get; }
	}
	public interface ISetPool {
		void SetPool (Pool pool);
	}
	public interface ISetPools {
		void SetPools (Pools pools);
	}
	public interface ITearDownSystem : ISystem {
		void TearDown ();
	}
}
