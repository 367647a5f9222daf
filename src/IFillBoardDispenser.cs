/*
 * Applies board fill content to an entity at a grid position and returns a bool.
 */
using Entitas;

public interface IFillBoardDispenser
{
    bool Apply(Entity entity, IntVector2 pos);
}
