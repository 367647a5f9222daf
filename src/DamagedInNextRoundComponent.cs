/*
 * Tag for pending Delayed damage that blocks ApplyDamageSystem until it is cleared.
 */
using Entitas;

[Core]
public class DamagedInNextRoundComponent : IComponent {
}
