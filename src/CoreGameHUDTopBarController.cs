/*
 * Holds the score, moves and objective panels of the HUD.
 */
using UnityEngine;

public class CoreGameHUDTopBarController : UIScreen {
    public ScoreController scorePanel;
    public MovesPanel movesPanel;
    public ObjectiveHUDController objectiveHud;
}
