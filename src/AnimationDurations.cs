/*
 * Holds tunable timings and offsets for animations as fields on a MonoBehaviour, read through a
 * lazily loaded shared instance. That instance comes from a prefab named AnimationDurations in a
 * Resources folder. Values saved on the prefab therefore override the field initializers here.
 * Systems read entries such as comboSupergemSpawnDelay and delayAfterComboSupergemsSpawned through
 * AnimationDurations.instance.
 */
using UnityEngine;

/// <summary>
/// This is the central place where all animation durations are stored
/// </summary>
public class AnimationDurations : MonoBehaviour {

  private static AnimationDurations _instance;
  /// <summary>
  /// The first access loads the prefab asset and takes its component. The component lives on the
  /// asset itself, not on an instantiated copy, and later accesses reuse the cached reference.
  /// </summary>
  public static AnimationDurations instance {
    get {
      // This uses Unity's overloaded null check, so a destroyed component also counts as null and
      // triggers a reload.
      if(_instance == null) {
        _instance = Resources.Load<GameObject>("AnimationDurations").GetComponent<AnimationDurations>();
      }
      return _instance;
    }
  }

  public Vector3 boss3SpawnChildOffset = new Vector3(0.7f, 1.4f);
  /// <summary>
  /// Passed to AnimationLoop as the spacing between combo supergem spawn animations.
  /// </summary>
  public float comboSupergemSpawnDelay = 0.2f;
  /// <summary>
  /// Used as the delay of the empty callback queued after the combo supergem loop.
  /// </summary>
  public float delayAfterComboSupergemsSpawned = 1.5f;
  /// <summary>
  /// There is no initializer, so this stays 0 unless the prefab sets it.
  /// </summary>
  public float ItemSpawnDelay;
  public float BringdownItemSpawnDelay = 0.7f;
  public float trickleDelayFactor = 3.0f;
  public float banditMoveDuration = 3.0f;
  public float banditMoveToHiddenDuration = 3.0f;
  public float CompanionGemFlyUp = 0.5f;
  public float SuperGemEaterEatDuration = 3f;
  public float bringDownDestroy = 3.0f;
  public float damage = 3.0f;
  public float despawn = 1.0f;
  public float hint = 3.0f;
  public float hintDistance = 3.0f;
  public float megaGemBombBombDisplayTime = 0.5f;
  public float megaGemBombLinDisplayTime = 0.5f;
  public float megaGemLineLineDisplayTime = 0.5f;
  public float megaGemColorLineDisplayTime = 0.5f;
  public float megaGemColorBombDisplayTime = 0.5f;
  public float megaGemColorColorDisplayTime = 0.5f;
  public float itemLoverMoveDuration = 3.0f;
  public float itemLoverMoveDelay = 3.0f;
  public float itemLoverSwitchLayerDelay = 1.0f;
  public float superGemEaterMoveDuration = 3.0f;
  public float oildDestroy = 0.25f;
  public float companionGemSoulCreation = 3.0f;
  public float shuffle = 3f;
  public float spawn = 3f;
  public float comboSupergemDespawn = 1f;
  public float comboSupergemSpawnDuration = 3f;
  public float superGemBomb = 3f;
  public float superGemColorRemover = 3f;
  public float superGemLineRemover = 3f;
  public float swap = 3.0f;
  public float teleport = 3.0f;
  public float TopClippedMoveUpDuration = 3.0f;
  public float trickle = 3f;
  public float trickleSpeedCorrection = 3f;
  public float cameraMovementFactor = 3f;
  public float emphasizedFadeIn = 3f;
  public float emphasizedFadeOut = 3f;
  public float boss1SpawnChildTime = 1.3f;
  public float boss2SpawnChildTime = 1.3f;
  public float boss3SpawnChildTime = 0.5f;
  public float BossChildItemLoverDelay = 1f;
  public float delayToQuitCoreGame = 3.0f;
  public float youWonDelay = 2.0f;
  public float triggerLastHurrahDelay = 5f;
  public float despawnDelayFactor = 3f;
  public float scoreBonusDelay = 5f;
  /// <summary>
  /// There is no initializer, so this stays the zero vector unless the prefab sets it.
  /// </summary>
  public Vector3 boss1SpawnChildOffset;
  /// <summary>
  /// This factor is much smaller than the other entries, which are mostly whole or half values.
  /// </summary>
  public float megaGemColorComboDistanceFactor = 0.023f;
  public float superGemEaterMoveAnticipation = 3f;
  public float diggingIndicatorSpeed = 0.35f;
  public float delayAfterCompanionChainAttack = 2f;
  public float bossSpawnChildDuration = 3f;
  public float bossSpawnOilChildDuration = 0.5f;
  public float bossTransformOilChildDuration = 0.7f;
  public float colorBombDestroyParticleDelay = 3f;
  public float trailSpeedFactor = 3f;
  public float rewardTutorialStartDelay = 0.25f;
  public float rewardTutorialDialogShowDelay = 1.5f;
  public float rewardTutorialHighlightItemDelay = 1.5f;
  public float rewardTutorialHighlightFadeInTime = 0.5f;
  public float rewardTutorialSwapCompanionTime = 0.5f;
  public float popupWonMasteryStartDelay = 3f;
  public float popupWonMasteryStarsInterval = 1f;
  public float spendResourceDuration = 0.4f;
  /// <summary>
  /// The prefab value, if saved, replaces this default like every other field here.
  /// </summary>
  public float recieveResourceDuration = 0.8f;
}
