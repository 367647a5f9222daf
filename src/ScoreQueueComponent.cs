/*
 * The running score totals that the display steps through.
 */
using System.Collections.Generic;
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class ScoreQueueComponent : IComponent {
	public Queue<int> queue;
}
