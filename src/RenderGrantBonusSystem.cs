/*
 * Reacts to bonus action components added to entities that also carry a bonus. For the first
 * GrantBonus entity in a batch, it loads the grant bonus screen with that bonus's type and value,
 * then destroys the entity when the screen closes.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class RenderGrantBonusSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem, IEnsureComponents
{
	Pool _metaPool;
	public TriggerOnEvent trigger { get { return MetaMatcher.BonusAction.OnEntityAdded(); } }

    /// <summary>
    /// Entities that lost their bonus component before execution are filtered out.
    /// </summary>
    public IMatcher ensureComponents { get { return MetaMatcher.Bonus; } }

    public void SetPool(Pool metaPool)
	{
        _metaPool = metaPool;
    }

    public void Execute(List<Entity> entities)
	{
        // Only the first GrantBonus entity in each batch opens a screen; any others in the same
        // batch are left as they are.
        var bonusEntity = entities.FirstOrDefault(e => e.bonusAction.type == BonusActionType.GrantBonus);
		if (bonusEntity != null) {
            var ctrl = UIScreenLoader.Load<GrantBonusScreenController>(
                "Generated/UIScreens/GrantBonusScreen",
                UIScreenOptions.Default);

            ctrl.Setup(bonusEntity.bonus.type, bonusEntity.bonus.value);
            ctrl.onClose += () =>
            {
                if (bonusEntity != null)
                {
                    _metaPool.DestroyEntity(bonusEntity);
                }
            };
        }
    }
}
