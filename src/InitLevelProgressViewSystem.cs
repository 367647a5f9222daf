/*
 * Once at startup, adds the level depth indicator screen and sets it up for rooms or for digging;
 * SetPool must have stored the pool before Initialize runs.
 */
using Entitas;

public class InitLevelProgressViewSystem : ISetPool, IInitializeSystem {
    private Pool _pool;

    public void SetPool(Pool pool) {
        this._pool = pool;
    }

    public void Initialize() {
        // Rooms take priority when both apply; with neither, no indicator is added.
        if (this._pool.hasRooms && this._pool.rooms.dividers.Length > 0) {
            this.AddIndicator().InitForRooms();
        } else if (this._pool.activeArea.yOffset > 0) {
            this.AddIndicator().InitForDigging();
        }
    }

    private CoreGameLevelDepthIndicator AddIndicator() {
        var screen = UIScreenLoader.Load("Generated/UIScreens/CoreGameLevelDepthIndicator");
        return screen.GetComponent<CoreGameLevelDepthIndicator>();
    }
}
