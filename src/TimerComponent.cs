/*
 * Entitas component, in the Core and World pools, holding a time that UpdateTimerSystem counts
 * down toward zero.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, World]
public class TimerComponent: IComponent
{
    public float time;
}
