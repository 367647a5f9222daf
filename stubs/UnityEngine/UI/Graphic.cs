// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, Image and Text: the state the game
// sets on them (nothing is drawn; the host prints active texts). A UI graphic lives on a
// RectTransform.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		float _fillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}
}
