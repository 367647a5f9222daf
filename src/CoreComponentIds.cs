/// <summary>
/// Assigns each core-pool component kind a fixed integer id from 0 to 199 and keeps two parallel
/// tables, componentNames and componentTypes, in which position i describes the kind whose id is i.
/// Pools.core sizes its pool with TotalComponents and passes both tables, labelled "Core Pool", to
/// Entitas.PoolMetaData, so each id is a slot in that pool. The three lists must stay in lockstep.
/// Adding, removing or moving one kind means renumbering every later constant and editing both
/// arrays at the same position; otherwise every later id would name the wrong component.
/// </summary>
public static class CoreComponentIds {
    /// <summary>
    /// Companion and Timer take ids 0 and 1, ahead of everything else. From Activated at 2 onward,
    /// the ids follow the case-insensitive order of the component type names. Both arrays open with
    /// these same two entries.
    /// </summary>
    public const int Companion = 0;

    public const int Timer = 1;

    /// <summary>
    /// Starts the sorted run, where each id is its position in the run plus two. A new kind sorted
    /// in anywhere here pushes every later id up by one and also shifts the matching array entries.
    /// </summary>
    public const int Activated = 2;

    /// <summary>
    /// Sorting uses the full type names, and ActiveAreaAnchorComponent comes before
    /// ActiveAreaComponent because A precedes C after the shared prefix. That is why the longer
    /// name gets 3 and ActiveArea gets 4, even though "ActiveArea" alone would sort first.
    /// </summary>
    public const int ActiveAreaAnchor = 3;

    public const int ActiveArea = 4;

    /// <summary>
    /// The same number, 5, is MetaComponentIds.Companions in the meta table. Ids index only their
    /// own pool, so a core id must never be used against Pools.meta or the other way round.
    /// </summary>
    public const int ActiveCompanionGems = 5;

    public const int Animating = 6;

    public const int Animation = 7;

    /// <summary>
    /// As a worked lookup, componentNames[22] is "Boss" and componentTypes[22] is
    /// typeof(BossComponent). BossChildSpawnedComponent sorts just before it because C in Child
    /// precedes C in Component only at the following letter, h against o.
    /// </summary>
    public const int AnimationDelay = 8;

    public const int BackgroundFillContiguous = 9;

    public const int Bandit = 10;

    /// <summary>
    /// The type at index 11 is BanditDidOccupy, which has no Component suffix, so its display name
    /// and type name are identical. It still follows Bandit at 10 because BanditC sorts before
    /// BanditD.
    /// </summary>
    public const int BanditDidOccupy = 11;

    public const int BanditHidden = 12;

    public const int BanditHostable = 13;

    public const int BanditViewControllerInfo = 14;

    public const int Blank = 15;

    public const int BlastHolder = 16;

    /// <summary>
    /// Ordering ignores case. Blocker (17) comes before BlockSpawnSupergems (18) because e precedes
    /// s once case is set aside, although a plain ordinal comparison would put the capital S first.
    /// </summary>
    public const int Blocker = 17;

    public const int BlockSpawnSupergems = 18;

    public const int BoardContext = 19;

    public const int Bomb = 20;

    public const int BossChildSpawned = 21;

    public const int Boss = 22;

    public const int BossViewControllerInfo = 23;

    public const int Bridge = 24;

    public const int BringDown = 25;

    /// <summary>
    /// CageComponent, CagedComponent and CageHostComponent compare as cagec, caged and cageh. That
    /// gives them the consecutive ids 26, 27 and 28.
    /// </summary>
    public const int Cage = 26;

    public const int Caged = 27;

    public const int CageHost = 28;

    public const int CageViewControllerInfo = 29;

    public const int Camera = 30;

    public const int CameraTransformOffset = 31;

    public const int CarryableByBandit = 32;

    /// <summary>
    /// CascadesComponent sorts before CascadeStatisticsComponent because their names split at c
    /// against t after cascades. So Cascades is 33 and CascadeStatistics 34.
    /// </summary>
    public const int Cascades = 33;

    public const int CascadeStatistics = 34;

    public const int Celebrating = 35;

    /// <summary>
    /// Collectable (36), CollectableDisabled (37), CollectCollectables (38) and Collected (39)
    /// follow the letters after collect: a, a, c, e. Within the first pair, ComponentC precedes D.
    /// </summary>
    public const int Collectable = 36;

