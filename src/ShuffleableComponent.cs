/*
 * Flag component; with no CompanionGem, GameBoardShuffler may swap its entity.
 */
using Entitas;

[Core]
public class ShuffleableComponent : IComponent
{
}
