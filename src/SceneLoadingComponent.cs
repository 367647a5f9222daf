/*
 * Single meta component naming the scene that the loading screen is for.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class SceneLoadingComponent : IComponent
{
	public string newSceneName;
}
