/// <summary>
/// Progress task kinds, with None as zero, plus a task interface that holds an id, a kind and a
/// finished flag.
/// </summary>
public enum ProgressTaskType
{
    None,
    FinishLevelStage,
    FreeCompanion,
    BuildBridge,
    UpgradeHabitat,
    UnlockZone
}
public interface IProgressTask
{
    string Id { get; set; }
    ProgressTaskType Type { get; set; }

    bool IsFinished { get; set; }
}
