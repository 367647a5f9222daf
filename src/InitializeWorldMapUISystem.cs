/*
 * On initialize, loads the world map's input layer and HUD screens under the given scene root.
 */
using Entitas;
using UnityEngine;

public class InitializeWorldMapUISystem : IInitializeSystem
{
    GameObject _sceneRoot;

    public InitializeWorldMapUISystem (GameObject sceneRoot)
    {
        _sceneRoot = sceneRoot;
    }

    public void Initialize()
    {
        // Screens are loaded one after another in the listed order, all under the same root.
        UIScreenLoader.Load("Generated/UIScreens/WorldMapInput", _sceneRoot);
        UIScreenLoader.Load("Generated/UIScreens/BasicResourcesHUD", _sceneRoot);
        UIScreenLoader.Load("Generated/UIScreens/WorldMapHUDButtons", _sceneRoot);
        UIScreenLoader.Load("Generated/UIScreens/WorldMapHUDSlider", _sceneRoot);
        UIScreenLoader.Load("Generated/UIScreens/LivesHUD", _sceneRoot);
        UIScreenLoader.Load("Generated/UIScreens/CurrencyResourcesHUD", _sceneRoot);
    }
}
