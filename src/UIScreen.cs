/*
 * Base of every UI screen controller. A screen is a prefab under Resources/Generated/UIScreens that
 * UIScreenLoader puts under the UI root and records in the meta pool; it calls Init once the screen
 * is loaded. Subclasses say whether they are popups, open or opening, or dropped when the scene
 * switches. CloseScreen destroys the screen's GameObject (CloseUIScreenSystem then drops its meta
 * entity) and calls onClose. The back button goes to the top-most screen that listens on
 * onAndroidBackButton, whose handler asks IsBackButtonReciever. The constants are the paths of the
 * screens that subclasses open or look up by name.
 */
using System;
using UnityEngine;

public class UIScreen : MonoBehaviour
{
	public const string Credits = ContentConstants.UI_SCREEN_PATH + "/Credits";
	public const string CurrencyResourcesHUD = ContentConstants.UI_SCREEN_PATH + "/CurrencyResourcesHUD";
	public const string LivesHUD = ContentConstants.UI_SCREEN_PATH + "/LivesHUD";
	public const string OutOfLivesPopup = ContentConstants.UI_SCREEN_PATH + "/OutOfLivesPopup";
	public const string ResourceAnimation = ContentConstants.UI_SCREEN_PATH + "/ResourceAnimation";
	public const string TimerNodePopup = ContentConstants.UI_SCREEN_PATH + "/TimerNodePopup";

	public Action onClose = delegate { };
	public Action onAndroidBackButton;

	private bool _closed;

	/// <summary>
	/// Where the screen is drawn: above lower orders, and within one order above the screens
	/// placed before it (see UIScreenSorter).
	/// </summary>
	public int sortingOrder { get; internal set; }

	internal int stackIndex { get; set; }

	public virtual bool isPopup { get { return false; } }

	public virtual bool IsOpenOrOpening { get { return false; } }

	public virtual bool removeOnSceneSwitch { get { return false; } }

	/// <summary>
	/// Called by UIScreenLoader after the screen is loaded and recorded; screens wire themselves up
	/// here.
	/// </summary>
	public virtual void Init()
	{
	}

	public void CloseScreen()
	{
		if (_closed)
			return;
		_closed = true;

		// As in Unity the GameObject goes at the end of the frame, so the screen still counts as open
		// for the rest of this frame (a back button press that closed it opens nothing else);
		// CloseUIScreenSystem then drops its meta entity.
		Destroy(gameObject);

		onClose();
	}

	public bool IsBackButtonReciever()
	{
		return ReferenceEquals(UIScreenSorter.GetBackButtonReceiver(), this);
	}
}
