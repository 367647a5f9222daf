/*
 * Core component holding a super gem's type, which eaters record when eating.
 */
using Entitas;
using Alsanor.Unity;

[Core]
public class SuperGemComponent : IComponent
{
	public SuperGemType type;
}
