/*
 * Lists the ids of the owner entities that currently block trickling for this entity.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class TrickleableDisabledComponent : IComponent {
    public List<int> ids;
}
