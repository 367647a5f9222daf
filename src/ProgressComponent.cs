/*
 * Entitas component carrying a single float progress value.
 */
using Entitas;

[Meta]
public class ProgressComponent : IComponent{

    public float value;

    public ProgressComponent() { }
}
