/*
 * The asset that describes the companions' attack animations: one description per companion type,
 * read by CompanionAttackAnimation to build an attack and by the attack tutorial to time it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompanionAttackAnimations : ScriptableObject
{
    public List<CompanionAttackAnimationDescription> animations = new List<CompanionAttackAnimationDescription>();
}
