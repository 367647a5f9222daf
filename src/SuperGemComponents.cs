/*
 * Core components: a barrier tag that stops lasers, a line orientation flag, and a color.
 */
using Entitas;

[Core]
public class LineRemoverBarrierComponent : IComponent
{

}

[Core]
public class LineRemoverComponent : IComponent
{
    public bool isVertical;
}

[Core]
public class RemoveColorComponent : IComponent
{
    public int color;
}
