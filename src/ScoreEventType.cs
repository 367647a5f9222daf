/// <summary>
/// Score event kinds: match sizes, single super gems, every pairing of super gems, blocker damage,
/// collecting, companion triggers, all blockers removed, and moves left over.
/// </summary>
public enum ScoreEventType
{
    Match3,
    Match4,
    Match5,
    LineBreaker,
    Bomb,
    ColorRemover,

    LineBreakerPlusLineBreaker,
    LineBreakerPlusBomb,
    LineBreakerPlusColorRemover,

    BombPlusColorRemover,
    BombPlusBomb,

    ColorRemoverPlusColorRemover,

    DamageMovableBlocker,
    DamageStaticBlocker,
    DamageItemLover,
    CollectCollectable,

    TriggerCompanion,
    AllBlockersRemoved,
    MovesLeftOver
}
