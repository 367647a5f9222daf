/*
 * Shows or hides the referenced image by switching its GameObject on or off.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class SimpleImageContainer: MonoBehaviour {

	public Image image;

  public void Activate()
  {
    image.gameObject.SetActive(true);
  }

  public void Deactivate()
  {
    image.gameObject.SetActive(false);
  }
}
