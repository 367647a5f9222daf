/*
 * LoadingHint pairs an optional hint image path with a hint text key. The controller's _visible
 * holds the state it is heading for, while _busy stays set during a show or hide until
 * InvokeLoadingScreenVisible or InvokeLoadingScreenHidden clears it. Because of this, isVisible
 * and isHidden are both false mid-transition. Hiding runs a one-shot removal callback and
 * deactivates the object.
 */
using System;
using Alsanor.Services.ErrorAnalytics;
using UnityEngine;
using UnityEngine.UI;

public class LoadingHint
{
    public string ImagePath;
    public string HintTextKey;
}

public class LoadingScreenController : UIScreen
{
	public LoadingBar LoadingBar;
	public HighlightMask vigniette;

	public Animator animator;

	private bool _visible;
	private bool _busy;

	public bool destroyWhenDone;

	private Action _onRemoved;
	
	public Image HintImage;
	public TextLocalizer HintTextLocalizer;
	public Image genericLoadingIcon;

	private void Start()
	{
		if (HintImage != null)
		{
			HintImage.gameObject.SetActive(false);
		}
		if (HintTextLocalizer != null)
		{
			HintTextLocalizer.gameObject.SetActive(false);
		}
		// Centres the vignette on the rect's pivot in local units; a 400×300 rect with pivot (0.5,
		// 0.5) gives (200, 150).
		vigniette.center = new Vector2(vigniette.rectTransform.rect.width * vigniette.rectTransform.pivot.x, vigniette.rectTransform.rect.height * vigniette.rectTransform.pivot.y);
	}

	public float VignietteSize = 2000;

	private void Update()
	{
		if (vigniette)
		{
			// This is applied every frame, so any change to VignietteSize shows on the next
			// Update.
			vigniette.size = Vector2.one*VignietteSize;
		}
	}

	public override bool IsOpenOrOpening
	{
		get
		{
			return !isHidden;
		}
	}

	public bool isVisible
	{
		get
		{
			return _visible && !_busy;
		}
	}

	public bool isHidden
	{
		get
		{
			return !_visible && !_busy;
		}
	}

	public override void Init()
	{
		var meta = Pools.meta;
		// Only the first screen to run Init registers itself in the meta pool and starts directly
		// in the Loading state on layer 0.
		if (!meta.hasLoadingScreen)
		{
			meta.SetLoadingScreen(this);
			this.animator.Play(string.Format("{0}.{1}", this.animator.GetLayerName(0), "Loading"), 0);
			this._visible = true;
		}
		_busy = false;
	}

	public void ShowLoadingScreen(LoadingHint loadingHint, Action onRemoved = null)
	{
		ShowHints(loadingHint);
		_onRemoved = onRemoved;
		
		// The hints and callback are updated even when the screen is already visible; only the
		// show itself is skipped, and an earlier pending callback is replaced.
		if (_visible)
		{
			return;
		}
		ErrorAnalytics.AddBreadcrumb ("Show loading screen");	
		_busy = true;
		this._visible = true;
		this.gameObject.SetActive(true);
		if (this.LoadingBar != null)
		{
			this.LoadingBar.StartFakeLoading();
		}
	}

	public void ExitLoadingScreen()
	{
		if (LoadingBar)
		{
			LoadingBar.FinishLoading();
		}
		ErrorAnalytics.AddBreadcrumb ("Exit loading screen");	
		// The screen stays busy until InvokeLoadingScreenHidden is called.
		_busy = true;
		this._visible = false;
		this.animator.SetTrigger("Exit");
	}

	public void InvokeLoadingScreenVisible()
	{
		this._busy = false;
	}

	public void InvokeLoadingScreenHidden()
	{
		if (_onRemoved != null)
		{
			_onRemoved();
			// Clearing the callback makes it fire at most once.
			_onRemoved = null;
		}
		this.gameObject.SetActive(false);
		_busy = false;

		if (destroyWhenDone)
		{
			CloseScreen ();
		}
	}

	private void ShowHints(LoadingHint loadingHint)
	{
		if (loadingHint == null || HintTextLocalizer == null || HintImage == null)
		{
			return;
		}
		
		HintTextLocalizer.enabled = true;
		HintTextLocalizer.key = loadingHint.HintTextKey;
		// With an image path, both the hint image and the text are shown. Without one, both are
		// hidden and the generic icon shows, even though the text key was still set.
		var isPathNullOrEmpty = loadingHint.ImagePath.IsNullOrEmpty();
		HintTextLocalizer.gameObject.SetActive(!isPathNullOrEmpty);
		genericLoadingIcon.gameObject.SetActive(isPathNullOrEmpty);
		HintImage.gameObject.SetActive(!isPathNullOrEmpty);
		
		if (!isPathNullOrEmpty)
		{
			HintImage.sprite = Assets.GetAsset<Sprite>(loadingHint.ImagePath);
		}
	}
}
