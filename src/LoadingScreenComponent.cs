/*
 * Single meta-pool component that holds the loading screen controller.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class LoadingScreenComponent : IComponent
{
	public LoadingScreenController controller;
}
