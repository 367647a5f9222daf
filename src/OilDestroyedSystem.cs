/*
 * When an oil entity is destroyed, calls the matching, trickling and super-gem-eater removal
 * helpers with that oil entity on every entity currently disabled in each of those ways.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class OilDestroyedSystem : ISetPool, IReactiveSystem, IEnsureComponents {
	Pool _corePool;

	public TriggerOnEvent trigger {
		get { return CoreMatcher.Destroy.OnEntityAdded(); }
	}

	public IMatcher ensureComponents {
		get { return CoreMatcher.Oil; }
	}

	public void SetPool (Pool pool)
	{
		_corePool = pool;
	}

	public void Execute (List<Entity> entities)
	{
        // The disabled sets are gathered once before the loop, so with several destroyed oils in
        // one batch every entity is visited for each of them.
        var matchablesDisablable = _corePool.GetEntities(CoreMatcher.MatchableDisabled);
        var trickleable = _corePool.GetEntities(CoreMatcher.TrickleableDisabled);
        var superGemEaterEatable = _corePool.GetEntities(CoreMatcher.SuperGemEaterEatableDisabled);
    
        foreach (var e in entities) {
            foreach(var md in matchablesDisablable) {
                md.RemoveDisableMatching(e);
            }

            foreach(var t in trickleable) {
                t.RemoveDisableTrickling(e);
            }

            foreach(var os in superGemEaterEatable) {
                os.RemoveDisableSuperGemEaterEatable(e);
            }
        }
	}
}
