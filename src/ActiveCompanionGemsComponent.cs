/*
 * Single pool-wide tally of activated companion gems, counted per companion type.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Core, SingleEntity]
public class ActiveCompanionGemsComponent : IComponent
{
    public Dictionary<CompanionType, int> attackCountPerType;
}
