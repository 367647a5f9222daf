/*
 * Running cascade totals written by CascadeStatisticsSystem; CelebrationSystem compares them with
 * thresholds to decide whether to celebrate.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core, SingleEntity]
public class CascadeStatisticsComponent : IComponent
{
    public int cascadeLength;

    public int numberOfMatches;

    public int numberOfActivatedSuperGems;

    public int numberOfActivatedCompanionGems;

    public bool hasSuperGemCombination;
}
