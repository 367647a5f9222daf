/*
 * Shuffle eligibility: an entity must be Shuffleable and have no CompanionGem.
 */
using Entitas;

public static class ShuffeableComponentExtension
{
    public static bool CanBeShuffled(this Entity e)
    {
        return e.isShuffleable && !e.hasCompanionGem;
    }
}
