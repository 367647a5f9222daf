/*
 * Leaves a finished level: once the core pool has its GameOver, and after the level's last
 * animations and AnimationDurations.delayToQuitCoreGame seconds in which the result is shown, goes
 * back to the world map the level was started from; when MetaGameConfig.show_level_feedback_popup
 * is set and the level has no feedback yet, first through the feedback popup, once it is closed.
 * Runs in the WaitForInput phase, where a finished level stays, as no more input comes.
 */
using Entitas;
using UnityEngine;
using Alsanor.Services.ErrorAnalytics;

public class QuitCoreGameSystem : ISetPool, IExecuteSystem
{
    readonly string _worldId;
    Pool _pool;
    float _quitTime = -1f;
    bool _quitting;

    public QuitCoreGameSystem(string worldId)
    {
        _worldId = worldId;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute()
    {
        if (_quitting || !_pool.hasGameOver)
        {
            return;
        }

        if (_quitTime < 0f)
        {
            _quitTime = Time.time + AnimationDurations.instance.delayToQuitCoreGame;
        }

        if (Time.time >= _quitTime)
        {
            _quitting = true;
            ErrorAnalytics.AddBreadcrumb("Quit core game to world " + _worldId);
            var levelId = Pools.meta.playerStateService.instance.GetPlayerState().lastPlayedLevelId;
            if (ConfigService.GetConfig<MetaGameConfig>().show_level_feedback_popup && !FeedbackPopupController.ReadPlayerPrefs().Contains(levelId))
                UIScreenLoader.Load("Generated/UIScreens/Feedback").onClose += Pools.meta.sceneLoader.instance.GoToWorldMap;
            else
                Pools.meta.sceneLoader.instance.GoToWorldMap();
        }
    }
}
