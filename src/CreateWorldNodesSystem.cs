/*
 * On initialize, walks every node in the world config and creates one world-pool entity per node,
 * adding the component that matches the node's type field. The pool must be set through SetPool
 * before Initialize runs. Node types not listed in the switch get no entity.
 */
using Entitas;

public class CreateWorldNodesSystem : ISetPool, IInitializeSystem
{
    Pool _pool;
    readonly WorldConfig _worldConfig;

    public CreateWorldNodesSystem(WorldConfig worldConfig)
    {
        _worldConfig = worldConfig;
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Initialize()
    {
        foreach (var worldNode in _worldConfig.nodes.Values)
        {
            switch (worldNode.type)
            {
                case WorldNodeType.LevelNode:
                    // The cast relies on the type field matching the node's actual class; a
                    // mismatch throws InvalidCastException.
                    _pool.CreateEntity().AddLevelNode((LevelNode)worldNode);
                    break;
                case WorldNodeType.CompanionNode:
                    _pool.CreateEntity().AddCompanionNode((CompanionNode)worldNode);
                    break;
                case WorldNodeType.HabitatNode:
                    _pool.CreateEntity().AddHabitatNode((HabitatNode)worldNode);
                    break;
                case WorldNodeType.BridgeNode:
                    _pool.CreateEntity().AddBridgeNode((BridgeNode)worldNode);
                    break;
                case WorldNodeType.ExitNode:
                    _pool.CreateEntity().AddExitNode((ExitNode)worldNode);
                    break;
            }
        }
    }
}
