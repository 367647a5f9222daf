/*
 * Shows a speech bubble with localized text and mirrors the bubble horizontally when asked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CompanionSpeechBubbleController : MonoBehaviour
{
	public GameObject bubbleBackground;
	public TextMeshProUGUI textMesh;


    public void Show(bool horizontalFlip, string text)
    {
        // Scaling x by -1 mirrors both the background and the text. The else branch restores
        // Vector3.one, which undoes an earlier flip when the same bubble is reused.
        if (horizontalFlip)
        {
            this.bubbleBackground.transform.localScale = new Vector3(-1f, 1f, 1f);
            this.textMesh.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            this.bubbleBackground.transform.localScale = Vector3.one;
            this.textMesh.transform.localScale = Vector3.one;
        }
			
		// The text argument is a localization key and is resolved before it is displayed.
		this.textMesh.text = Localization.GetContent(text);
    }

    public void Hide()
    {
    }


    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
