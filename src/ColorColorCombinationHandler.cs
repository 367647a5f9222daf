/*
 * Damages every piece DamageableGrid yields under one damager uid, staggering each by its distance
 * from the origin, and scores the number damaged.
 */
using System;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class ColorColorCombinationHandler : ISupergemHandler
{
    public readonly Pool pool;
    private IntVector2 origin;
    public ColorColorCombinationHandler(Pool pool, IntVector2 origin)
    {
        this.pool = pool;
        this.origin = origin;
    }

    public void Execute(Action<ScoreEvent> addScore)
    {
        ErrorAnalytics.AddBreadcrumb("Activate color/color combination");

        var damagerUid = DamagerUidGenerator.Next;
        var count = 0;
        // ToArray takes the whole list before any entity is damaged.
        var entities = DamageableGrid.Create(pool).ToArray();
        foreach (var entity in entities)
        {
            entity.DamagedBy(new Damager { type = DamagerType.SuperGem, uid = damagerUid });
            entity.ReplaceAnimationDelay(GetDespawnDelay(origin, entity.gridPosition.position));
            count++;
        }

        if (addScore != null) addScore(new ScoreEvent(ScoreEventType.ColorRemoverPlusColorRemover, count));
    }

    private float GetDespawnDelay(IntVector2 originPos, IntVector2 despawnPos)
    {
        // Squared distance, so the delay grows quadratically: a piece 3 across and 4 up from the
        // origin waits 25 times megaGemColorComboDistanceFactor.
        var distance = IntVector2.SquaredDistance(originPos, despawnPos);
        return AnimationDurations.instance.megaGemColorComboDistanceFactor * distance;
    }
}