    public const int CollectableDisabled = 37;

    public const int CollectCollectables = 38;

    public const int Collected = 39;

    public const int ColorBlob = 40;

    public const int ColorBlobViewControllerInfo = 41;

    public const int ColorId = 42;

    public const int ColorRemover = 43;

    public const int ColorWeights = 44;

    public const int ComboSupergem = 45;

    public const int CompanionAttack = 46;

    public const int CompanionCharging = 47;

    public const int CompanionControllerLink = 48;

    public const int CompanionControllerNeedsReset = 49;

    public const int CompanionDialogLine = 50;

    public const int CompanionGem = 51;

    public const int CompanionGemSoul = 52;

    public const int CompanionGemSpawnHost = 53;

    public const int CompanionGemSpawnPositions = 54;

    public const int CompanionGemViewController = 55;

    public const int CompanionState = 56;

    /// <summary>
    /// CompanionTarget1 through CompanionTarget7 hold the unbroken ids 57 to 63, so target number n
    /// has id 56 + n. Their names and types sit at those same seven indices in both arrays.
    /// </summary>
    public const int CompanionTarget1 = 57;

    public const int CompanionTarget2 = 58;

    public const int CompanionTarget3 = 59;

    public const int CompanionTarget4 = 60;

    public const int CompanionTarget5 = 61;

    public const int CompanionTarget6 = 62;

    public const int CompanionTarget7 = 63;

    public const int CreatedByMatch = 64;

    public const int CustomDespawnAnimation = 65;

    public const int DamagableByNeighbor = 66;

    public const int DamageByPieceType = 67;

    /// <summary>
    /// DamagedByGemThisTurnComponent (68), DamagedComponent (69) and DamagedInNextRoundComponent
    /// (70) split after Damaged at B, C and I. That is why the bare Damaged lands between its two
    /// longer relatives.
    /// </summary>
    public const int DamagedByGemThisTurn = 68;

    public const int Damaged = 69;

    public const int DamagedInNextRound = 70;

    public const int DamagesNeighbors = 71;

    public const int DefinitionSymbol = 72;

    /// <summary>
    /// DestroyAnimationComponent precedes DestroyComponent because A comes before C. So the
    /// animation kind is 73 and Destroy is 74.
    /// </summary>
    public const int DestroyAnimation = 73;

    public const int Destroy = 74;

    public const int DiagonalTricklingDirection = 75;

    public const int DismissCompanionAttackTutorial = 76;

    public const int EmphasizedSprite = 77;

    public const int EmphasizePositions = 78;

    public const int EmphasizePossibleMoves = 79;

    public const int FillBoardDispenser = 80;

    public const int Follower = 81;

    /// <summary>
    /// GameboardElement, GameBoardGrid and GameboardView compare letter by letter while ignoring
    /// case. The capital B changes nothing, and e, g and v give 82, 83 and 84.
    /// </summary>
    public const int GameboardElement = 82;

    public const int GameBoardGrid = 83;

    public const int GameboardView = 84;

    public const int GameOver = 85;

    public const int Gem = 86;

    public const int GridLayerPriority = 87;

    /// <summary>
    /// For any id from 0 to 199, componentNames[id] and componentTypes[id] describe the same kind.
    /// Here, index 88 yields "GridPosition" and typeof(GridPositionComponent).
    /// </summary>
    public const int GridPosition = 88;

    public const int Health = 89;

    public const int HideCompanionSpeechLine = 90;

    public const int HintingMatch = 91;

    public const int HostState = 92;

    public const int Id = 93;

    public const int ImmuneToOil = 94;

    public const int InitialHealth = 95;

    public const int InitialSpawn = 96;

    public const int Input = 97;

    public const int Item = 98;

    public const int ItemLover = 99;

    public const int ItemLoverHost = 100;

    /// <summary>
    /// The three ItemLoverJump kinds differ after Jump as From, Off and OnTo. Comparing f with o,
    /// and then f with n, gives 101, 102 and 103.
    /// </summary>
    public const int ItemLoverJumpFromHostToHost = 101;

    public const int ItemLoverJumpOffHost = 102;

    public const int ItemLoverJumpOnToHost = 103;

    public const int ItemLoverViewControllerInfo = 104;

    public const int ItemSprite = 105;

    public const int ItemView = 106;

