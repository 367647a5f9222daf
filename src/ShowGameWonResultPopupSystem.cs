/*
 * Runs the game-won popup step of the world map animation sequence. When a game session exists and
 * its level was won, the step opens the won popup unless suppression applies. Every other case
 * calls ProcessAnimationState for this step at once.
 */
using System.Linq;
using Entitas;
using Alsanor.UnityFramework;

public class ShowGameWonResultPopupSystem : AWorldMapAnimationStepSystem
{
    readonly Pool _metaPool;

    Pool _worldPool;
    /// <summary>
    /// These are level node ids for which a first win shows no popup.
    /// </summary>
    readonly string[] _suppressDisplayingForLevels;

    public ShowGameWonResultPopupSystem(Pool metaPool, string[] suppressDisplayingForLevels) : base(metaPool)
    {
        _suppressDisplayingForLevels = suppressDisplayingForLevels;
        _metaPool = metaPool;
    }

    public override WorldMapAnimationState animationStep => WorldMapAnimationState.ShowGameWonPopup;

    public override void Execute()
    {
        if (_metaPool.hasGameSession)
        {
            GameSessionComponent gameSessionComponent = _metaPool.gameSession;

            bool currentLevelWon = gameSessionComponent.result.outcome == Outcome.Won;
            bool previouslyWon = gameSessionComponent.previousLevelNodeState.current == LevelNodeState.States.Won;
            // For example, a first win on a listed level skips the popup, while winning that level
            // again after an earlier win still shows it.
            bool suppressPopupForLevel = _suppressDisplayingForLevels.Contains(gameSessionComponent.levelNode.nodeId);

            //If current level is won and 
            //1. previously already won: show popup
            //2. not previously won but not suppressed: show popup
            if (currentLevelWon && (previouslyWon || (!previouslyWon && !suppressPopupForLevel)))
                ShowGameWonPopup();
            else
                ProcessAnimationState(WorldMapAnimationState.ShowGameWonPopup);
        }
        else
            ProcessAnimationState(WorldMapAnimationState.ShowGameWonPopup);
    }

    void ShowGameWonPopup()
    {
        UIScreen screen = UIScreenLoader.Load("Generated/UIScreens/GameResultPopupWon");
        // The step is handed on only when the popup closes, so the sequence does not move past it
        // while the popup is open.
        screen.onClose += () => ProcessAnimationState(WorldMapAnimationState.ShowGameWonPopup);
    }
}
