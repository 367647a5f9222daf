/*
 * Reacts to entities gaining a BlastHolder component; SetPool must run first, since it stores the
 * pool and builds the SuperGemEater and SuperGem groups from it.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class BlastCreatorSystem  : ISetPool, IReactiveSystem {

    Pool _pool;
    private Group _superGemEaters;
    private Group _superGems;

    public void SetPool(Pool pool) {
        _pool = pool;
        _superGemEaters = pool.GetGroup(CoreMatcher.SuperGemEater);
        _superGems = pool.GetGroup(CoreMatcher.SuperGem);
    }
    public TriggerOnEvent trigger { get { return CoreMatcher.BlastHolder.OnEntityAdded(); } }

    public void Execute(List<Entity> entities) {
        var blast = entities;

        foreach (var blastID in blast) {
        }
    }
}
