/*
 * The lives HUD screen. Its panel follows the meta pool's lives every frame (the timers count
 * down); the add button opens the out-of-lives popup, which sells a refill.
 */
public class LivesHUDController : UIScreen
{
	public LivesDisplayPanel LivesDisplayPanel;

	public override void Init()
	{
		LivesDisplayPanel.addButton.onClick.AddListener(OpenOutOfLivesPopup);
		UpdateLives();
	}

	private void Update()
	{
		UpdateLives();
	}

	private void UpdateLives()
	{
		if (Pools.meta.hasLives)
		{
			LivesDisplayPanel.UpdateLives(Pools.meta);
		}
	}

	private void OpenOutOfLivesPopup()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
		UIScreenLoader.LoadIfNotAlreadyPresent<OutOfLivesPopupController>(OutOfLivesPopup);
	}
}
