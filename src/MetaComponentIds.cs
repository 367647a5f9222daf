/// <summary>
/// Numbers the meta-pool component kinds from 0 to 28 and pairs each id with a display name and a
/// component class at the same array index. Pools.meta passes these to Entitas.PoolMetaData as
/// "Meta Pool", with TotalComponents as the pool size. These ids index only the meta pool and are
/// separate from the core numbering. The three lists must stay aligned whenever a kind is added or
/// moved.
/// </summary>
public static class MetaComponentIds {
    public const int ActiveLoadingScreen = 0;

    public const int AudioSettings = 1;

    /// <summary>
    /// BonusActionComponent sorts before BonusComponent because A precedes C. So BonusAction is 2
    /// and Bonus is 3.
    /// </summary>
    public const int BonusAction = 2;

    public const int Bonus = 3;

    public const int CheatMode = 4;

    public const int Companions = 5;

    public const int CurrentWorldConfig = 6;

    public const int FadeOutMusic = 7;

    public const int FinishedWorlds = 8;

    public const int GameSession = 9;

    public const int HelpshiftNotification = 10;

    public const int IconLocator = 11;

    public const int Lives = 12;

    public const int LoadingScreen = 13;

    public const int MissionFocus = 14;

    public const int NewRemoteCommands = 15;

    public const int PlayerStateService = 16;

    public const int Progress = 17;

    public const int ReplayInput = 18;

    public const int Resources = 19;

    public const int ResourcesModifier = 20;

    public const int SceneLoader = 21;

    public const int SceneLoading = 22;

    public const int ServerTime = 23;

    public const int ShowMeLevelAfterSwitchingWorlds = 24;

    public const int SoundEffect = 25;

    public const int UIRoot = 26;

    public const int UIScreen = 27;

    public const int UIScreenConfiguration = 28;

    /// <summary>
    /// One more than the highest id, 28, and the length of both arrays. It sets the number of
    /// component slots in the meta pool.
    /// </summary>
    public const int TotalComponents = 29;

    /// <summary>
    /// Entry i names the kind whose id is i. For example, componentNames[9] is "GameSession" and
    /// componentNames[28] is "UIScreenConfiguration".
    /// </summary>
    public static readonly string[] componentNames = {
        "ActiveLoadingScreen",
        "AudioSettings",
        "BonusAction",
        "Bonus",
        "CheatMode",
        "Companions",
        "CurrentWorldConfig",
        "FadeOutMusic",
        "FinishedWorlds",
        "GameSession",
        "HelpshiftNotification",
        "IconLocator",
        "Lives",
        "LoadingScreen",
        "MissionFocus",
        "NewRemoteCommands",
        "PlayerStateService",
        "Progress",
        "ReplayInput",
        "Resources",
        "ResourcesModifier",
        "SceneLoader",
        "SceneLoading",
        "ServerTime",
        "ShowMeLevelAfterSwitchingWorlds",
        "SoundEffect",
        "UIRoot",
        "UIScreen",
        "UIScreenConfiguration"
    };

    /// <summary>
    /// Entry i is the class for id i. Reordering this list without the constants and names would
    /// attach the wrong type to an id.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveLoadingScreenComponent),
        typeof(AudioSettingsComponent),
        typeof(BonusActionComponent),
        typeof(BonusComponent),
        typeof(CheatModeComponent),
        typeof(CompanionsComponent),
        typeof(CurrentWorldConfigComponent),
        typeof(FadeOutMusicComponent),
        typeof(FinishedWorldsComponent),
        typeof(GameSessionComponent),
        typeof(HelpshiftNotificationComponent),
        typeof(IconLocatorComponent),
        typeof(LivesComponent),
        typeof(LoadingScreenComponent),
        typeof(MissionFocusComponent),
        typeof(NewRemoteCommandsComponent),
        typeof(PlayerStateServiceComponent),
        typeof(ProgressComponent),
        typeof(ReplayInputComponent),
        typeof(ResourcesComponent),
        typeof(ResourcesModifierComponent),
        typeof(SceneLoaderComponent),
        typeof(SceneLoadingComponent),
        typeof(ServerTimeComponent),
        typeof(ShowMeLevelAfterSwitchingWorldsComponent),
        typeof(SoundEffectComponent),
        typeof(UIRootComponent),
        typeof(UIScreenComponent),
        typeof(UIScreenConfigurationComponent)
    };
}
