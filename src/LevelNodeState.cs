/*
 * Progress of one level node, kept in the player state: how far it is (States only ever move
 * forward, see NodeStateExtensions), the best score and the stars (mastery) reached.
 */
public class LevelNodeState
{
    public enum States
    {
        Locked,
        Unlocked,
        Won
    }

    public States current;
    public int score;
    public int mastery;

    public LevelNodeState()
    { }

    public LevelNodeState(LevelNodeState other)
    {
        current = other.current;
        score = other.score;
        mastery = other.mastery;
    }
}
