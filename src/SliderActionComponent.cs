/*
 * Describes a slider request: the tab index, whether to open, and a tiny-slider configuration
 * holding a scroll position and height.
 */
using Entitas;

[World]
public class SliderActionComponent : IComponent
{
    public int tabIndex;
    public bool open;
    public TinySliderConfiguration tinySlider;
}

public class TinySliderConfiguration
{
    public float scrollPosition;
    public float height;

    public TinySliderConfiguration(float scrollPosition, float height)
    {
        this.scrollPosition = scrollPosition;
        this.height = height;
    }
}
