/*
 * Drives a popup settings screen. Init wires the close button, the optional background and the
 * Android back key to ClosePopup, mirrors the meta pool's audio settings into two toggles that
 * write changes back, and shows the app version with the user id. A help badge starts from the
 * pool's current notification count, and a group observer updates it when a notification entity is
 * added. _notificationCount keeps the last shown value so that an unchanged count does not update
 * the badge again. Closing always queues a close sound before CloseScreen.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using static Alsanor.Services.SBS;

public class OptionsMenuController : UIScreen
{
    private const int TAPS_NEEDED_FOR_CHEATMODE = 6;

    public Button closeButton;
    public Button shareSbsUserIdButton;
    public Button CreditsButton;
    public Button openCheatMenuButton;
    public Button exitCheatModeButton;
    public Button helpButton;
    public NotificationBadgeController notificationBadgeController;
    public GameObject cheatModePanel;
    public PointerListenerBehaviour hiddenTitleButton;
    public PointerListenerBehaviour background;
    public GameObject cheatMenu;
    public ToggleButtonController soundToggle;
    public ToggleButtonController musicToggle;
    public TextMeshProUGUI appInfo;
    
    private Pool _metaPool;
    private bool _cheatMode;
    private int _cheatModeTapCount;
    private int _notificationCount;

    public override bool isPopup
    {
        get { return true; }
    }

    public override void Init()
    {
        closeButton.onClick.AddListener(ClosePopup);
        onAndroidBackButton += HandleBackButton;

        shareSbsUserIdButton.onClick.AddListener(ShareSbsUserId);
        CreditsButton.onClick.AddListener(HandleCreditsClicked);

        // background is optional; when it is assigned, a tap anywhere on it closes the popup just
        // like the close button.
        if (background)
        {
            background.onClick.AddListener((PointerEventData a) =>
            {
                ClosePopup();
            });
        }
        
        _metaPool = Pools.meta;
        // The panel's active state is read here, before the panel is destroyed further down in
        // Init.
        _cheatMode = cheatModePanel.activeSelf;
        cheatMenu.SetActive(false);
        
        openCheatMenuButton.onClick.AddListener(() =>
        {
            cheatMenu.SetActive(true);
        });

        // Without audio settings the toggles keep their prefab state. The listeners are attached
        // only after this block, so these assignments cannot reach ToggleSound or ToggleMusic.
        if (_metaPool.hasAudioSettings)
        {
            soundToggle.isOn = _metaPool.audioSettings.soundEffectsEnabled;
            musicToggle.isOn = _metaPool.audioSettings.musicEnabled;
        }
        
        soundToggle.OnStateChanged.AddListener(ToggleSound);
        musicToggle.OnStateChanged.AddListener(ToggleMusic);

        if (appInfo)
        {
            var version = BundleInfo.version.ToString();
            // Appends the Android version code in parentheses, e.g. version 1.2.0 with code 45
            // gives "1.2.0 (45)".
            version += $" ({BundleInfo.androidBundleVersionCode})";
            appInfo.SetText(Localization.AppinfoWithSbsIdVersion(Authentication.GetUserContext().user_id, version));
        }
        
        Destroy(cheatModePanel);
        
        helpButton.onClick.AddListener(HandleOpenHelp);

        _metaPool.GetGroup(MetaMatcher.HelpshiftNotification).AddObserver(this, GroupEventType.OnEntityAdded)
                 .OnChange += entity => { UpdateNotification(entity.helpshiftNotification.count); };

        // Uses zero when no notification component exists. This initial call passes false to
        // SetNumber, while UpdateNotification passes true.
        _notificationCount = !_metaPool.hasHelpshiftNotification ? 0 : _metaPool.helpshiftNotification.count;
        notificationBadgeController.SetNumber(_notificationCount, false);
    }

    private void HandleCreditsClicked()
    {
        UIScreenLoader.Load(Credits);
    }

    private void ToggleSound()
    {
        if (!_metaPool.hasAudioSettings) return;
        // ReplaceAudioSettings takes music first and sound second; only the sound flag comes from
        // the toggle, and music is carried over unchanged.
        _metaPool.ReplaceAudioSettings(_metaPool.audioSettings.musicEnabled, soundToggle.isOn);
    }

    private void ToggleMusic()
    {
        if (!_metaPool.hasAudioSettings) return;
        // Mirrors ToggleSound: music comes from the toggle and the existing sound flag is kept.
        _metaPool.ReplaceAudioSettings(musicToggle.isOn, _metaPool.audioSettings.soundEffectsEnabled);
    }

    private void HandleOpenHelp()
    {
        // Opens a conversation when the help service reports pending notifications and falls back
        // to the FAQ when there are none.
        if (HelpshiftService.GetNotificationCount() > 0)
        {
            HelpshiftService.ShowConversation();
        }
        else
        {
            HelpshiftService.ShowFAQ();
        }
    }

    private void ShareSbsUserId()
    {
        NativeSharing.ShareText($"My Sbs ID: {Authentication.GetUserContext().user_id}", "Share your SBS Id");
    }

    private void UpdateNotification(int count)
    {
        // Equal counts are skipped, so SetNumber with true runs only when the value actually
        // changes.
        if (count != _notificationCount)
        {
            notificationBadgeController.SetNumber(count, true);
            _notificationCount = count;
        }
    }

    private void ClosePopup()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
        CloseScreen();
    }

    private void HandleBackButton()
    {
        // Only the screen that currently receives the back button reacts. Unsubscribing before
        // closing keeps a later back press from triggering a second close.
        if (IsBackButtonReciever())
        {
            onAndroidBackButton -= HandleBackButton;
            ClosePopup();
        }
    }
}
