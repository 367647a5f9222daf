/*
 * Shows and hides map objects once progress conditions hold. In Awake, each WorldMapUnlockSet is
 * set up with the controller's two shared lists. It then hides its enable objects and observes the
 * world-pool groups its condition types depend on. It rechecks all its conditions whenever one of
 * those groups gains or loses an entity. Sets never call SetActive themselves; they only move
 * objects between the to-activate and to-deactivate lists, and LateUpdate applies and empties both
 * lists once per frame. When every condition holds, a set destroys its observers and stops
 * reacting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Entitas;

using UnityEngine;

public class WorldMapStateController : MonoBehaviour
{
  public WorldMapUnlockSet[] unlockSets;

  /// <summary>
  /// These seed the shared lists, so an unlock set's Setup may move an object from one list to the
  /// other before the first LateUpdate.
  /// </summary>
  public GameObject[] enableOnStart;
  public GameObject[] disableOnStart;

  private List<GameObject> _gameObjectsToActivate;
  private List<GameObject> _gameObjectsToDeactivate;

  public void Awake()
  {
    _gameObjectsToActivate = enableOnStart.ToList();
    _gameObjectsToDeactivate = disableOnStart.ToList();

    foreach (WorldMapUnlockSet set in unlockSets)
    {
      set.Setup(this, _gameObjectsToActivate, _gameObjectsToDeactivate);
    }
  }

  /// <summary>
  /// Requests are applied once per frame, after Update, and both lists are emptied so that each
  /// request is carried out only once.
  /// </summary>
  public void LateUpdate()
  {
    foreach (GameObject go in _gameObjectsToActivate)
    {
      go.SetActive(true);
    }
    _gameObjectsToActivate.Clear();

    foreach (GameObject go in _gameObjectsToDeactivate)
    {
      go.SetActive(false);
    }
    _gameObjectsToDeactivate.Clear();
  }
}

/// <summary>
/// One rule: when all conditionTypes hold for the single conditionValue, enableGameObjects are
/// shown and disableGameObjects are hidden. The value is read as a zone id or a node id, depending
/// on the condition type.
/// </summary>
[Serializable]
public class WorldMapUnlockSet
{
  public string conditionValue;
  public string discription;
  public UnlockConditionType[] conditionTypes;
  public GameObject[] enableGameObjects;
  public GameObject[] disableGameObjects;

  /// <summary>
  /// Created in Setup and set to null once the set unlocks, after which no further rechecks arrive.
  /// </summary>
  private List<GroupObserverBehaviour> _observers;

  private List<GameObject> _gameObjectsToActivate;
  private List<GameObject> _gameObjectsToDeactivate;

  /// <summary>
  /// Must run before UpdateUnlocks or the activate methods, which use the shared lists. Enable
  /// objects are queued for hiding first; if the conditions already hold, UpdateUnlocks moves them
  /// to the activate list, so they end up shown.
  /// </summary>
  public void Setup(Component component, List<GameObject> gameObjectsToActivateList, List<GameObject> gameObjectsToDeactivateList)
  {
    _gameObjectsToActivate = gameObjectsToActivateList;
    _gameObjectsToDeactivate = gameObjectsToDeactivateList;

    foreach (GameObject go in enableGameObjects)
    {
      if (go)
      {
        DeactivateGameObject(go);
      }
    }

    _observers = new List<GroupObserverBehaviour>();

    foreach (UnlockConditionType type in conditionTypes)
    {
      AddObserver(type, component);
    }

    UpdateUnlocks();
  }

  public void AddObserver(UnlockConditionType type, Component component)
  {
    Pool world = Pools.world;
    switch (type)
    {
      case UnlockConditionType.UnlockedZone:
        AddMatchers(world, component, _observers, WorldMatcher.DiscoveredZones);
        break;
      case UnlockConditionType.LevelWon:
        AddMatchers(world, component, _observers, WorldMatcher.LevelNodeState, WorldMatcher.PreviousLevelNodeState);
        break;
      case UnlockConditionType.AllZoneLevelsWon:
        AddMatchers(world, component, _observers, WorldMatcher.LevelNodeState, WorldMatcher.PreviousLevelNodeState);
        break;
      case UnlockConditionType.AllZoneCompanionNodesFinished:
        AddMatchers(world, component, _observers, WorldMatcher.BridgeNode, WorldMatcher.TimerNodeState, WorldMatcher.PreviousTimerNodeState);
        break;
      case UnlockConditionType.AllZoneHabitatNodesFinishedOnce:
        AddMatchers(world, component, _observers, WorldMatcher.HabitatNodeState, WorldMatcher.PreviousHabitatNodeState);
        break;
    }
  }

  /// <summary>
  /// One observer per matcher; any entity added to or removed from that group triggers a full
  /// recheck of every condition.
  /// </summary>
  private void AddMatchers(Pool pool, Component component, List<GroupObserverBehaviour> observersList, params IMatcher[] matchers)
  {
    foreach (IMatcher matcher in matchers)
    {
      GroupObserverBehaviour observer = pool.GetGroup(matcher).AddObserver(component, GroupEventType.OnEntityAddedOrRemoved);
      observersList.Add(observer);
      observer.OnChange += (e) =>
      {
        UpdateUnlocks();
      };
    }
  }

  /// <summary>
  /// Every condition must hold; with an empty conditionTypes array, All returns true, so the set
  /// unlocks at once during Setup.
  /// </summary>
  public void UpdateUnlocks()
  {
    if (conditionTypes.All(t => CheckCondition(t, conditionValue)))
    {
      foreach (GameObject go in enableGameObjects)
      {
        if (go)
        {
          ActivateGameObject(go);
        }
      }

      foreach (GameObject go in disableGameObjects)
      {
        if (go)
        {
          DeactivateGameObject(go);
        }
      }

      if (_observers != null)
      {
        for (int i = _observers.Count - 1; i >= 0; i--)
        {
          UnityEngine.Object.Destroy(_observers[i]);
        }

        _observers = null;
      }
    }
  }

  /// <summary>
  /// Unknown types return false, which keeps the set locked.
  /// </summary>
  public bool CheckCondition(UnlockConditionType type, string value)
  {
    Pool world = Pools.world;
    switch (type)
    {
      case UnlockConditionType.UnlockedZone:
        return world.discoveredZones.IsDiscovered(value);

      case UnlockConditionType.LevelWon:
        // find node with config id = value
        Entity levelNodeEntity = world.GetEntities(WorldMatcher.LevelNodeState).FirstOrDefault(e => e.levelNode.instance.nodeId == value);
        // A level counts as won only when its current state and, if present, its previous state
        // are both Won.
        return levelNodeEntity != null &&
          (!levelNodeEntity.hasPreviousLevelNodeState || levelNodeEntity.previousLevelNodeState.nodeState.current == LevelNodeState.States.Won) &&
          levelNodeEntity.levelNodeState.nodeState.current == LevelNodeState.States.Won;

      case UnlockConditionType.AllZoneLevelsWon:
        // get all nodes with zone id = value
        IEnumerable<Entity> levelNodes = world.GetEntities(WorldMatcher.LevelNode).Where(e => e.levelNode.instance.zoneId == value);
        // All over an empty sequence is true, so a zone with no level nodes satisfies this
        // condition.
        return levelNodes.All(e => (!e.hasPreviousLevelNodeState || e.previousLevelNodeState.nodeState.current == LevelNodeState.States.Won) && e.levelNodeState.nodeState.current == LevelNodeState.States.Won);

      case UnlockConditionType.AllZoneCompanionNodesFinished:
        // get all bridge nodes with zone id = value
        IEnumerable<Entity> bridgeNodes = world.GetEntities(WorldMatcher.CompanionNode).Where(e => e.companionNode.instance.zoneId == value);
        return bridgeNodes.All(e => (!e.hasPreviousTimerNodeState || e.previousTimerNodeState.state == TimerNodeState.States.Finished) && e.timerNodeState.nodeState.current == TimerNodeState.States.Finished);

      case UnlockConditionType.AllZoneHabitatNodesFinishedOnce:
        // get all habitat nodes with zone id = value
        IEnumerable<Entity> habitatNodes = world.GetEntities(WorldMatcher.HabitatNode).Where(e => e.habitatNode.instance.zoneId == value);
        // Example: a habitat node at upgradeLevel 0 keeps the set locked, whatever its state.
        return habitatNodes.All(e => (!e.hasPreviousHabitatNodeState || e.previousHabitatNodeState.nodeState.current != HabitatNodeState.States.Locked) && e.habitatNodeState.nodeState.current != HabitatNodeState.States.Locked && e.habitatNodeState.nodeState.upgradeLevel > 0);

      default: return false;
    }
  }

  /// <summary>
  /// Keeps the object in only one of the shared lists, so the newest request replaces an opposite
  /// one made earlier in the same frame.
  /// </summary>
  public void ActivateGameObject(GameObject go)
  {
    if (_gameObjectsToDeactivate.Contains(go))
    {
      _gameObjectsToDeactivate.Remove(go);
    }

    _gameObjectsToActivate.AddIfNotAlreadyPresent(go);
  }

  public void DeactivateGameObject(GameObject go)
  {
    if (_gameObjectsToActivate.Contains(go))
    {
      _gameObjectsToActivate.Remove(go);
    }

    _gameObjectsToDeactivate.AddIfNotAlreadyPresent(go);
  }
}
