/*
 * A click handler that adds a core-pool entity flagged DismissCompanionAttackTutorial.
 */
using Entitas;
using UnityEngine;

public class DismissCompanionAttackTutorialOnClick: MonoBehaviour {

  public void HandleClick()
  {
    Pools.core.CreateEntity().isDismissCompanionAttackTutorial = true;
  }

}
