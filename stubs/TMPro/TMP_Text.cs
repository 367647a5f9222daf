// Stand-in for TextMeshPro's TMPro.TMP_Text and TextMeshProUGUI: the text and style the game sets
// (nothing is laid out or drawn; the host prints active texts). There are no font assets here, so
// UpdateFontAsset has nothing to load.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Material fontSharedMaterial { get; set; }

		public void SetText(string text) { this.text = text; }
	}

	public class TextMeshProUGUI : TMP_Text
	{
		public void UpdateFontAsset() { }
	}
}