    public const int LastHurrah = 107;

    public const int LerpTimeScale = 108;

    /// <summary>
    /// LevelComponent sorts before LevelEditorBanditHostComponent because C precedes E. So Level is
    /// 109 and the editor-host kind is 110.
    /// </summary>
    public const int Level = 109;

    public const int LevelEditorBanditHost = 110;

    public const int LevelEditorPrefillGem = 111;

    public const int LineRemoverBarrier = 112;

    /// <summary>
    /// LineRemoverBarrierComponent precedes LineRemoverComponent, B before C. So the barrier kind
    /// takes 112 and LineRemover takes 113.
    /// </summary>
    public const int LineRemover = 113;

    public const int MandatoryMove = 114;

    public const int MandatoryMoveView = 115;

    public const int MatchableDisabled = 116;

    public const int MatchHintCountdown = 117;

    public const int MegaGem = 118;

    public const int MegaGemViewControllerInfo = 119;

    /// <summary>
    /// MobsComponent sorts before MobsMovementDisabledComponent because C precedes M. So Mobs is
    /// 120 and the movement kind is 121.
    /// </summary>
    public const int Mobs = 120;

    public const int MobsMovementDisabled = 121;

    public const int MovableBlockerViewControllerInfo = 122;

    public const int MovesCount = 123;

    public const int MovesCountDisplayModifier = 124;

    public const int NoBackground = 125;

    public const int OccupiedByBandit = 126;

    public const int Oil = 127;

    public const int OilCover = 128;

    public const int OilCoverViewControllerInfo = 129;

    public const int OilPuddle = 130;

    public const int OilPuddleViewControllerInfo = 131;

    public const int OilSpawnedByBoss = 132;

    public const int OilStun = 133;

    public const int OilViewControllerInfo = 134;

    public const int OutOfMoves = 135;

    public const int PartialMatch = 136;

    public const int PartialPossibleMove = 137;

    public const int Path = 138;

    public const int PieceType = 139;

    public const int PieceViewController = 140;

    public const int PieceViewControllerInfo = 141;

    public const int Plain = 142;

    public const int PossibleMoves = 143;

    public const int PreshapedMatches = 144;

    public const int PreventProxyDamage = 145;

    public const int RandomGem = 146;

    public const int RemoveColor = 147;

    public const int ReplacedPiece = 148;

    public const int ResolveGameBoard = 149;

    public const int Resurrected = 150;

    public const int Rooms = 151;

    public const int ScoreBonus = 152;

    /// <summary>
    /// ScoreBonusComponent, at 152, sorts before ScoreComponent because B precedes C. The remaining
    /// Score kinds follow at 154 to 156 in the order E, M, Q.
    /// </summary>
    public const int Score = 153;

    public const int ScoreEvents = 154;

    public const int ScoreMultiplier = 155;

    public const int ScoreQueue = 156;

    /// <summary>
    /// The type at index 157 is ScreenPositionHighlight, with no Component suffix. It sorts after
    /// ScoreQueue because r follows o in the third letter, and before Selected because c precedes
    /// e.
    /// </summary>
    public const int ScreenPositionHighlight = 157;

    public const int Selected = 158;

    public const int ShapedMatches = 159;

    public const int ShowCompanionSpeechLine = 160;

    public const int Shuffleable = 161;

    public const int SoulDestination = 162;

    public const int SpawnableItems = 163;

    public const int SpawnedByBoss = 164;

    public const int SpawnedBySuperGemEater = 165;

    public const int SpawningAvoidPositions = 166;

    public const int SpawnsCompanionGem = 167;

    public const int SpawnSupergemInShapedMatch = 168;

    public const int State = 169;

    public const int StaticBlockerViewControllerInfo = 170;

    public const int Stunned = 171;

    public const int SuperBomb = 172;

    /// <summary>
    /// SuperGemActivatedComponent (173) precedes SuperGemComponent (174), A before C, which in turn
    /// precedes SuperGemEaterComponent (175), C before E.
    /// </summary>
    public const int SuperGemActivated = 173;

    public const int SuperGem = 174;

    public const int SuperGemEater = 175;

    public const int SuperGemEaterEatable = 176;

    public const int SuperGemEaterEatableDisabled = 177;

