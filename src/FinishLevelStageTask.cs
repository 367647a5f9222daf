/*
 * Progress task for one level stage of a world: ProgressCalculator makes one per level node and
 * counts the finished ones for the world's level and star progress.
 */
public class FinishLevelStageTask : ProgressTask
{
    public FinishLevelStageTask(string id) : base(id, ProgressTaskType.FinishLevelStage) { }
}
