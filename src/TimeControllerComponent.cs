/*
 * Pairs a time controller with the number of the time group it belongs to.
 */
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class TimeControllerComponent : IComponent {
    public ITimeController timeController;
    public int timeGroup;
}
