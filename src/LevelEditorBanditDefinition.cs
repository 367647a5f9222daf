/*
 * Keeps the base bandit setup but clears its view flag and shows the editor sprite for its health.
 */
using Entitas;
public class LevelEditorBanditDefinition : BanditDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);

		entity.isBanditViewControllerInfo = false;

		// Drawn above the editor's gem sprites, which use sorting order 0, so a carried piece does not hide it.
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo(string.Format(ResLevelEditor.banditFormat, entity.health.value), 5));
	}

	#endregion
}
