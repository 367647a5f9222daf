/*
 * Swaps a zone's mesh materials between locked and unlocked variants, depending on whether the
 * zone is discovered. Awake finds the material manager and gathers the renderers under the static
 * and locked-habitat roots. Start applies the current discovered state and then follows every new
 * DiscoveredZones entity. Materials change only when the discovered flag actually flips. The flag
 * starts false, so an undiscovered zone keeps its authored materials at start.
 */
using System;
using System.Collections.Generic;

using Entitas;

using NLog;

using UnityEngine;

public class ZoneController : MonoBehaviour
{
  public string zoneId;
  public Transform staticMeshesParent;
  public Transform lockedHabitatMeshes;

  private MeshRenderer[] _staticMeshRenderers;
  private MeshRenderer[] _habitatMeshRenderers;
  private MeshRenderer[] _levelNodeMeshRenderers;

  private MaterialManager _materialManager;

  /// <summary>
  /// Last applied state; SetDiscoveredState swaps materials only when the new value differs from
  /// it.
  /// </summary>
  public bool discovered;

  private void Awake()
  {
    GatherBaseElements();
  }

  private void Start()
  {
    // Without discovery data yet, the zone keeps its current look until the observer fires.
    Pool world = Pools.world;
    if (world.hasDiscoveredZones)
    {
      SetDiscoveredState(world.discoveredZones.IsDiscovered(zoneId));
    }

    // Reacts only when a DiscoveredZones entity is added, and rereads this zone's flag from that
    // entity.
    world.GetGroup(WorldMatcher.DiscoveredZones).AddObserver(this, GroupEventType.OnEntityAdded).OnChange += (e) =>
    {
      SetDiscoveredState(e.discoveredZones.IsDiscovered(zoneId));
    };
  }

  private void SetDiscoveredState(bool isDiscovered)
  {
    if (isDiscovered != discovered)
    {
      discovered = isDiscovered;
      if (discovered)
      {
        ShowDiscovered();
      }
      else
      {
        ShowUndiscovered();
      }
    }
  }

  private void ShowUndiscovered()
  {
    MatChange(true);
  }

  private void ShowDiscovered()
  {
    MatChange(false);
  }

  /// <summary>
  /// Copies each renderer's shared materials into a new array, replaces every non-null entry with
  /// the material manager's locked or unlocked version, and assigns the array back, which is what
  /// applies the change. Does nothing without a material manager or static renderers.
  /// </summary>
  private void MatChange(bool locked)
  {
    if (_materialManager != null && !(_staticMeshRenderers == null || _staticMeshRenderers.IsNullOrEmptyEnumerable()))
    {
      for (int i = 0; i < _staticMeshRenderers.Length; i++)
      {
        MeshRenderer mr = _staticMeshRenderers[i];

        Material[] sharedMaterials = new Material[mr.sharedMaterials.Length];
        for (int matNum = 0; matNum < sharedMaterials.Length; matNum++)
        {
          sharedMaterials[matNum] = mr.sharedMaterials[matNum];
        }

        for (int matNum = 0; matNum < sharedMaterials.Length; matNum++)
        {
          Material material = sharedMaterials[matNum];
          if (material)
          {
            Material newMat = _materialManager.GetMaterial(material, locked);
            sharedMaterials[matNum] = newMat;
          }
        }

        mr.sharedMaterials = sharedMaterials;
      }
    }
  }

  /// <summary>
  /// The material manager is looked up only if not yet set, and static renderers are gathered only
  /// while still null; a missing manager only logs a warning, and MatChange then does nothing.
  /// </summary>
  private void GatherBaseElements()
  {
    if (_materialManager == null)
    {
      _materialManager = FindObjectOfType<MaterialManager>();

      if (_materialManager == null)
      {
        Log.Warn("Couldn't find Materialmanager in scene, please create one");
      }
    }

    // Passing true includes inactive children, so path segments under hidden level nodes are
    // collected too.
    LevelNodeButton[] levelNodeObjects = gameObject.GetComponentsInChildren<LevelNodeButton>(true);
    if (levelNodeObjects != null && levelNodeObjects.Length > 0)
    {
      List<MeshRenderer> levelNodeMeshRenderers = new List<MeshRenderer>();
      for (int i = 0; i < levelNodeObjects.Length; i++)
      {
        LevelNodeButton levelNodeButton = levelNodeObjects[i];
        // Only direct children of each path root are checked for a MeshRenderer.
        for (int j = 0; j < levelNodeButton.pathMainSegRoot.transform.childCount; j++)
        {
          Transform segment = levelNodeButton.pathMainSegRoot.transform.GetChild(j);
          MeshRenderer mesh = segment.GetComponent<MeshRenderer>();
          if (mesh != null)
          {
            levelNodeMeshRenderers.Add(mesh);
          }
        }

        for (int j = 0; j < levelNodeButton.pathSideSegRoot.transform.childCount; j++)
        {
          Transform segmentSide = levelNodeButton.pathSideSegRoot.transform.GetChild(j);
          MeshRenderer mesh = segmentSide.GetComponent<MeshRenderer>();
          if (mesh != null)
          {
            levelNodeMeshRenderers.Add(mesh);
          }
        }
      }

      _levelNodeMeshRenderers = levelNodeMeshRenderers.ToArray();
    }
    else
    {
      Log.Warn("No levelnodes found");
    }

    if (_staticMeshRenderers == null)
    {
      if (staticMeshesParent != null)
      {
        _staticMeshRenderers = staticMeshesParent.gameObject.GetComponentsInChildren<MeshRenderer>();
        if (_staticMeshRenderers == null)
        {
          Log.Info("Couldn't find any static meshes under parent in Zone: " + name);
        }
        else
        {
          if (lockedHabitatMeshes != null)
          {
            // Locked habitat renderers are appended after the static ones, so MatChange swaps both
            // sets.
            _habitatMeshRenderers = lockedHabitatMeshes.gameObject.GetComponentsInChildren<MeshRenderer>();
            MeshRenderer[] combinedMeshrenderer = new MeshRenderer[_staticMeshRenderers.Length + _habitatMeshRenderers.Length];

            Array.Copy(_staticMeshRenderers, combinedMeshrenderer, _staticMeshRenderers.Length);
            Array.Copy(_habitatMeshRenderers, 0, combinedMeshrenderer, _staticMeshRenderers.Length, _habitatMeshRenderers.Length);

            _staticMeshRenderers = combinedMeshrenderer;
          }

          if (_levelNodeMeshRenderers != null && _levelNodeMeshRenderers.Length > 0)
          {
            MeshRenderer[] fullSegmentMeshRenderer = new MeshRenderer[_staticMeshRenderers.Length + _levelNodeMeshRenderers.Length];

            Array.Copy(_staticMeshRenderers, fullSegmentMeshRenderer, _staticMeshRenderers.Length);

            Array.Copy(_levelNodeMeshRenderers, 0, fullSegmentMeshRenderer, _staticMeshRenderers.Length, _levelNodeMeshRenderers.Length);
            _staticMeshRenderers = fullSegmentMeshRenderer;
          }
        }
      }
      else
      {
        Log.Warn("No Staticmesh parent found on Zone: " + name);
      }
    }
  }
}
