using System.Linq;
using Entitas;
using UnityEngine;

public class InitializeCoreGameUISystem : IInitializeSystem
{
    Pool _metaPool;
    GameObject _sceneRoot;

    public InitializeCoreGameUISystem(Pool metaPool, GameObject sceneRoot)
    {
        _metaPool = metaPool;
        _sceneRoot = sceneRoot;
    }

    public void Initialize()
    {
        var screenConfigs = _metaPool.GetEntities(MetaMatcher.UIScreenConfiguration);

        //we check if the Core game hud is already loaded and just don't load it again.
        if (screenConfigs.All(e => e.uIScreenConfiguration.path != "Generated/UIScreens/CoreGameHUDTopBar" &&
                                   e.uIScreenConfiguration.path != "Generated/UIScreens/CoreGameHUDBottomBar")) {
            // Initialize Screens if not already loaded.
            UIScreenLoader.Load("Generated/UIScreens/CoreGameHUDTopBar", _sceneRoot, UIScreenOptions.Default, 0);
            UIScreenLoader.Load("Generated/UIScreens/CoreGameHUDBottomBar", _sceneRoot, UIScreenOptions.Default, 0);
        }
    }
}
