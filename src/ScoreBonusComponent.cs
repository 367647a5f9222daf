/*
 * Single-entity component carrying the two values RenderScoreBonusSystem shows on the score bonus
 * screen.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class ScoreBonusComponent : IComponent
{
    public int bonusValue;
    public int additionalScoreValue;
}
