/*
 * Turns every plain gem of targetColor in the active area into a line remover, alternating row and
 * column removers. It flags the original gem for destruction and draws an undelayed trail from
 * origin to it. The reported count also includes matching pieces that were not converted.
 */
using System;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class LineColorCombinationHandler: ISupergemHandler
{
    public readonly Pool pool;
    public readonly int targetColor;
    public readonly IntVector2 origin;
    private readonly BasePieceDefinition _rowRemoverDef = new RowRemoverDefinition();
    private readonly BasePieceDefinition _columnRemoverDef = new ColumnRemoverDefinition();

    public LineColorCombinationHandler(Pool pool, int targetColor, IntVector2 origin)
    {
        this.targetColor = targetColor;
        this.pool = pool;
        this.origin = origin;
    }

    public void Execute( Action<ScoreEvent> addScore )
    {
        ErrorAnalytics.AddBreadcrumb("Activate line/color combination");
        
        var colored = pool.GetEntities(
            Matcher.AllOf(
                CoreMatcher.GridPosition,
                CoreMatcher.ColorId
            ).NoneOf(
                CoreMatcher.BlockSpawnSupergems,
                CoreMatcher.MatchableDisabled
            )
        ).InActiveArea(pool.activeArea);

        // Alternation follows the order GetEntities returns: the first converted gem becomes a row
        // remover, the second a column remover, and so on.
        var isRow = true;
        var removedCount = 0;
        foreach (var c in colored)
        {
            if (c.colorId.value == targetColor)
            {
                // Gems with a companion gem and non-gem pieces stay in place but still add to
                // removedCount.
                if (c.isGem && !c.hasCompanionGem)
                {
                    var color = new GemProperties(' ', GameBoardConverter.IntToChar(c.colorId.value));
                    var where = c.gridPosition.position;
                    c.flagDestroy = true;
                    var entity = pool.CreateEntity();
                    if (isRow)
                    {
                        _rowRemoverDef.Apply(entity, 'h', color, where.x, where.y);
                    }
                    else
                    {
                        _columnRemoverDef.Apply(entity, 'v', color, where.x, where.y);
                    }

                    isRow = !isRow;
                    entity.isSpawnsCompanionGem = false;
                    // The new remover does not spawn a companion and is flagged to be damaged in
                    // the next round rather than this one.
                    entity.isDamagedInNextRound = true;

                    pool.CreateEntity()
                        .AddSuperGemTrail(origin, where, TrailType.ColorRemover)
                        .AddAnimationDelay(0)
                        .AddColorId(targetColor);
                }
                removedCount++;
            }
        }

        if (addScore != null)
        {
            addScore(new ScoreEvent(ScoreEventType.LineBreakerPlusColorRemover, removedCount));
        }
    }
}
