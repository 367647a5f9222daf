/*
 * Computes a world completion percentage from a world config and a saved player state. Setup
 * builds one task per level, companion, habitat and bridge node, then replays the player state
 * onto them: it marks tasks finished, records stars per level, counts balloons and sets habitat
 * levels. CalculateProgress turns each category into a fraction of its fixed weight and sums them,
 * while the Get methods expose the raw counts behind each category. Setup must run before any
 * other public call, since the task list, star map and config are only assigned there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ProgressCalculator : IProgressCalculator
{

    /// <summary>
    /// The category weights add up to 1.00, so the summed score is a fraction that
    /// CalculateProgress scales to an integer percentage.
    /// </summary>
    private const float WEIGHT_LEVELSTAGE   = 0.50f;
    private const float WEIGHT_STARS        = 0.15f;
    private const float WEIGHT_COMPANIONS   = 0.10f;
    private const float WEIGHT_BALLOONS     = 0.05f;
    private const float WEIGHT_BRIDGES      = 0.05f;
    private const float WEIGHT_HABITATS     = 0.15f;

    /// <summary>
    /// Denominators for the star and habitat fractions: each level counts for three stars and each
    /// habitat for three upgrade levels.
    /// </summary>
    private const int MAX_STARS_PER_LEVEL   = 3;
    private const int MAX_HABITAT_LEVEL     = 3;
    
    private List<IProgressTask> _tasks;
    /// <summary>
    /// Stars per won level, keyed by level id; a repeated id overwrites the earlier value instead
    /// of adding to it.
    /// </summary>
    private Dictionary<string, int> _stars;
    /// <summary>
    /// The total is the number of level nodes whose rewards contain ItemM, and the collected count
    /// grows by one for each won level of that kind.
    /// </summary>
    private int _collectedBalloons;
    private int _totalBalloons;
    private IWorldConfig _worldConfig;

    public ProgressCalculator()
    {
    }

    /// <summary>
    /// Calling Setup again discards the earlier tasks, stars and balloon counts and rebuilds them
    /// from the new config and state.
    /// </summary>
    public void Setup(IWorldConfig config, PlayerState playerState)
    {
        GenerateTasks(config);
        UpdateWithPlayerState(playerState);
    }

    public int CalculateProgress()
    {
        var levelStagesScore            = CalculateLevelStagesCompletion();
        var starsScore                  = CalculateStarsCompletion();
        var freeCompanionsScore         = CalculateCompanionScore();
        var collectedBalloonsScore      = CalculateBalloonScore();
        var builtBridgesScore           = CalculateBridgeScore();
        var habitatScore                = CalculateHabitatScore();

        // Example: 10 levels with 4 won (0.5*4/10 = 0.20) and 12 stars (0.15*12/30 = 0.06), with
        // every other category empty or at zero, gives 0.26, which is returned as 26.
        var progress                    = levelStagesScore + starsScore + freeCompanionsScore + collectedBalloonsScore + builtBridgesScore + habitatScore;

        // Math.Round rounds halves to even by default, so a progress of 0.125 becomes 12 rather
        // than 13.
        return (int) Math.Round(100 * progress);
    }

    public void GetStarProgression(out int starsEarned, out int starsTotal)
    {
        starsEarned = _stars.Sum(star => star.Value);
        // The total assumes three stars for every level task, so unplayed levels count toward it
        // too.
        starsTotal  = AllFinishLevelStageTasks.Count * MAX_STARS_PER_LEVEL;
    }

    public void GetBridgeProgression(out int bridgesBuilt, out int totalBridges)
    {
        bridgesBuilt    = AllBuildBridgeTasks.Count(t => t.IsFinished);
        totalBridges    = AllBuildBridgeTasks.Count;
    }

    public void GetLevelProgresion(out int levelsFinished, out int totalLevels)
    {
        levelsFinished  = AllFinishLevelStageTasks.Count(t => t.IsFinished);
        totalLevels     = AllFinishLevelStageTasks.Count;
    }


    public void GetBalloonProgression(out int balloonsCollected, out int totalBalloons)
    {
        balloonsCollected   = _collectedBalloons;
        // The total is recounted from the config rather than read from the cached _totalBalloons.
        totalBalloons       = CalculateTotalBalloons();
    }

    public Dictionary<string,bool> GetCompanionProgression()
    {
        return AllFreeCompanionTasks.ToDictionary(task => task.Id, task => task.IsFinished);
    }

    public Dictionary<string, int> GetHabitatProgression()
    {
        // Maps each habitat id to its current upgrade level, which stays 0 when the player state
        // gave it no level.
        return AllUpgradeHabitatTasks.ToDictionary(task => task.Id, task => task.Level);
    }

    private void GenerateTasks(IWorldConfig worldConfig)
    {
        // The config must be stored first, because CalculateTotalBalloons and the task generators
        // all read _worldConfig.
        _worldConfig    = worldConfig;
        _stars          = new Dictionary<string, int>();
        _totalBalloons  = CalculateTotalBalloons();
        _collectedBalloons = 0;

        _tasks          = GenerateTasksFromWorldConfig();

    }

    
    private void FinishLevelStage(string levelId, int stars)
    {
        // Ids missing from the config are skipped, so they record no stars and no balloon.
        if (!_worldConfig.nodes.ContainsKey(levelId)){
            return;
        }

        FinishTask(levelId);
        _stars[levelId] = stars;
        CollectBalloon(levelId);
    }

    private void FreeCompanion(string companionId)
    {
        FinishTask(companionId);
    }

    private void BuildBridge(string bridgeId)
    {
        FinishTask(bridgeId);
    }

    private void UpgradeHabitat(string habitatId, int level)
    {
        // Habitat ids match case-insensitively here, whereas FinishTask compares ids exactly; an
        // unknown id is ignored.
        var task    = AllUpgradeHabitatTasks.FirstOrDefault(x => x.Id.EqualsIgnoreCase(habitatId));
        if (task != null) {
            task.Level  = level;
        }
    }

    private void UpdateWithPlayerState(PlayerState playerState)
    {
        UpdateFinishedLevelTasks(playerState);
        UpdateFreedCompanionTasks(playerState);
        UpdateBuildBridgeTasks(playerState);
        UpdateUpgradeHabitatTasks(playerState);

    }

    private void UpdateUpgradeHabitatTasks(PlayerState playerState)
    {
        foreach (var habitat in playerState.habitatNodeStates)
        {
            var upgradeLevel    = habitat.Value.upgradeLevel;
            // Setting levels 1 up to upgradeLevel leaves the task at upgradeLevel; a level of 0 or
            // less makes no call and keeps the task at 0.
            for (int i = 1; i<= upgradeLevel; i++) {
                UpgradeHabitat(habitat.Key, i);
            }
        }
    }

    private void UpdateBuildBridgeTasks(PlayerState playerState)
    {
        foreach (var bridge in playerState.bridgeNodeStates)
        {
            // Bridges absent from the config are skipped before the cast to BridgeNode.
            if (!_worldConfig.nodes.ContainsKey(bridge.Key)){
                continue;
            }

            if (bridge.Value.current == TimerNodeState.States.Finished) {
                var bridgeConfig    = (BridgeNode) _worldConfig.nodes[bridge.Key];
                // The task id is the node's nodeId, matching how GenerateBuildBridgeTasks names
                // bridge tasks.
                BuildBridge(bridgeConfig.nodeId);
            }
        }
    }

    private void UpdateFreedCompanionTasks(PlayerState playerState)
    {
        foreach (var companion in playerState.companionNodeStates)
        {
            // Companion ids are not checked against the config; FinishTask ignores any id without
            // a task.
            if (companion.Value.current == TimerNodeState.States.Finished) {
                FreeCompanion(companion.Key);
            }
        }
    }

    private void UpdateFinishedLevelTasks(PlayerState playerState)
    {
        foreach (var level in playerState.levelNodeStates)
        {
            // Only won levels count, and their mastery value becomes that level's star count.
            if (level.Value.current == LevelNodeState.States.Won) {
                FinishLevelStage(level.Key, level.Value.mastery);
            }
        }
    }

    private void FinishTask( string taskId)
    {
        // The first task of any type whose id matches exactly is marked finished; no match does
        // nothing.
        var path    = _tasks.FirstOrDefault(t => t.Id == taskId);
        if (path == null) { return; }
        path.IsFinished = true;
    }

    private List<IProgressTask> GenerateTasksFromWorldConfig()
    {
        var levelStageTasks     = GenerateLevelTasks();
        var companionTasks      = GenerateCompanionTasks();
        var habitatTasks        = GenerateHabitatTasks();
        var buildBrigdeTasks     = GenerateBuildBridgeTasks();

        // The order of the concatenated list does not affect scoring, because each category is
        // filtered back out by type.
        return levelStageTasks.Concat(companionTasks).Concat(habitatTasks).Concat(buildBrigdeTasks).ToList();
    }

    private List<IProgressTask> GenerateLevelTasks()
    {
        var tasks       = new List<IProgressTask>();
        foreach (var node in _worldConfig.nodes)
        {
            if (node.Value.type != WorldNodeType.LevelNode) {
                continue;
            }

            var task    = new FinishLevelStageTask(node.Key);
            tasks.Add(task);
        }
        return tasks;
    }

    private List<IProgressTask> GenerateCompanionTasks()
    {
        var tasks   = new List<IProgressTask>();
        
        foreach (var node in _worldConfig.nodes)
        {
            if (node.Value.type != WorldNodeType.CompanionNode) {
                continue;
            }

            var task    = new FreeCompanionTask(node.Key);
            tasks.Add(task);
        }

        return tasks;
    }

    private List<IProgressTask> GenerateHabitatTasks()
    {
        var tasks   = new List<IProgressTask>();
        
        foreach (var node in _worldConfig.nodes)
        {
            if (node.Value.type != WorldNodeType.HabitatNode) {
                continue;
            }

            var task    = new HabitatProgressTask(node.Key, MAX_HABITAT_LEVEL);
            tasks.Add(task);
        }

        return tasks;
    }

    private List<IProgressTask> GenerateBuildBridgeTasks()
    {
        var tasks   = new List<IProgressTask>();
        // Bridges are picked by node class rather than by the type field, and their tasks use
        // nodeId instead of the dictionary key.
        var bridges = _worldConfig.nodes.Where(x => x.Value is BridgeNode).ToList();
        foreach(var bridge in bridges)
        {
            var task    = new BuildBridgeTask(bridge.Value.nodeId);
            tasks.Add(task);
        }
        return tasks;
    }

    private float CalculateBridgeScore()
    {
        // Each score returns 0 for an empty category, which avoids dividing by zero; that
        // category's weight is then simply never added.
        if (AllBuildBridgeTasks.Count == 0) {
            return 0;
        }
        var finished    = AllBuildBridgeTasks.Count(t => t.IsFinished);

        return WEIGHT_BRIDGES * finished / AllBuildBridgeTasks.Count;
    }

    private float CalculateCompanionScore()
    {
        if (AllFreeCompanionTasks.Count == 0) {
            return 0;
        }
        var finished    = AllFreeCompanionTasks.Count(t => t.IsFinished);

        return WEIGHT_COMPANIONS * finished / AllFreeCompanionTasks.Count;
    }

    private float CalculateStarsCompletion()
    {
        if (AllFinishLevelStageTasks.Count == 0) { return 0; }

        // Only won levels have entries. For example, 4 levels and 6 stars give 0.15*6/12 = 0.075.
        var achievedStars   = _stars.Sum(star => star.Value);

        return WEIGHT_STARS * achievedStars / (AllFinishLevelStageTasks.Count * MAX_STARS_PER_LEVEL);
    }

    private float CalculateLevelStagesCompletion()
    {
        var levelStages  = AllFinishLevelStageTasks.Count;
        if (levelStages == 0) { return 0; }
        var finished    = AllFinishLevelStageTasks.Count(t => t.IsFinished);

        const float weight  = WEIGHT_LEVELSTAGE;
        return weight * finished / levelStages;
    }

    private float CalculateHabitatScore()
    {
        if (AllUpgradeHabitatTasks.Count == 0) { return 0; }
        var totalUpgradeCount   = 0;
        // Partial upgrades count. For example, 2 habitats at levels 3 and 1 give 0.15*4/6 = 0.10.
        AllUpgradeHabitatTasks.ForEach(x => totalUpgradeCount += x.Level);

        return WEIGHT_HABITATS * totalUpgradeCount / (AllUpgradeHabitatTasks.Count * MAX_HABITAT_LEVEL);
    }

    private float CalculateBalloonScore()
    {
        if (_totalBalloons == 0) { return 0; }
        // For example, 2 of 8 balloons give 0.05*2/8 = 0.0125.
        return WEIGHT_BALLOONS * _collectedBalloons / _totalBalloons;
    }

    private int CalculateTotalBalloons()
    {
        var total               = 0;
        foreach (var node in _worldConfig.nodes)
        {
            var levelNode       = node.Value as LevelNode;
            if (levelNode == null) { continue; }

            // Null rewards count as no balloon, and each qualifying level adds one.
            if (levelNode.rewards != null && levelNode.rewards.ContainsKey(ResourceType.ItemM))
                total++;
        }
        return total;
    }

    private void CollectBalloon(string levelId)
    {
        if (!_worldConfig.nodes.ContainsKey(levelId)) {
            return;
        }

        var levelNode = (LevelNode) _worldConfig.nodes[levelId];

        var hasBalloon = levelNode.rewards != null && levelNode.rewards.ContainsKey(ResourceType.ItemM);
        if(hasBalloon)
            _collectedBalloons++;
    }

    /// <summary>
    /// Each accessor filters _tasks and builds a fresh list on every read, so it reflects current
    /// task states but is recomputed on each use.
    /// </summary>
    private List<FinishLevelStageTask> AllFinishLevelStageTasks {
        get { return _tasks.OfType<FinishLevelStageTask>().ToList(); }
    }

    private List<FreeCompanionTask> AllFreeCompanionTasks {
        get { return _tasks.OfType<FreeCompanionTask>().ToList(); }
    }

    private List<BuildBridgeTask> AllBuildBridgeTasks {
        get { return _tasks.OfType<BuildBridgeTask>().ToList(); }
    }

    private List<HabitatProgressTask> AllUpgradeHabitatTasks {
        get { return _tasks.OfType<HabitatProgressTask>().ToList(); }
    }

}