    /// <summary>
    /// The type at index 178 is SuperGemEaterTarget, without the Component suffix. It still falls
    /// between EatableDisabled at 177 and ViewControllerInfo at 179 because E, T and V are in
    /// order.
    /// </summary>
    public const int SuperGemEaterTarget = 178;

    public const int SuperGemEaterViewControllerInfo = 179;

    /// <summary>
    /// SuperGemsCollected (180) comes after every SuperGemEater kind because s follows e after
    /// SuperGem. It comes before SuperGemTrail (181) because s precedes t.
    /// </summary>
    public const int SuperGemsCollected = 180;

    public const int SuperGemTrail = 181;

    /// <summary>
    /// SwapComponent sorts before SwappableComponent because c precedes p after Swap. So Swap is
    /// 182 and Swappable is 183.
    /// </summary>
    public const int Swap = 182;

    public const int Swappable = 183;

    public const int SwappableDisabled = 184;

    public const int TargetedByCompanion = 185;

    public const int Teleportable = 186;

    /// <summary>
    /// TeleportableComponent and TeleportedComponent split at a against e after Teleport. That
    /// gives 186 and 187.
    /// </summary>
    public const int Teleported = 187;

    public const int TimeController = 188;

    public const int Trickleable = 189;

    public const int TrickleableDisabled = 190;

    public const int TutorialMoveHint = 191;

    public const int UndoSwap = 192;

    public const int UpdateViewPosition = 193;

    public const int UseViewObjectPool = 194;

    /// <summary>
    /// View (195), ViewInfo (196) and ViewInitializer (197) split after View at C, then I. Info and
    /// Initializer then split at f against i.
    /// </summary>
    public const int View = 195;

    public const int ViewInfo = 196;

    public const int ViewInitializer = 197;

    public const int ViewObjectPool = 198;

    /// <summary>
    /// ViewObjectPoolComponent precedes ViewObjectPoolsComponent because c precedes s when case is
    /// ignored. That makes ViewObjectPools the last id, 199.
    /// </summary>
    public const int ViewObjectPools = 199;

    /// <summary>
    /// Equals the last id, 199, plus one, and also the length of each array. Pools.core passes it
    /// as the pool's component count, so every id above must stay below this value.
    /// </summary>
    public const int TotalComponents = 200;

