/*
 * Starts the level's presentation: sets up the objective panels of the HUD for the pool's
 * collect goal, then, for a level with something to collect, shows the objective screen, whose
 * icons fly into those HUD panels, and closes it when its animation is done.
 */
using System.Collections;
using System.Linq;
using Entitas;

public class RenderLevelstartSystem : ISetPool, IInitializeSystem
{
    readonly GameSessionComponent _gameSession;
    Pool _pool;

    public RenderLevelstartSystem(GameSessionComponent gameSession)
    {
        _gameSession = gameSession;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        UIScreenLoader.LoadOnTop<CoreGameHUDTopBarController>().objectiveHud.Init();

        if (!_pool.hasCollectCollectables || _pool.collectCollectables.collect.Count == 0)
        {
            return;
        }

        var level = _gameSession.level;
        var bosses = level.boss != null ? level.boss.Types() : new BossType[0];
        var screen = UIScreenLoader.Load<CoreGameObjectiveScreenController>("Generated/UIScreens/CoreGameObjectiveScreen");
        screen.Setup(_pool.collectCollectables.collect.Keys.ToArray(), level.objective.type, bosses);

        Pools.meta.AddSoundEffect(SoundEffectName.ShowObjective);
        screen.StartCoroutine(ShowObjectives(screen));
    }

    static IEnumerator ShowObjectives(CoreGameObjectiveScreenController screen)
    {
        yield return screen.ShowAnimationRoutine();
        screen.CloseScreen();
    }
}
