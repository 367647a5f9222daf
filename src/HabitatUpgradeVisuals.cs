/*
 * Shared asset holding the construction material and the particle and hammer prefabs that habitat
 * views spawn.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
[CreateAssetMenu]
public class HabitatUpgradeVisuals : ScriptableObject
{
    public Material underConstructionMat;

    public GameObject upgradeParticles;
    public GameObject upgradeCelerationParticles;
    public GameObject upgradeHammers;
}
