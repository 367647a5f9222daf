/*
 * Shows or hides a button that opens the world browser screen. Visibility is checked again
 * whenever cheat mode or resources are added or removed in the meta pool.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class WorldBrowserButtonBehaviour : MonoBehaviour {

    private void Start()
    {
        var meta = Pools.meta;

        GetComponent<Button>().onClick.AddListener(HandleClick);

        // These observers keep the visibility current after Start. Both groups call the same
        // check.
        meta.GetGroup(MetaMatcher.CheatMode)
             .AddObserver(this, GroupEventType.OnEntityAddedOrRemoved)
             .OnChange += entity =>
             {
                UpdateVisibility();
             };

        meta.GetGroup(MetaMatcher.Resources)
             .AddObserver(this, GroupEventType.OnEntityAddedOrRemoved)
             .OnChange += entity =>
             {
                UpdateVisibility();
             };

        UpdateVisibility();
    }
    
    void UpdateVisibility()
    {
        var meta = Pools.meta;
        var config = ConfigService.GetConfig<FeaturesConfig>();
        var playerState = meta.playerStateService.instance.GetPlayerState();
        var hasWorlds = playerState.GetSyncedPlayerState().finishedWorldIds.Length > 0;
        var hasItemM = meta.HasResources(ResourceType.ItemM, 1);

        // Cheat mode shows the button regardless. Otherwise the feature flag must be on and the
        // player needs at least one ItemM or a finished world.
        gameObject.SetActive(meta.isCheatMode || (config.world_browser && (hasItemM || hasWorlds)));
    }

    private void HandleClick()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);

        UIScreenLoader.Load("Generated/UIScreens/WorldBrowser");
    }
}
