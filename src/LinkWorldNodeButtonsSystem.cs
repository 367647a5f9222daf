/*
 * Links a world scene's node buttons with the World pool's node entities by node id: the entity
 * gets the button as its WorldNodeButtonLink and the button gets its entity. Then each linked
 * button sets itself up from its node (Init). Buttons of no node of this world stay unlinked.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class LinkWorldNodeButtonsSystem : ISetPool, IInitializeSystem
{
	readonly GameObject _sceneRoot;
	Pool _pool;

	public LinkWorldNodeButtonsSystem(GameObject sceneRoot)
	{
		_sceneRoot = sceneRoot;
	}

	public void SetPool(Pool pool)
	{
		_pool = pool;
	}

	public void Initialize()
	{
		var nodeEntities = _pool.GetEntities().Where(e => e.GetWorldNode() != null).ToDictionary(e => e.GetWorldNode().nodeId);
		var linked = new List<WorldNodeButton>();
		foreach (var button in _sceneRoot.GetComponentsInChildren<WorldNodeButton>(true))
		{
			Entity entity;
			if (button.nodeId != null && nodeEntities.TryGetValue(button.nodeId, out entity))
			{
				entity.AddWorldNodeButtonLink(button);
				button.SetEntity(entity);
				linked.Add(button);
			}
		}
		linked.ForEach(button => button.Init());
	}
}
