/*
 * Requests a change of one time group's time scale. The lerp runs to the target scale over
 * lerpDuration after delay seconds, and onFinished is then called with onFinishedArgs.
 */
using System;
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;

[Core]
public class LerpTimeScaleComponent : IComponent {
    public float delay;
    public float targetTimeScale;
    public float lerpDuration;
    public int timeGroup;
    public Action<object> onFinished;
    public object onFinishedArgs;
}
