/*
 * Single meta-pool component for the current play session: its lifecycle state, level and node,
 * companions, result, next nodes, rewards, prior node state, seed and source.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class GameSessionComponent : IComponent
{
	public GameSessionState state;
	public Level level;
	public LevelNode levelNode;
	public CompanionType[] companions;
	public CompanionType[] trappedCompanions;
	public ObjectiveResult result;
	public string[] nextNodeIds;
	public Dictionary<ResourceType, int> rewards;
	public LevelNodeState previousLevelNodeState;
	public int seed;
	public GameSessionSourceEvent source;
}
