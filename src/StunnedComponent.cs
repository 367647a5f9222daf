/*
 * Remaining stun count; stunned bandits are left out of both bandit movement groups.
 */
using Entitas;
using UnityEngine.Scripting;

[Core]
public class StunnedComponent : IComponent {
	public int moves;
}
