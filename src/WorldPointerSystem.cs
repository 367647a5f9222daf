/*
 * Keeps the on-screen pointer in step with the WorldPointer component. While the component is
 * present, the pointer screen is loaded once and stored in WorldPointerLink, then set up from the
 * component's values on each trigger. When the component is removed, an existing controller is
 * closed.
 */
using Entitas;
using UnityEngine;

public class WorldPointerSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem {
    Pool _worldPool;
   
    public TriggerOnEvent trigger { get { return WorldMatcher.WorldPointer.OnEntityAddedOrRemoved(); } }

    public void SetPool(Pool pool) {
        _worldPool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities) {
        if (_worldPool.hasWorldPointer) {
            if (!_worldPool.hasWorldPointerLink) {
                // instantiate new worldpointer instance
                var worldPointerController = UIScreenLoader.Load<WorldPointerController>("Generated/UIScreens/WorldPointer");
                _worldPool.SetWorldPointerLink(worldPointerController);
            }

            WorldPointerComponent comp = _worldPool.worldPointer;
            // Without a target button, the pointer is placed at the world origin.
            Vector3 pos = (comp.worldNodeButton != null) ? comp.worldNodeButton.focusAnchor.position : Vector3.zero;

            _worldPool.worldPointerLink.instance.Setup(pos, comp.offset, comp.size, comp.fadeTime, comp.fadeOutOnInteraction, comp.blockInteraction);
        }
        else {
            // If the controller object is already destroyed, only the link component is removed;
            // otherwise Close is called and the link stays.
            if (_worldPool.hasWorldPointerLink) {
                // destroy worldpointer instance
                if (_worldPool.worldPointerLink.instance)
                    _worldPool.worldPointerLink.instance.Close();
                else
                    _worldPool.RemoveWorldPointerLink();
            }
        }
    }
}
