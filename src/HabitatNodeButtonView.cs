/*
 * Shows one visuals root per upgrade level. While an upgrade timer runs, the renderers of the
 * current and next level are painted with a shared construction material and hammers are spawned
 * at per-level points. Before painting, the renderers' shared materials are snapshotted into
 * fields (skipping renderers in the ignore list) so the finish step can restore them; Awake seeds
 * that snapshot from level 0. Finishing plays upgrade particles at once and celebration particles
 * after a delay. Show/hide requests are queued and applied in LateUpdate, so a later opposite
 * request in the same frame replaces an earlier one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Serialization;

// ReSharper disable once CheckNamespace
public class HabitatNodeButtonView : MonoBehaviour
{
    /// <summary>
    /// Supplies the construction material and the particle and hammer prefabs; the running, hammer
    /// and finish paths use it without a null check.
    /// </summary>
    public HabitatUpgradeVisuals habitatUpgradeVisuals;

    /// <summary>
    /// Indexed by level; UpdateUpgradeVisuals shows only the element at the given level and hides
    /// all others.
    /// </summary>
    public GameObject[]        upgradeVisualsParents;
    public GameObject          visualsPrefab;
    public Transform           dialogPivot;
    public Transform           celebrationParticlesSpawnPos;
    /// <summary>
    /// Its children are indexed by level, and each child's position is where that level's upgrade
    /// particles spawn.
    /// </summary>
    public Transform           upgradeParticlesSpawnPointParent;
    /// <summary>
    /// Its children are indexed by level; each level child's own children are hammer spawn points,
    /// and the first spawn point gets the delayed, turned hammer.
    /// </summary>
    public Transform           constructionHammerPositions;

    /// <summary>
    /// Written to startSize of every ParticleSystem found in the spawned upgrade particles.
    /// </summary>
    public float upgradeParticleScale    = 1;
    /// <summary>
    /// Seconds between the upgrade particles and the celebration particles.
    /// </summary>
    public float upgradeCelebrationDelay = 2.25f;
    
    public GameObject[] goolayer;

    /// <summary>
    /// Renderers skipped when snapshotting, so they keep their own material during construction and
    /// are never restored.
    /// </summary>
    public List<MeshRenderer> upgradeOutlineIgnore;

    /// <summary>
    /// Parallel by index to _curMeshRenderers; an entry is null for a skipped renderer, and both
    /// the paint and restore loops pass over null entries.
    /// </summary>
    private Material[][]    _curMaterialAssigments;
    private MeshRenderer[]  _curMeshRenderers;
    /// <summary>
    /// Slot 0 holds the delayed hammer and slot 1 the last immediately spawned one; both are
    /// destroyed at the start of each HammerSpawner call.
    /// </summary>
    private GameObject[]    _activeUpgradeHammers = new GameObject[2];
    private int             _hammerSpawnGeneration;

    /// <summary>
    /// Pending activations, applied and emptied every LateUpdate.
    /// </summary>
    private readonly List<GameObject> _gameObjectsToActivate   = new List<GameObject>();
    private readonly List<GameObject> _gameObjectsToDeactivate = new List<GameObject>();

    #region Unity Hooks

    private void OnValidate()
    {
    }

    private void Awake()
    {
        if (upgradeVisualsParents != null &&
            upgradeVisualsParents.Length > 0)
        {
            if (_curMeshRenderers   == null ||
                _curMaterialAssigments == null)
            {
                // The null check keeps a snapshot that is already stored; otherwise level 0's
                // materials become the first restore target.
                _curMaterialAssigments = CompareAgainstIgnore(upgradeVisualsParents[0], out _curMeshRenderers);
            }
        }
    }

    private void LateUpdate()
    {
        // Activations run before deactivations, but an object is never in both lists because each
        // queueing method removes it from the other.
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

    #endregion

    #region Properties

    /// <summary>
    /// Falls back to this object's own position when no pivot is assigned.
    /// </summary>
    public Vector3 dialogWorldPosition => dialogPivot != null ? dialogPivot.position : transform.position;

    #endregion

    #region Public Methods

    /// <summary>
    /// Example: with three parents and level 1, element 1 is queued for activation and elements 0
    /// and 2 for deactivation; a level outside the array hides every parent.
    /// </summary>
    public void UpdateUpgradeVisuals(int level)
    {
        for (int i = 0; i < upgradeVisualsParents.Length; i++)
        {
            if (i == level)
            {
                ActivateGameObject(upgradeVisualsParents[i]);
            }
            else
            {
                DeactivateGameObject(upgradeVisualsParents[i]);
            }
        }
    }

    /// <summary>
    /// With setOrigMat false, it snapshots and paints level and level + 1; with true, it restores
    /// the last stored snapshot. The hammers are refreshed either way. When the array is non-empty,
    /// level must be a valid index.
    /// </summary>
    public void ShowTimerRunningAnimation(int level, bool setOrigMat = false)
    {
        if (upgradeVisualsParents.Length > 0) 
        {
            if (upgradeVisualsParents[level] != null )
            {
                if (!setOrigMat)
                {
                    MeshRenderer[] meshesToSwitch = new MeshRenderer[0];
                    Material[][] meshMaterials = CompareAgainstIgnore(upgradeVisualsParents[level], out meshesToSwitch);

                    // The next level's renderers are switched as well when that level exists, so
                    // both stages show the construction material.
                    if ((level + 1) < upgradeVisualsParents.Length &&
                        upgradeVisualsParents[level + 1] != null)
                    {
                        MeshRenderer[] meshesToSwitchNext = new MeshRenderer[0];
                        Material[][] meshMaterialsNext = CompareAgainstIgnore(upgradeVisualsParents[level + 1], out meshesToSwitchNext);

                        // Example: 4 renderers at level and 3 at level + 1 give arrays of 7, with
                        // level's entries first, so materials stay aligned with their renderers by
                        // index.
                        MeshRenderer[] combinedMeshes = new MeshRenderer[meshesToSwitch.Length + meshesToSwitchNext.Length];
                        Material[][] combinedMats = new Material[meshMaterials.Length + meshMaterialsNext.Length][];

                        if (combinedMats.Length == combinedMeshes.Length)
                        {
                            Array.Copy(meshesToSwitch, 0, combinedMeshes, 0, meshesToSwitch.Length);
                            Array.Copy(meshesToSwitchNext, 0, combinedMeshes, meshesToSwitch.Length, meshesToSwitchNext.Length);

                            Array.Copy(meshMaterials, 0, combinedMats, 0, meshMaterials.Length);
                            Array.Copy(meshMaterialsNext, 0, combinedMats, meshMaterials.Length, meshMaterialsNext.Length);

                            meshesToSwitch = combinedMeshes;
                            meshMaterials = combinedMats;
                        }
                        else
                        {
                            Debug.LogWarning("Mesh and Material count doesn't match on Habitat: " + gameObject.name);
                        }
                    }

                    // Stored before painting, so the snapshot keeps the original materials that
                    // the restore branch applies later; an already painted set keeps the old one.
                    bool alreadyPainted = false;
                    for (int i = 0; i < meshMaterials.Length; i++)
                    {
                        if (meshMaterials[i] != null &&
                            Array.IndexOf(meshMaterials[i], habitatUpgradeVisuals.underConstructionMat) >= 0)
                        {
                            alreadyPainted = true;
                            break;
                        }
                    }

                    if (!alreadyPainted)
                    {
                        _curMeshRenderers = meshesToSwitch;
                        _curMaterialAssigments = meshMaterials;
                    }

                    for (int i = 0; i < meshMaterials.Length; i++)
                    {
                        Material[] curMats = meshMaterials[i];
                        Debug.Log("Current material = " + curMats);

                        // A null entry marks a skipped renderer, which keeps its material.
                        if (curMats != null &&
                            curMats.Length > 0)
                        {
                            MeshRenderer curRenderer = meshesToSwitch[i];
                            // Every slot of a multi-material renderer gets the construction
                            // material, so all submeshes change; a single-slot renderer only has
                            // sharedMaterial set.
                            if (curRenderer.sharedMaterials.Length > 1)
                            {
                                Material[] newMatsForRenderer = new Material[curRenderer.sharedMaterials.Length];
                                for (int j = 0; j < curRenderer.sharedMaterials.Length; j++)
                                {
                                    newMatsForRenderer[j] = habitatUpgradeVisuals.underConstructionMat;
                                }

                                curRenderer.sharedMaterials = newMatsForRenderer;
                            }
                            else
                            {
                                curRenderer.sharedMaterial = habitatUpgradeVisuals.underConstructionMat;
                            }

                        }
                    }
                }
                else
                {
                    // Restores whatever snapshot is stored, from the last painting or from Awake,
                    // whatever level is passed in.
                    if (_curMeshRenderers != null &&
                        _curMaterialAssigments != null && _curMeshRenderers.Length > 0 &&
                        _curMaterialAssigments.Length > 0)
                    {
                        SetOriginalMaterials(_curMeshRenderers, _curMaterialAssigments);
                    }
                    else
                    {
                        Debug.LogWarning("Could not set original materials for Habitat: " + gameObject.name + ", because of missing material and mesh assignment storeage");
                    }
                }

            }
        }

        // With setOrigMat true this only removes hammers.
        HammerSpawner(level, setOrigMat);
    }

    /// <summary>
    /// Removes the hammers it tracks, then, unless deleteOnly is set, spawns one hammer per spawn
    /// point under the level's child; nothing happens if there is no hammer prefab or the positions
    /// root has no children.
    /// </summary>
    private void HammerSpawner(int level, bool deleteOnly)
    {
        int spawnGeneration = ++_hammerSpawnGeneration;
        if (habitatUpgradeVisuals.upgradeHammers != null &&
            constructionHammerPositions.transform.childCount > 0)
        {
            Transform curParent = constructionHammerPositions.GetChild(level);

			// Hammers from the previous call are destroyed before anything new is spawned.
			for (int i = 0; i < _activeUpgradeHammers.Length; i++)
			{
				GameObject curHammer = _activeUpgradeHammers[i];
				if (curHammer != null)
				{
					Destroy(curHammer);
				}
			}

			for (int i = 0; i < curParent.childCount; i++)
			{
                Transform curSpawnPos = curParent.GetChild(i);
			    Transform children = curSpawnPos;
                for (int j = 0; j < children.childCount; j++)
				{
				    Transform curTransform = children.GetChild(j);
                    Destroy(curTransform.gameObject);
				}
			}

			if (deleteOnly == false)
			{
				for (int i = 0; i < curParent.childCount; i++)
				{
					Transform curSpawnPos = curParent.GetChild(i);

					// The first spawn point's hammer is created 0.5 s later through DelayHelper,
					// turned 180° about Y and stored in slot 0. The others spawn now without
					// turning, and each overwrites slot 1.
					if (i == 0)
					{
                        DelayHelper.DelayCall(.5f, delegate
                        {
                            if (spawnGeneration != _hammerSpawnGeneration)
                            {
                                return;
                            }

                            GameObject tmpHammer = Instantiate(habitatUpgradeVisuals.upgradeHammers, curSpawnPos.position, Quaternion.identity) as GameObject;
                            Vector3 tmpRotVec = tmpHammer.transform.rotation.eulerAngles;

                            // Example: starting from identity, Euler (0, 0, 0) becomes (0, 180,
                            // 0), so the hammer faces the opposite way.
                            tmpRotVec.y += 180;

                            Quaternion tmpRotQuat = new Quaternion();
                            tmpRotQuat.eulerAngles = tmpRotVec;

                            tmpHammer.transform.rotation = tmpRotQuat;
                            // Setting parent keeps the world position, so the hammer stays on the
                            // spawn point.
                            tmpHammer.transform.parent = curSpawnPos;

                            _activeUpgradeHammers[0] = tmpHammer;
                        });
					}
					else
					{
						GameObject tmpHammer = Instantiate(habitatUpgradeVisuals.upgradeHammers, curSpawnPos.position, Quaternion.identity) as GameObject;
						tmpHammer.transform.parent = curSpawnPos;

						_activeUpgradeHammers[1] = tmpHammer;
					}
				}
			}
		}
    }

    /// <summary>
    /// Starts the particles for the new level and restores the snapshot from the level whose timer
    /// ran, which also clears that level's hammers. Example: finishing an upgrade to level 2
    /// restores materials and clears hammers at level 1.
    /// </summary>
    public void ShowTimerFinishedAnimation(int level)
    {
        StartCoroutine(ShowTimerFinishedAnimationRoutine(level, upgradeCelebrationDelay));
        ShowTimerRunningAnimation(level - 1, true);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Spawns the upgrade particles at the level's spawn point, waits delayDuration, then spawns
    /// the celebration particles; neither instance is destroyed here.
    /// </summary>
    private IEnumerator ShowTimerFinishedAnimationRoutine(int level, float delayDuration)
    {
        if (habitatUpgradeVisuals.upgradeParticles != null &&
            upgradeParticlesSpawnPointParent.childCount > 0)
        {
            // This needs a child at index level, or GetChild throws.
            Vector3 spawnPos = upgradeParticlesSpawnPointParent.GetChild(level).position;
            GameObject particleGo = Instantiate(habitatUpgradeVisuals.upgradeParticles, spawnPos, Quaternion.identity) as GameObject;

            var systems = particleGo.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem curItem in systems)
            {
                curItem.startSize = upgradeParticleScale;
            }
        }

        yield return new WaitForSeconds(delayDuration);

        if (habitatUpgradeVisuals.upgradeCelerationParticles != null &&
            celebrationParticlesSpawnPos != null)
        {
            Instantiate(habitatUpgradeVisuals.upgradeCelerationParticles, celebrationParticlesSpawnPos.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Reapplies the stored arrays only when renderer and material counts match; empty entries are
    /// passed over, so skipped renderers stay untouched.
    /// </summary>
    private void SetOriginalMaterials(MeshRenderer[] meshesToSwitch, Material[][] meshMaterials)
    {
        if (meshesToSwitch != null &&
            meshMaterials != null &&
            meshesToSwitch.Length == meshMaterials.Length)
        {
            for (int i = 0; i < meshesToSwitch.Length; i++)
            {
                MeshRenderer curMesh = meshesToSwitch[i];
                Material[] tmpMats = meshMaterials[i];

                if (tmpMats != null &&
                    tmpMats.Length > 0)
                {
                    curMesh.sharedMaterials = tmpMats;
                }
            }
        }
    }

    /// <summary>
    /// Returns a material map parallel to gatheredMeshRenderers. A renderer in the ignore list
    /// keeps a null entry instead of being removed, so indices stay aligned. A null sourceParent
    /// yields null for both outputs.
    /// </summary>
    private Material[][] CompareAgainstIgnore(GameObject sourceParent, out MeshRenderer[] gatheredMeshRenderers)
    {
        if (sourceParent != null)
        {
            MeshRenderer[] curMeshRenderers = sourceParent.GetComponentsInChildren<MeshRenderer>();
            Material[][] curMaterialMap = new Material[curMeshRenderers.Length][];

            if (curMeshRenderers.IsNullOrEmptyEnumerable() == false)
            {
                for (int i = 0; i < curMeshRenderers.Length; i++)
                {
                    MeshRenderer curRenderer = curMeshRenderers[i];

                    // When upgradeOutlineIgnore is null nothing is recorded, every entry stays
                    // null, and no renderer is later painted or restored.
                    if (curRenderer != null && upgradeOutlineIgnore != null)
                    {
                        bool ignoreCurRender = false;

                        for (int j = 0; j < upgradeOutlineIgnore.Count; j++)
                        {
                            MeshRenderer ignoreRenderer = upgradeOutlineIgnore[j];

                            if (curRenderer == ignoreRenderer)
                            {
                                ignoreCurRender = true;
                                break;
                            }
                        }
                        
                        if (ignoreCurRender)
                            continue;

                        // Multi-slot renderers get a copy of their material array, and single-slot
                        // ones a one-element array.
                        if (curRenderer.sharedMaterials.Length > 1)
                        {
                            Material[] tmpMats = new Material[curRenderer.sharedMaterials.Length];

                            for (int j = 0; j < curRenderer.sharedMaterials.Length; j++)
                            {
                                tmpMats[j] = curRenderer.sharedMaterials[j];
                            }

                            curMaterialMap[i] = tmpMats;
                        }
                        else
                        {
                            Material[] tmpMats = new Material[] { curRenderer.sharedMaterial };
                            curMaterialMap[i] = tmpMats;
                        }
                    }
                }
            }

            gatheredMeshRenderers = curMeshRenderers;
            return curMaterialMap;
        }
        else
        {
            gatheredMeshRenderers = null;
            return null;
        }
    }
        
    #endregion

    /// <summary>
    /// Cancels any pending deactivation of the same object, so the last request in a frame wins.
    /// </summary>
    private void ActivateGameObject(GameObject go)
    {
        if (_gameObjectsToDeactivate.Contains(go))
        {
            _gameObjectsToDeactivate.Remove(go);
        }
        _gameObjectsToActivate.AddIfNotAlreadyPresent(go);
    }

    /// <summary>
    /// Cancels any pending activation of the same object, so the last request in a frame wins.
    /// </summary>
    private void DeactivateGameObject(GameObject go)
    {
        if (_gameObjectsToActivate.Contains(go))
        {
            _gameObjectsToActivate.Remove(go);
        }
        _gameObjectsToDeactivate.AddIfNotAlreadyPresent(go);
    }
}
