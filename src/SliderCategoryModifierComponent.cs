/*
 * Requests visibility and interactivity for a slider category index, with an optional tab-handler
 * override.
 */
using System;
using Entitas;

[World]
public class SliderCategoryModifierComponent : IComponent
{
    public const int ALL_PANELS = -1;

    public int categoryIndex;
    public bool visible;
    public bool interactable;

    public Action<int> overrideTabHandler;
}
