/*
 * Holds the three bubbles and the target sprite of a companion target hint. Awake records each
 * bubble's starting local scale so that ResetScale can restore those scales later, and
 * SetTargetImage swaps the sprite shown inside.
 */
using UnityEngine;

public class CompanionTargetHint : MonoBehaviour {

	public GameObject firstBubble;
  public GameObject secondBubble;
	public GameObject contentBubble;
  public SpriteRenderer targetSprite;

  /// <summary>
  /// These fields are public but are overwritten in Awake, so any values set in the Inspector are
  /// replaced by the bubbles' starting scales.
  /// </summary>
  public Vector3 firstBubbleScale;
  public Vector3 secondBubbleScale;
  public Vector3 contentBubbleScale;

  void Awake() {
    firstBubbleScale = firstBubble.transform.localScale;
    secondBubbleScale = secondBubble.transform.localScale;
    contentBubbleScale = contentBubble.transform.localScale;
  }

  public void SetTargetImage(Sprite sprite) {
    targetSprite.sprite = sprite;
  }

  public void ResetScale() {
    firstBubble.transform.localScale = firstBubbleScale;
    secondBubble.transform.localScale = secondBubbleScale;
    contentBubble.transform.localScale = contentBubbleScale;
  }
}
