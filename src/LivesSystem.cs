/*
 * Loads the lives component from saved player state at start-up and copies changes back. SetPool
 * subscribes to the Lives group, so each added-entity event writes value, refill time and
 * unlimited-lives end time into the player state; max and isFull are not written back there.
 */
using Entitas;
using UnityEngine;

public class LivesSystem : ISetPool, IInitializeSystem
{
    private readonly MetaGameConfig _config;
    private Pool _metaPool;

    public LivesSystem(MetaGameConfig config)
    {
        _config = config;
    }

    public void SetPool(Pool metaPool)
    {
        _metaPool = metaPool;

        metaPool.GetGroup(MetaMatcher.Lives).OnEntityAdded += OnLivesComponentChanged;
    }

    private void OnLivesComponentChanged(Group group, Entity entity, int index, IComponent component)
    {
        PlayerState state = _metaPool.playerStateService.instance.GetPlayerState();
        state.lives = entity.lives.value;
        state.nextLiveRefillTime = entity.lives.nextRefillTime;
        state.unlimitedLivesEndTime = entity.lives.unlimitedLivesEndTime;
    }

    public void Initialize()
    {
        var state = _metaPool.playerStateService.instance.GetPlayerState();

        // A non-positive saved cap is replaced by the config value and written into the player
        // state before clamping.
        if (state.maxLives <= 0)
        {
            state.maxLives = _config.max_lives;
        }
        int clampedLives = Mathf.Clamp(state.lives, 0, state.maxLives);
        // For example, saved lives 7 with max 5 gives 5 lives and livesFull true; saved -2 gives 0
        // lives.
        bool livesFull = clampedLives >= state.maxLives;

        _metaPool.SetLives(
            clampedLives,
            state.maxLives,
            state.nextLiveRefillTime,
            state.unlimitedLivesEndTime,
            livesFull
        );
    }
}
