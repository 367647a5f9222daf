/*
 * Scatters decorative flowers around the level node this component sits on. InstantiateFlowers
 * makes sure a holder for spawn points exists under the node, destroys the flowers it spawned
 * before, and lets RandomizeFlowerPositions create or jitter the spawn points. It then clones one
 * randomly chosen asset at each point under a Flowers_Root object. The clones are kept in a
 * serialized array so the next call can remove them first.
 */
using UnityEngine;

[RequireComponent(typeof(LevelNodeButton))]
public class LevelNodeFlowerHandler : MonoBehaviour
{
  public GameObject[] flowerSpawnPositions;

  public GameObject flowersRootGo;
  public GameObject flowerSpawnPosParent;

  public int   averageFlowerPositionCount = 10;
  public float minRadiusFromNode          = 2;
  public float positionOffset             = 0.25f;

  [SerializeField]
  private GameObject[] _flowersSpawned;
  [SerializeField]
  private LevelNodeButton _parentNode;

  /// <summary>
  /// Unity calls this when the component is loaded or edited in the inspector, so the
  /// LevelNodeButton reference, which RequireComponent guarantees, is cached before any spawning
  /// runs.
  /// </summary>
  private void OnValidate()
  {
    GatherComponents();
  }

  public void GatherComponents()
  {
    if (_parentNode == null)
    {
      _parentNode = GetComponent<LevelNodeButton>();
    }
  }

  public void InstantiateFlowers(GameObject[] flowerAssets)
  {
    if (flowerSpawnPosParent == null)
    {
      flowerSpawnPosParent = new GameObject();
    }

    flowerSpawnPosParent.transform.position = this.transform.position;
    flowerSpawnPosParent.transform.parent   = this.transform;

    if (_parentNode != null)
    {
      flowerSpawnPosParent.name = _parentNode.nodeId + "_FlowerSpawnPositions";
    }
    else
    {
      flowerSpawnPosParent.name = "FlowerSpawnPositions";
    }

    // DestroyImmediate removes the old flowers at once, which also works outside play mode.
    if(_flowersSpawned != null && _flowersSpawned.Length > 0)
    {
      for (int i = 0; i < _flowersSpawned.Length; i++)
      {
        DestroyImmediate(_flowersSpawned[i]);
      }
    }

    RandomizeFlowerPositions();

    _flowersSpawned = new GameObject[flowerSpawnPositions.Length];

    if(flowersRootGo == null)
    {
      flowersRootGo = new GameObject();
      flowersRootGo.transform.position = this.transform.position;
      flowersRootGo.transform.parent = this.transform;
      flowersRootGo.name              = "Flowers_Root";
    }
    else
    {
      flowersRootGo.name = "Flowers_Root";
    }

    for (int i = 0; i < flowerSpawnPositions.Length; i++)
    {
      GameObject fAsset = null;

      // With int arguments, Random.Range excludes the upper bound, so any index from 0 to Length-1
      // can be picked; flowerAssets must hold at least one entry.
      fAsset = flowerAssets[UnityEngine.Random.Range(0, flowerAssets.Length)];

      // Clones get the identity rotation, not the spawn point's, and setting the parent afterwards
      // keeps their world position.
      fAsset = Instantiate(fAsset, flowerSpawnPositions[i].transform.position, Quaternion.identity) as GameObject;
      fAsset.transform.parent = flowersRootGo.transform;

      _flowersSpawned[i] = fAsset;
    }
  }

  public void RandomizeFlowerPositions()
  {
    // Spawn points are created only when none exist; flowerSpawnPosParent must already be set at
    // that point, which InstantiateFlowers ensures.
    if (flowerSpawnPositions == null || flowerSpawnPositions.Length == 0)
    {
      flowerSpawnPositions = new GameObject[averageFlowerPositionCount];

      for (int i = 0; i < flowerSpawnPositions.Length; i++)
      {
        GameObject pos          = new GameObject();
        Vector3    randompSpawn = RandomCirclePos(this.transform.position, minRadiusFromNode);

        if (_parentNode != null)
        {
          pos.name = _parentNode.nodeId + "_FlowerSpawnPosition_" + i;
        }
        else
        {
          pos.name = "FlowerSpawnPosition_" + i;
        }

        pos.transform.parent   = flowerSpawnPosParent.transform;
        pos.transform.position = randompSpawn;

        flowerSpawnPositions[i] = pos;
      }
    }

    // Every call nudges the existing points again by up to positionOffset on x and z, so repeated
    // calls add up: with 0.25, three calls can move a point up to 0.75 along each axis.
    for (int i = 0; i < flowerSpawnPositions.Length; i++)
    {
      Vector3 pos    = flowerSpawnPositions[i].transform.position;
      Vector3 newPos = new Vector3(pos.x + UnityEngine.Random.Range(-positionOffset, positionOffset), pos.y,
                                   pos.z + UnityEngine.Random.Range(-positionOffset, positionOffset));

      flowerSpawnPositions[i].transform.position = newPos;
    }
  }

  /// <summary>
  /// Returns a point exactly radius away from center on the horizontal plane, never inside the
  /// circle; angle 0 points along +z. Example: radius 2 and angle 90 give center plus (2, 0, 0).
  /// </summary>
  private Vector3 RandomCirclePos(Vector3 center, float radius)
  {
    var ang = UnityEngine.Random.value * 360;
    var pos = new Vector3
    {
      x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad),
      y = center.y,
      z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad)
    };

    return pos;
  }
}
