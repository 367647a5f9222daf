/// <summary>
/// Mutable static tuning values; SetCompanionStateSystem compares moves left against the two scared
/// thresholds.
/// </summary>
public static class CompanionBehaviorConstants {
    public static int ScaredThreshold = 3;
    public static int ScaredThresholdAfterResurrection = 1;
    public static float RareIdleSecondsThresholdDelta = 20;
    public static float RareIdleSecondsThreshold = 50;
}
