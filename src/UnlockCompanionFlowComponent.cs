/*
 * Single world-pool entity requesting the companion unlock sequence for a node, with its message
 * lines and which sliders to open afterwards.
 */
using Entitas.CodeGenerator;
using Entitas;
using UnityEngine;

[World, SingleEntity]
public class UnlockCompanionFlowComponent : IComponent
{
    public string companionNodeId;
    public string[] unlockMessage;
    public bool showCompanionSlider;
    public bool showMissionSlider;
}