    /// <summary>
    /// Entry i is the display name for id i, handed to the pool metadata. For example, index 0 is
    /// "Companion" and index 199 is "ViewObjectPools". The list must hold exactly TotalComponents
    /// entries in constant order.
    /// </summary>
    public static readonly string[] componentNames = {
        "Companion",
        "Timer",
        "Activated",
        "ActiveAreaAnchor",
        "ActiveArea",
        "ActiveCompanionGems",
        "Animating",
        "Animation",
        "AnimationDelay",
        "BackgroundFillContiguous",
        "Bandit",
        "BanditDidOccupy",
        "BanditHidden",
        "BanditHostable",
        "BanditViewControllerInfo",
        "Blank",
        "BlastHolder",
        "Blocker",
        "BlockSpawnSupergems",
        "BoardContext",
        "Bomb",
        "BossChildSpawned",
        "Boss",
        "BossViewControllerInfo",
        "Bridge",
        "BringDown",
        "Cage",
        "Caged",
        "CageHost",
        "CageViewControllerInfo",
        "Camera",
        "CameraTransformOffset",
        "CarryableByBandit",
        "Cascades",
        "CascadeStatistics",
        "Celebrating",
        "Collectable",
        "CollectableDisabled",
        "CollectCollectables",
        "Collected",
        "ColorBlob",
        "ColorBlobViewControllerInfo",
        "ColorId",
        "ColorRemover",
        "ColorWeights",
        "ComboSupergem",
        "CompanionAttack",
        "CompanionCharging",
        "CompanionControllerLink",
        "CompanionControllerNeedsReset",
        "CompanionDialogLine",
        "CompanionGem",
        "CompanionGemSoul",
        "CompanionGemSpawnHost",
        "CompanionGemSpawnPositions",
        "CompanionGemViewController",
        "CompanionState",
        "CompanionTarget1",
        "CompanionTarget2",
        "CompanionTarget3",
        "CompanionTarget4",
        "CompanionTarget5",
        "CompanionTarget6",
        "CompanionTarget7",
        "CreatedByMatch",
        "CustomDespawnAnimation",
        "DamagableByNeighbor",
        "DamageByPieceType",
        "DamagedByGemThisTurn",
        "Damaged",
        "DamagedInNextRound",
        "DamagesNeighbors",
        "DefinitionSymbol",
        "DestroyAnimation",
        "Destroy",
        "DiagonalTricklingDirection",
        "DismissCompanionAttackTutorial",
        "EmphasizedSprite",
        "EmphasizePositions",
        "EmphasizePossibleMoves",
        "FillBoardDispenser",
        "Follower",
        "GameboardElement",
        "GameBoardGrid",
        "GameboardView",
        "GameOver",
        "Gem",
        "GridLayerPriority",
        "GridPosition",
        "Health",
        "HideCompanionSpeechLine",
        "HintingMatch",
        "HostState",
        "Id",
        "ImmuneToOil",
        "InitialHealth",
        "InitialSpawn",
        "Input",
        "Item",
        "ItemLover",
        "ItemLoverHost",
        "ItemLoverJumpFromHostToHost",
        "ItemLoverJumpOffHost",
        "ItemLoverJumpOnToHost",
        "ItemLoverViewControllerInfo",
        "ItemSprite",
        "ItemView",
        "LastHurrah",
        "LerpTimeScale",
        "Level",
        "LevelEditorBanditHost",
        "LevelEditorPrefillGem",
        "LineRemoverBarrier",
        "LineRemover",
        "MandatoryMove",
        "MandatoryMoveView",
        "MatchableDisabled",
        "MatchHintCountdown",
        "MegaGem",
        "MegaGemViewControllerInfo",
        "Mobs",
        "MobsMovementDisabled",
        "MovableBlockerViewControllerInfo",
        "MovesCount",
        "MovesCountDisplayModifier",
        "NoBackground",
        "OccupiedByBandit",
        "Oil",
        "OilCover",
        "OilCoverViewControllerInfo",
        "OilPuddle",
        "OilPuddleViewControllerInfo",
        "OilSpawnedByBoss",
        "OilStun",
        "OilViewControllerInfo",
        "OutOfMoves",
        "PartialMatch",
        "PartialPossibleMove",
        "Path",
        "PieceType",
        "PieceViewController",
        "PieceViewControllerInfo",
        "Plain",
        "PossibleMoves",
        "PreshapedMatches",
        "PreventProxyDamage",
        "RandomGem",
        "RemoveColor",
        "ReplacedPiece",
        "ResolveGameBoard",
        "Resurrected",
        "Rooms",
        "ScoreBonus",
        "Score",
        "ScoreEvents",
        "ScoreMultiplier",
        "ScoreQueue",
        "ScreenPositionHighlight",
        "Selected",
        "ShapedMatches",
        "ShowCompanionSpeechLine",
        "Shuffleable",
        "SoulDestination",
        "SpawnableItems",
        "SpawnedByBoss",
        "SpawnedBySuperGemEater",
        "SpawningAvoidPositions",
        "SpawnsCompanionGem",
        "SpawnSupergemInShapedMatch",
        "State",
        "StaticBlockerViewControllerInfo",
        "Stunned",
        "SuperBomb",
        "SuperGemActivated",
        "SuperGem",
        "SuperGemEater",
        "SuperGemEaterEatable",
        "SuperGemEaterEatableDisabled",
        "SuperGemEaterTarget",
        "SuperGemEaterViewControllerInfo",
        "SuperGemsCollected",
        "SuperGemTrail",
        "Swap",
        "Swappable",
        "SwappableDisabled",
        "TargetedByCompanion",
        "Teleportable",
        "Teleported",
        "TimeController",
        "Trickleable",
        "TrickleableDisabled",
        "TutorialMoveHint",
        "UndoSwap",
        "UpdateViewPosition",
        "UseViewObjectPool",
        "View",
        "ViewInfo",
        "ViewInitializer",
        "ViewObjectPool",
        "ViewObjectPools"
    };

