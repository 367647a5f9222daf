/*
 * Pause popup for a running level. Init reads the current level node from the meta pool to fill
 * the titles, wires the buttons, background taps and the Android back button, and sets the two
 * audio toggles from stored audio settings. Continue and background taps only close the popup.
 * Quit, and the cheat-only Win and Lose, close it and then write a game-over outcome and a new
 * state into the core pool. Each toggle handler replaces the whole audio settings component and
 * keeps the other flag as it was.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Alsanor.Services.ErrorAnalytics;

public class CoreGamePauseMenuController : UIScreen
{
	public TextMeshProUGUI levelTitle;
	public TextMeshProUGUI debugTitleLabel;

	public Button continueButton;
	public Button quitButton;
	public Button winButton;
	public Button loseButton;
	public GameObject cheatModePanel;
	public PointerListenerBehaviour background;

	public ToggleButtonController musicToggle;
	public ToggleButtonController soundToggle;

	Entitas.Pool _metaPool;

	public override bool isPopup {
		get {
			return true;
		}
	}

	public override void Init ()
	{
        ErrorAnalytics.AddBreadcrumb("Game paused");

        Entitas.Pool pool = Pools.meta;
		GameSessionComponent game = pool.gameSession;
		// The localization key is the node id followed by ".name".
		this.levelTitle.SetText (Localization.GetContent(game.levelNode.nodeId + ".name"));

		this.debugTitleLabel.SetText ("Debug: " + game.levelNode.nodeId + "(" + game.levelNode.levelId + ")");
		// The debug label and the cheat panel appear only in cheat mode.
		debugTitleLabel.gameObject.SetActive(pool.isCheatMode);

		this.continueButton.onClick.AddListener (() => {
            Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
            ErrorAnalytics.AddBreadcrumb("Continue game");
			this.ClosePopup ();
		});

		this.quitButton.onClick.AddListener (this.Quit);
		this.winButton.onClick.AddListener (Win);
		this.loseButton.onClick.AddListener (Lose);

		this.onAndroidBackButton += HandleBackButton;

		if(background) {
			background.onClick.AddListener(delegate(UnityEngine.EventSystems.PointerEventData a) {
				Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
				ClosePopup();
			});
		}

		this.cheatModePanel.SetActive (Pools.meta.isCheatMode);

        var cfg = ConfigService.GetConfig<MetaGameConfig>();
        // Quit is hidden for node ids listed in the meta config.
        var showQuitButton = !cfg.level_node_ids_without_quit_button.Contains(game.levelNode.nodeId);
        this.quitButton.gameObject.SetActive(showQuitButton);
		
		// The toggle handlers read this cached pool, so Init must run before either toggle fires.
		_metaPool = Pools.meta;
		
		// Without audio settings the toggles keep their default state and later changes are not
		// stored.
		if(_metaPool.hasAudioSettings) {
			soundToggle.isOn = _metaPool.audioSettings.soundEffectsEnabled;
			musicToggle.isOn = _metaPool.audioSettings.musicEnabled;
		}


		musicToggle.OnStateChanged.AddListener(ToggleMusic);
		soundToggle.OnStateChanged.AddListener(ToggleSound);
	}

	void ToggleSound ()
	{
		ErrorAnalytics.AddBreadcrumb("Toggle sound");
		if(_metaPool.hasAudioSettings) {
			_metaPool.ReplaceAudioSettings(
				_metaPool.audioSettings.musicEnabled,
				soundToggle.isOn
			);
		}
	}

	void ToggleMusic ()
	{
		ErrorAnalytics.AddBreadcrumb("Toggle music");
		if(_metaPool.hasAudioSettings) {
			_metaPool.ReplaceAudioSettings(
				musicToggle.isOn,
				_metaPool.audioSettings.soundEffectsEnabled
			);
		}
	}

	void Win ()
	{
        Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
        ErrorAnalytics.AddBreadcrumb("Cheat win in coregame");
		this.ClosePopup ();

		var pool = Pools.core;
		pool.ReplaceScore (pool.score.value + 42);
		// Max is kept and made moves are raised to at least 1: 0 made becomes 1, while 5 stays 5.
		pool.ReplaceMovesCount (pool.movesCount.max, Mathf.Max (1, pool.movesCount.made));
		pool.SetGameOver (Outcome.Won);
		// The state value is assigned in place rather than replaced.
		pool.state.value = State.ResolveInput;
	}

	void Lose ()
	{
		Pools.meta.AddSoundEffect(SoundEffectName.UIGenericButton);
		ErrorAnalytics.AddBreadcrumb("Cheat lose in coregame");
        ClosePopup ();
		Pools.core.SetGameOver (Outcome.OutOfMoves);
		Pools.core.state.value = State.WaitForInput;
	}

	void Quit ()
	{
		var pool = Pools.core;
		// Once the game is already over, Quit does nothing, so the outcome is never set twice.
		if (pool.hasGameOver) {
			return;
		}

		var meta = Pools.meta;

        ErrorAnalytics.AddBreadcrumb("Quit game");
		meta.AddSoundEffect(SoundEffectName.UIGenericButton);

        ClosePopup ();

		// Quitting after a move with a moves count gives OutOfMoves. Quitting before any move, or
		// without a moves count, gives QuitBeforeFirstMove.
		var outcome = pool.hasMovesCount && pool.HasUserMoved() ? Outcome.OutOfMoves : Outcome.QuitBeforeFirstMove;
		pool.SetGameOver (outcome);
		pool.state.value = State.WaitForInput;
	}

	void ClosePopup ()
	{
		this.CloseScreen ();
    }

    void HandleBackButton()
    {
        if (IsBackButtonReciever())
        {
            // The handler unsubscribes itself before closing, so a second back press does not run
            // it again.
            onAndroidBackButton -= HandleBackButton;
            ClosePopup();
        }
    }
}
