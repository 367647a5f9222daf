/*
 * Single meta-pool component holding the list of finished world ids.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class FinishedWorldsComponent : IComponent
{
	public List<string> list;
}
