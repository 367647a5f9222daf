/*
 * Meta-pool component that stores a LoadingScreenController reference on an entity.
 */
using Entitas;

[Meta]
public class ActiveLoadingScreenComponent : IComponent
{
    public LoadingScreenController controller;
}
