/*
 * Holds the locked look of the world map's materials: each pair gives a material's unlocked and
 * locked version. GetMaterial turns a material of either version into the one wanted; a material
 * that has no pair stays as it is. It lives in the world scene, where the zones find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
	[Serializable]
	public class MaterialPair
	{
		public Material unlocked;
		public Material locked;
	}

	public List<MaterialPair> materialPairs;

	public Material GetMaterial(Material material, bool locked)
	{
		foreach (var pair in materialPairs)
		{
			if (pair.unlocked == material || pair.locked == material)
				return locked ? pair.locked : pair.unlocked;
		}
		return material;
	}
}
