/*
 * Asks AddSuperGemEaterViewControllerSystem to give the entity a super gem eater view.
 */
using Entitas;

[Core]
public class SuperGemEaterViewControllerInfoComponent : IComponent
{
}
