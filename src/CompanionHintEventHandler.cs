/*
 * Raises OnTriggerTargetHint for its subscribers when TriggerTargetHint is called, and does
 * nothing when no subscribers are attached.
 */
using UnityEngine;

public class CompanionHintEventHandler: MonoBehaviour {

	public delegate void TriggerDelegate();

  public event TriggerDelegate OnTriggerTargetHint;

  public void TriggerTargetHint() {
    if( OnTriggerTargetHint != null) OnTriggerTargetHint();
  }

}
