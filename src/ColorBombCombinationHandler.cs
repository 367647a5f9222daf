/*
 * Turns every plain gem of the target color inside the active area into a bomb that is damaged in
 * the next round, with a trail drawn from the origin to it. The score counts every matchable piece
 * of that color, including those that are not replaced.
 */
using System;
using Entitas;
using Alsanor.Services.ErrorAnalytics;


public class ColorBombCombinationHandler : ISupergemHandler
{
    public readonly Pool pool;
    public readonly int targetColor;
    public readonly IntVector2 origin;

    private readonly BasePieceDefinition _bombRemoverDef = new BombDefinition();

    public ColorBombCombinationHandler(Pool pool, int targetColor, IntVector2 origin)
    {
        this.targetColor = targetColor;
        this.pool = pool;
        this.origin = origin;
    }

    public void Execute(Action<ScoreEvent> addScore)
    {
        ErrorAnalytics.AddBreadcrumb("Activate color/bomb combination");

        // Candidates need a grid position and a color, must carry neither BlockSpawnSupergems nor
        // MatchableDisabled, and must lie in the active area.
        var matchableEntities = pool.GetEntities(Matcher
            .AllOf(CoreMatcher.GridPosition, CoreMatcher.ColorId)
            .NoneOf(CoreMatcher.BlockSpawnSupergems, CoreMatcher.MatchableDisabled)).InActiveArea(pool.activeArea);

        // Swap happens before the boms is actually consumed so explosion is not needed
        var count = 0;
        foreach (var entity in matchableEntities)
        {
            if (entity.colorId.value == targetColor)
            {
                // Only gems without a companion gem are replaced; other pieces of the target color
                // still add to count.
                if (entity.isGem && !entity.hasCompanionGem)
                {
                    var prop = new GemProperties(' ', GameBoardConverter.IntToChar(entity.colorId.value));
                    var origPos = entity.gridPosition.position;

                    // The old gem is flagged for destruction and a new entity takes its cell,
                    // built by the bomb definition with health 1, no companion spawning and
                    // DamagedInNextRound set.
                    entity.flagDestroy = true;
                    var replacementEntity = pool.CreateEntity();
                    _bombRemoverDef.Apply(replacementEntity, 'b', prop, origPos.x, origPos.y);
                    replacementEntity.ReplaceHealth(1);
                    replacementEntity.isSpawnsCompanionGem = false;
                    replacementEntity.isDamagedInNextRound = true;

                    // A separate trail entity in the target color, with no delay, animates from
                    // the origin to the replaced gem's cell.
                    pool.CreateEntity().AddSuperGemTrail(origin, origPos, TrailType.ColorRemover).AddAnimationDelay(0).AddColorId(targetColor);
                }
                count++;
            }
        }

        if (addScore != null) addScore(new ScoreEvent(ScoreEventType.BombPlusColorRemover, count));
    }
}