    /// <summary>
    /// Entry i is the component class for id i. Apart from the three suffix-less types, each class
    /// is its display name plus Component. Moving an entry here without moving its name and
    /// constant would bind an id to the wrong class.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(CompanionComponent),
        typeof(TimerComponent),
        typeof(ActivatedComponent),
        typeof(ActiveAreaAnchorComponent),
        typeof(ActiveAreaComponent),
        typeof(ActiveCompanionGemsComponent),
        typeof(AnimatingComponent),
        typeof(AnimationComponent),
        typeof(AnimationDelayComponent),
        typeof(BackgroundFillContiguousComponent),
        typeof(BanditComponent),
        typeof(BanditDidOccupy),
        typeof(BanditHiddenComponent),
        typeof(BanditHostableComponent),
        typeof(BanditViewControllerInfoComponent),
        typeof(BlankComponent),
        typeof(BlastHolderComponent),
        typeof(BlockerComponent),
        typeof(BlockSpawnSupergemsComponent),
        typeof(BoardContextComponent),
        typeof(BombComponent),
        typeof(BossChildSpawnedComponent),
        typeof(BossComponent),
        typeof(BossViewControllerInfoComponent),
        typeof(BridgeComponent),
        typeof(BringDownComponent),
        typeof(CageComponent),
        typeof(CagedComponent),
        typeof(CageHostComponent),
        typeof(CageViewControllerInfoComponent),
        typeof(CameraComponent),
        typeof(CameraTransformOffsetComponent),
        typeof(CarryableByBanditComponent),
        typeof(CascadesComponent),
        typeof(CascadeStatisticsComponent),
        typeof(CelebratingComponent),
        typeof(CollectableComponent),
        typeof(CollectableDisabledComponent),
        typeof(CollectCollectablesComponent),
        typeof(CollectedComponent),
        typeof(ColorBlobComponent),
        typeof(ColorBlobViewControllerInfoComponent),
        typeof(ColorIdComponent),
        typeof(ColorRemoverComponent),
        typeof(ColorWeightsComponent),
        typeof(ComboSupergemComponent),
        typeof(CompanionAttackComponent),
        typeof(CompanionChargingComponent),
        typeof(CompanionControllerLinkComponent),
        typeof(CompanionControllerNeedsResetComponent),
        typeof(CompanionDialogLineComponent),
        typeof(CompanionGemComponent),
        typeof(CompanionGemSoulComponent),
        typeof(CompanionGemSpawnHostComponent),
        typeof(CompanionGemSpawnPositionsComponent),
        typeof(CompanionGemViewControllerComponent),
        typeof(CompanionStateComponent),
        typeof(CompanionTarget1Component),
        typeof(CompanionTarget2Component),
        typeof(CompanionTarget3Component),
        typeof(CompanionTarget4Component),
        typeof(CompanionTarget5Component),
        typeof(CompanionTarget6Component),
        typeof(CompanionTarget7Component),
        typeof(CreatedByMatchComponent),
        typeof(CustomDespawnAnimationComponent),
        typeof(DamagableByNeighborComponent),
        typeof(DamageByPieceTypeComponent),
        typeof(DamagedByGemThisTurnComponent),
        typeof(DamagedComponent),
        typeof(DamagedInNextRoundComponent),
        typeof(DamagesNeighborsComponent),
        typeof(DefinitionSymbolComponent),
        typeof(DestroyAnimationComponent),
        typeof(DestroyComponent),
        typeof(DiagonalTricklingDirectionComponent),
        typeof(DismissCompanionAttackTutorialComponent),
        typeof(EmphasizedSpriteComponent),
        typeof(EmphasizePositionsComponent),
        typeof(EmphasizePossibleMovesComponent),
        typeof(FillBoardDispenserComponent),
        typeof(FollowerComponent),
        typeof(GameboardElementComponent),
        typeof(GameBoardGridComponent),
        typeof(GameboardViewComponent),
        typeof(GameOverComponent),
        typeof(GemComponent),
        typeof(GridLayerPriorityComponent),
        typeof(GridPositionComponent),
        typeof(HealthComponent),
        typeof(HideCompanionSpeechLineComponent),
        typeof(HintingMatchComponent),
        typeof(HostStateComponent),
        typeof(IdComponent),
        typeof(ImmuneToOilComponent),
        typeof(InitialHealthComponent),
        typeof(InitialSpawnComponent),
        typeof(InputComponent),
        typeof(ItemComponent),
        typeof(ItemLoverComponent),
        typeof(ItemLoverHostComponent),
        typeof(ItemLoverJumpFromHostToHostComponent),
        typeof(ItemLoverJumpOffHostComponent),
        typeof(ItemLoverJumpOnToHostComponent),
        typeof(ItemLoverViewControllerInfoComponent),
        typeof(ItemSpriteComponent),
        typeof(ItemViewComponent),
        typeof(LastHurrahComponent),
        typeof(LerpTimeScaleComponent),
        typeof(LevelComponent),
        typeof(LevelEditorBanditHostComponent),
        typeof(LevelEditorPrefillGemComponent),
        typeof(LineRemoverBarrierComponent),
        typeof(LineRemoverComponent),
        typeof(MandatoryMoveComponent),
        typeof(MandatoryMoveViewComponent),
        typeof(MatchableDisabledComponent),
        typeof(MatchHintCountdownComponent),
        typeof(MegaGemComponent),
        typeof(MegaGemViewControllerInfoComponent),
        typeof(MobsComponent),
        typeof(MobsMovementDisabledComponent),
        typeof(MovableBlockerViewControllerInfoComponent),
        typeof(MovesCountComponent),
        typeof(MovesCountDisplayModifierComponent),
        typeof(NoBackgroundComponent),
        typeof(OccupiedByBanditComponent),
        typeof(OilComponent),
        typeof(OilCoverComponent),
        typeof(OilCoverViewControllerInfoComponent),
        typeof(OilPuddleComponent),
        typeof(OilPuddleViewControllerInfoComponent),
        typeof(OilSpawnedByBossComponent),
        typeof(OilStunComponent),
        typeof(OilViewControllerInfoComponent),
        typeof(OutOfMovesComponent),
        typeof(PartialMatchComponent),
        typeof(PartialPossibleMoveComponent),
        typeof(PathComponent),
        typeof(PieceTypeComponent),
        typeof(PieceViewControllerComponent),
        typeof(PieceViewControllerInfoComponent),
        typeof(PlainComponent),
        typeof(PossibleMovesComponent),
        typeof(PreshapedMatchesComponent),
        typeof(PreventProxyDamageComponent),
        typeof(RandomGemComponent),
        typeof(RemoveColorComponent),
        typeof(ReplacedPieceComponent),
        typeof(ResolveGameBoardComponent),
        typeof(ResurrectedComponent),
        typeof(RoomsComponent),
        typeof(ScoreBonusComponent),
        typeof(ScoreComponent),
        typeof(ScoreEventsComponent),
        typeof(ScoreMultiplierComponent),
        typeof(ScoreQueueComponent),
        typeof(ScreenPositionHighlight),
        typeof(SelectedComponent),
        typeof(ShapedMatchesComponent),
        typeof(ShowCompanionSpeechLineComponent),
        typeof(ShuffleableComponent),
        typeof(SoulDestinationComponent),
        typeof(SpawnableItemsComponent),
        typeof(SpawnedByBossComponent),
        typeof(SpawnedBySuperGemEaterComponent),
        typeof(SpawningAvoidPositionsComponent),
        typeof(SpawnsCompanionGemComponent),
        typeof(SpawnSupergemInShapedMatchComponent),
        typeof(StateComponent),
        typeof(StaticBlockerViewControllerInfoComponent),
        typeof(StunnedComponent),
        typeof(SuperBombComponent),
        typeof(SuperGemActivatedComponent),
        typeof(SuperGemComponent),
        typeof(SuperGemEaterComponent),
        typeof(SuperGemEaterEatableComponent),
        typeof(SuperGemEaterEatableDisabledComponent),
        typeof(SuperGemEaterTarget),
        typeof(SuperGemEaterViewControllerInfoComponent),
        typeof(SuperGemsCollectedComponent),
        typeof(SuperGemTrailComponent),
        typeof(SwapComponent),
        typeof(SwappableComponent),
        typeof(SwappableDisabledComponent),
        typeof(TargetedByCompanionComponent),
        typeof(TeleportableComponent),
        typeof(TeleportedComponent),
        typeof(TimeControllerComponent),
        typeof(TrickleableComponent),
        typeof(TrickleableDisabledComponent),
        typeof(TutorialMoveHintComponent),
        typeof(UndoSwapComponent),
        typeof(UpdateViewPositionComponent),
        typeof(UseViewObjectPoolComponent),
        typeof(ViewComponent),
        typeof(ViewInfoComponent),
        typeof(ViewInitializerComponent),
        typeof(ViewObjectPoolComponent),
        typeof(ViewObjectPoolsComponent)
    };
}
