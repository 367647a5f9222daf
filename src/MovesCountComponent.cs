/*
 * Single-entity Core component with the move limit and the moves made, plus pool helpers that read
 * it; CountMovesSystem sets and updates it.
 */
using Entitas;
using Entitas.CodeGenerator;


[Core, SingleEntity]
public class MovesCountComponent : IComponent
{
    public int max;
    public int made;
}

public static class MovesCountComponentExtensions
{
    public static int MovesLeft(this Pool pool)
    {
        MovesCountComponent movesCount = pool.movesCount;
        return movesCount.max - movesCount.made;
    }

    public static bool HasNoMovesLeft(this Pool pool)
    {
        // Uses <= so an overshoot counts too: max 20 and made 22 give -2.
        return (MovesLeft(pool) <= 0);
    }

    public static bool HasUserMoved(this Pool pool)
    {
        MovesCountComponent movesCount = pool.movesCount;
        return (movesCount.made > 0);
    }
}
