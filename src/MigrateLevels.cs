/*
 * Unity component holding level text assets, assigned in the Inspector, for migration.
 */
using UnityEngine;

public class MigrateLevels : MonoBehaviour {
	public TextAsset[] levelsToMigrate;
}
