/*
 * Builds the whole match-three core game loop as one nested tree of Entitas systems and returns
 * its root. Shared groups are created once: render, animation, phase cleanup, shuffle and the
 * board resolve group. The same instances are then added into many per-State phases, so one system
 * object runs from several phases and any state it holds is shared between them. The phases are
 * added in the order of the game's turn, followed by an always-on group. Headless builds keep
 * every group but leave the render and animation groups empty, so game logic runs without views.
 */
using System.Linq;
using UnityEngine;
using Entitas;

public class CoreGameSystems
{
	/// <summary>
	/// Wires the full tree for one game session and returns it. The pool must already hold what the
	/// systems read, such as the meta pool's playerStateService and the gameSession component on
	/// gameSessionEntity. replayEntity is passed only to the wait-for-input phase, and headless
	/// only to the render, animation and always-on builders.
	/// </summary>
	public static InspectableFeature CreateSystems(Pool corePool, Pool metaPool, GameObject sceneRoot, Entity gameSessionEntity, string currentWorldId, Entity replayEntity = null, bool headless = false)
	{
		// The pool's state is set to Initialize before any system is built, so the tree starts in
		// the same State that the init phase is registered with.
		corePool.SetState(State.Initialize);

        // Built first because the animation group and the always-on group both take this same
        // instance.
        var renderSystems = CreateRenderSystems(corePool, headless);
        // In headless mode this comes back as an empty SagaFeature. Phases that add it then get a
        // child that does nothing.
        var animationSystems = CreateAnimationSystems(corePool, renderSystems, headless);
        // A single instance is shared by the resolve group and by several phases. Its
        // DestroyEntitySystem therefore runs after each of those phases' own systems.
        var phaseCleanupSystems = CreatePhaseCleanupSystems(corePool);
        // Shared by the ResolveAfterRoomChange phase and the Shuffle phase.
        var shuffleSystems = CreateShuffleSystems(corePool);

        // resolve systems
        var resolvePhaseSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Resolve Phase Systems"));
        // Fixed order for every resolve pass: board logic, then the animation group, then the
        // phase cleanup group. This composite is nested into many phases below, so any change to
        // it affects each of them.
        resolvePhaseSystems
            .Add(CreateResolveGameBoardSystems(corePool, metaPool, gameSessionEntity))
            .Add(animationSystems)
            .Add(phaseCleanupSystems);
        // Root of the tree and the value returned. It is wrapped through corePool.CreateSystem
        // like every other group.
        var savedSystems = (InspectableFeature)corePool.CreateSystem(new InspectableFeature("Core Game Systems"));

        // Children of an Entitas Systems run in the order they are added. The phases below
        // therefore execute in this sequence on each tick, followed by the always-on group, which
        // is added last.
        savedSystems
		// Setup game board
		.Add(CreateInitSystems(State.Initialize, corePool, metaPool, sceneRoot, gameSessionEntity, resolvePhaseSystems))

		// Core game loop starts here
		.Add(corePool.CreateSystem(new DetermineBanditHostableSystem()))
		.Add(ResolveAfterRoomChangeSystems(State.ResolveAfterRoomChange, corePool, shuffleSystems, resolvePhaseSystems))
        .Add(LastHurrahSystems(State.LastHurrah, corePool, resolvePhaseSystems, animationSystems, phaseCleanupSystems))
        .Add(CreateScoreBonusSystems(State.ScoreBonus, corePool, animationSystems, metaPool.playerStateService.instance.GetPlayerState()))
		.Add(CreateWaitForInputSystems(State.WaitForInput, corePool, gameSessionEntity, currentWorldId, replayEntity, animationSystems, metaPool.playerStateService.instance))
		.Add(CreateResolveInputSystems(State.ResolveInput, corePool, resolvePhaseSystems))
        .Add(CreateCompanionAttackSystems(State.CompanionAttack, corePool, animationSystems, resolvePhaseSystems, phaseCleanupSystems))
		.Add(CreateItemLoverSystems(State.ItemLover, corePool, resolvePhaseSystems, animationSystems, phaseCleanupSystems, Definitions.map))
		.Add(CreateResolveItemLoverSystems(State.ResolveItemLover, corePool))
        .Add(BossChildSpawnSystems(State.BossChildSpawn, corePool, resolvePhaseSystems))
        .Add(RoundFeedbackSystems(State.RoundFeedback, corePool, animationSystems, phaseCleanupSystems))
		.Add(CreateShufflePhaseSystems(State.Shuffle, corePool, shuffleSystems, animationSystems, phaseCleanupSystems))
        .Add(CreateResolveShuffleSystems(State.ResolveShuffle, corePool, resolvePhaseSystems))
        .Add(PlaceCompanionGemsSystems(State.PlaceCompanionGems, corePool, gameSessionEntity, animationSystems))
        .Add(DecreaseStunSystems(State.DecreaseStun, corePool, animationSystems))
        .Add(CreateCleanupSystems(State.Cleanup, corePool))

        // systems running always
        .Add(CreateAlwaysOnSystems(corePool, metaPool, renderSystems, headless));

		return savedSystems;
	}


    /// <summary>
    /// Init phase for State.Initialize. It sets up UI, camera, active area, the board and its views
    /// for the session's level. It then runs one full resolve pass on the fresh board before the
    /// views for preplaced companion gems and the level-start render are added.
    /// </summary>
    private static Systems CreateInitSystems(State state, Pool corePool, Pool metaPool, GameObject sceneRoot, Entity gameSessionEntity, Systems resolvePhaseSystems)
    {
        var gameSession = gameSessionEntity.gameSession;
        var level = gameSession.level;

        // Like most phases here, it is built with its State and the predicate !pool.isAnimating.
        var initSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        // Setup controllers
        initSystems
            .Add(corePool.CreateSystem(new InitializeCoreGameUISystem(metaPool, sceneRoot)))
            .Add(corePool.CreateSystem(new InitActiveAreaSystem(level)))
            .Add(corePool.CreateSystem(new InitCoreGameCameraControllerSystem()))
            .Add(corePool.CreateSystem(new CreateGameBoardSystem(level, Definitions.map, gameSession.companions)))
            .Add(corePool.CreateSystem(new UpdateOilPropertiesSystem()))
            .Add(corePool.CreateSystem(new ShuffleInitialBoardSystem(new GameBoardShuffler())))
            .Add(corePool.CreateSystem(new SetupBridgeTilesSystem()))
            .Add(corePool.CreateSystem(new InitCameraSystem(level)))
            .Add(corePool.CreateSystem(new InitCompanionGemPreferredSpawnPositionsSystem(level.preferredCompanionSpawnPositions)))
            .Add(corePool.CreateSystem(new InitSpawningAvoidPositionsSystem(level.avoidSpawnAtPositions)))
            .Add(corePool.CreateSystem(new InitGameBoardViewSystem()))
            .Add(corePool.CreateSystem(new AddGameboardMaskSystem()))
            .Add(corePool.CreateSystem(new InitCoreGameLevelDepthIndicatorViewSystem()))
            .Add(resolvePhaseSystems)
            .Add(corePool.CreateSystem(new AddCompanionGemViewToPreplacedGemsControllerSystem()))
            .Add(corePool.CreateSystem(new RenderLevelstartSystem(gameSession)));
        return initSystems;
    }

    /// <summary>
    /// Input phase. Its predicate is true once the pool has input or when possibleMoves holds zero
    /// moves. So a board with no possible moves satisfies it just as input does, for example when
    /// moves.Length is 0.
    /// </summary>
    private static Systems CreateWaitForInputSystems(State state, Pool corePool, Entity gameSessionEntity, string currentWorldId, Entity replayEntity, Systems animationSystems, IPlayerStateService playerStateService)
    {
        var gameSession = gameSessionEntity.gameSession;
        var level = gameSession.level;
        var waitForInputSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => pool.hasInput || pool.possibleMoves.moves.Length == 0));
        waitForInputSystem.Add(corePool.CreateSystem(new GameOverSystem(gameSessionEntity)));
        // The tutorial system is added only when the level defines a tutorial. Levels without one
        // get this phase without it.
        if (level.tutorial != null)
        {
            waitForInputSystem.Add(corePool.CreateSystem(new TutorialSystem(level.tutorial.steps, level.tutorial.persistentMessage)));
        }
        waitForInputSystem.Add(corePool.CreateSystem(new EmphasizePositionsSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new AddMandatoryMoveAnimationSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new RenderOutOfMovesSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new RenderGameLostSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new QuitCoreGameSystem(currentWorldId)));
        waitForInputSystem.Add(corePool.CreateSystem(new AnimateMatchHintSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new SetCompanionStateSystem(gameSession)));
        // ProcessInputSystem sits before ActivateMegaGemSystem and RecordInputSystem, so those two
        // run after it in the same pass. RecordInputSystem gets a new LevelSessionRecordService
        // for each built tree.
        waitForInputSystem.Add(corePool.CreateSystem(new ProcessInputSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new ActivateMegaGemSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new RecordInputSystem(new LevelSessionRecordService(), gameSessionEntity.gameSession)));
        waitForInputSystem.Add(corePool.CreateSystem(new RemoveMandatoryMoveAnimationSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new StartMatchHintTimerSystem()));
        waitForInputSystem.Add(corePool.CreateSystem(new ShowMatchHintSystem()));
        // The animation group is last, so views run after all input handling in this pass.
        waitForInputSystem.Add(animationSystems);

        return waitForInputSystem;
    }

    /// <summary>
    /// Wraps the shared resolve group in its own phase for State.ResolveInput. It adds no systems
    /// of its own.
    /// </summary>
    private static Systems CreateResolveInputSystems(State state, Pool corePool, Systems resolvePhaseSystems)
    {
        var resolveInputSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        resolveInputSystem.Add(resolvePhaseSystems);
        return resolveInputSystem;
    }

    /// <summary>
    /// Item-lover phase. It moves item lovers and bandits, runs the super-gem-eater feature, and
    /// removes and adds oil stun before oil grows. Then it runs the resolve, animation and phase
    /// cleanup groups in that order. GrowOilSystem receives the definitions map passed in, which
    /// the caller supplies as Definitions.map.
    /// </summary>
    private static Systems CreateItemLoverSystems(State state, Pool corePool, Systems resolvePhaseSystems, Systems animationSystems, Systems phaseCleanupSystems, IPieceDefinitionsMap definitionsMap)
    {
        var itemLoverSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        itemLoverSystems.Add(corePool.CreateSystem(new MoveItemLoverSystem()));
        itemLoverSystems.Add(corePool.CreateSystem(new MoveBanditSystem()));
        itemLoverSystems.Add(corePool.CreateSystem(new SuperGemEaterFeature(corePool)));
        itemLoverSystems.Add(corePool.CreateSystem(new RemoveOilStunSystem()));
        itemLoverSystems.Add(corePool.CreateSystem(new AddOilStunSystem()));
        itemLoverSystems.Add(corePool.CreateSystem(new GrowOilSystem(definitionsMap)));
        itemLoverSystems.Add(resolvePhaseSystems);
        itemLoverSystems.Add(animationSystems);
        itemLoverSystems.Add(phaseCleanupSystems);

        return itemLoverSystems;
    }

    /// <summary>
    /// Returns a phase for State.ResolveItemLover with no child systems. Only its State and the
    /// !pool.isAnimating predicate are set.
    /// </summary>
    private static Systems CreateResolveItemLoverSystems(State state, Pool corePool)
    {
        var resolveItemLoverSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        return resolveItemLoverSystem;
    }

    /// <summary>
    /// Shuffle phase. It runs the shared shuffle group, then animation, then phase cleanup. It does
    /// not include the resolve group; that runs in the ResolveShuffle phase added right after it in
    /// the root.
    /// </summary>
    static Systems CreateShufflePhaseSystems(State state, Pool corePool, Systems shuffleSystems, Systems animationSystems, Systems phaseCleanupSystems)
    {
        var shuffleSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        shuffleSystem
            .Add(shuffleSystems)
            .Add(animationSystems)
            .Add(phaseCleanupSystems);

        return shuffleSystem;
    }

    /// <summary>
    /// Holds only ShuffleSystem. It is a separate group so the same instance can be added to both
    /// the Shuffle and ResolveAfterRoomChange phases.
    /// </summary>
    private static Systems CreateShuffleSystems(Pool corePool)
    {
        var shuffleSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Shuffle"));
        shuffleSystems.Add(corePool.CreateSystem(new ShuffleSystem()));
        return shuffleSystems;
    }

    private static Systems CreateResolveShuffleSystems(State state, Pool corePool, Systems resolvePhaseSystems)
    {
        var resolveShuffleSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        resolveShuffleSystems.Add(resolvePhaseSystems);
        return resolveShuffleSystems;
    }

    /// <summary>
    /// Companion attack phase. FindCompanionTargetsSystem runs first, before the resolve group,
    /// then animation and phase cleanup. Note that resolvePhaseSystems already ends with animation
    /// and phase cleanup, so both groups run twice in one pass of this phase.
    /// </summary>
    private static Systems CreateCompanionAttackSystems(State state, Pool corePool, Systems animationSystems, Systems resolvePhaseSystems, Systems phaseCleanupSystems)
    {
        var attackSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        attackSystem.Add(corePool.CreateSystem(new FindCompanionTargetsSystem()));
        attackSystem.Add(resolvePhaseSystems);
        attackSystem.Add(animationSystems);
        attackSystem.Add(phaseCleanupSystems);
        return attackSystem;
    }

    /// <summary>
    /// Boss child spawn phase. BossChildSpawnSystem reads Definitions.map directly and is followed
    /// by one resolve pass.
    /// </summary>
    private static Systems BossChildSpawnSystems(State state, Pool corePool, Systems resolvePhaseSystems)
    {
        var bossChildSpawnSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        bossChildSpawnSystems.Add(corePool.CreateSystem(new BossChildSpawnSystem(Definitions.map)));
        bossChildSpawnSystems.Add(resolvePhaseSystems);
        return bossChildSpawnSystems;
    }

    /// <summary>
    /// Round feedback phase. Rooms, active area movement, teleport, companion decharging and
    /// celebration run in this order before animation and phase cleanup.
    /// </summary>
    private static Systems RoundFeedbackSystems(State state, Pool corePool, Systems animationSystems, Systems phaseCleanupSystems)
    {
        var roundFeedbackSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        roundFeedbackSystems
            .Add(corePool.CreateSystem(new RoomsSystem()))
            .Add(corePool.CreateSystem(new ActiveAreaMoveSystem()))
            .Add(corePool.CreateSystem(new TeleportSystem()))
            .Add(corePool.CreateSystem(new SetCompanionDechargingSystem()))
            .Add(corePool.CreateSystem(new CelebrationSystem()))
            .Add(corePool.CreateSystem(new ShowCelebrationPanelSystem()))
            .Add(animationSystems)
            .Add(phaseCleanupSystems);
        return roundFeedbackSystems;
    }

    /// <summary>
    /// Last-hurrah phase, with an order of three blocks. Detection and its render run and are
    /// animated and cleaned up first. Then ScoreMovesLeftSystem and
    /// SpawnCombogemsForMovesLeftSystem run before a resolve pass. FireSupergemsOnLastHurrahSystem
    /// comes after that resolve pass, so anything it changes is resolved only on a later pass.
    /// </summary>
    private static Systems LastHurrahSystems(State state, Pool corePool, Systems resolvePhaseSystems, Systems animationSystems, Systems phaseCleanupSystems)
    {
        var lastHurrahSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        lastHurrahSystems
            .Add(corePool.CreateSystem(new DetectLastHurrahSystem()))
            .Add(corePool.CreateSystem(new RenderLastHurrahSystem()))
            .Add(animationSystems)
            .Add(phaseCleanupSystems)
            .Add(corePool.CreateSystem(new ScoreMovesLeftSystem()))
            .Add(corePool.CreateSystem(new SpawnCombogemsForMovesLeftSystem()))
            .Add(resolvePhaseSystems)
            .Add(corePool.CreateSystem(new FireSupergemsOnLastHurrahSystem()));

        return lastHurrahSystems;
    }

    /// <summary>
    /// Score bonus phase. The scoreBonus value is read from the player state once, when the tree is
    /// built, and handed to CalculateScoreBonusSystem.
    /// </summary>
    private static Systems CreateScoreBonusSystems(State state, Pool corePool, Systems animationSystems, PlayerState playerState)
    {
        var scoreBonusSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        scoreBonusSystems
            .Add(corePool.CreateSystem(new CalculateScoreBonusSystem(playerState.scoreBonus)))
            .Add(corePool.CreateSystem(new RenderScoreBonusSystem()))
            .Add(animationSystems);

        return scoreBonusSystems;
    }

    /// <summary>
    /// Runs the same resolve group instance twice in one pass: once before the shuffle group and
    /// once after it. The board is resolved both before and after shuffling.
    /// </summary>
    static Systems ResolveAfterRoomChangeSystems(State state, Pool corePool, Systems shuffleSystems, SagaFeature resolvePhaseSystems)
    {
        var resolveAfterRoomChangeSystem = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        resolveAfterRoomChangeSystem.Add(resolvePhaseSystems);
        resolveAfterRoomChangeSystem.Add(shuffleSystems);
        resolveAfterRoomChangeSystem.Add(resolvePhaseSystems);

        return resolveAfterRoomChangeSystem;
    }

    /// <summary>
    /// Companion gem placement phase. One CompanionTypeDispenser is created per built tree from the
    /// level's allowedCompanionFamilies and handed to PlaceCompanionGemSystem. Whatever state the
    /// dispenser keeps lasts for the whole session.
    /// </summary>
    static Systems PlaceCompanionGemsSystems(State state, Pool corePool, Entity gameSessionEntity, Systems animationSystems)
    {
        var gameSession = gameSessionEntity.gameSession;
        var companionTypeDispenser = new CompanionTypeDispenser(gameSession.level.allowedCompanionFamilies);
        var placeGemsSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));

        placeGemsSystems.Add(corePool.CreateSystem(new PlaceCompanionGemSystem(gameSession.companions, companionTypeDispenser, Definitions.map)));
        placeGemsSystems.Add(corePool.CreateSystem(new AnimateDespawnAdditionalCompanionSoulsSystem()));
        placeGemsSystems.Add(animationSystems);

        return placeGemsSystems;
    }

    static Systems CreateCleanupSystems(State state, Pool corePool)
    {
        // Unlike the other phases, the predicate here is the constant true, so it does not depend
        // on any pool flag.
        var cleanupSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => true));
        cleanupSystems.Add(corePool.CreateSystem(new CleanupSystem()));
        return cleanupSystems;
    }

    /// <summary>
    /// Board resolve group shared by many phases. Swap handling, match and possible-move watchers,
    /// undo checks, damage, blockers and enemies, spawning, trickling and cascades run first. Then
    /// come the objective systems, item generation and scoring, with DetectResolveGameBoardSystem
    /// last. Player state is read once here, so additionalMoves is fixed when the tree is built.
    /// </summary>
    private static Systems CreateResolveGameBoardSystems(Pool corePool, Pool metaPool, Entity gameSessionEntity)
    {
        var gameSession = gameSessionEntity.gameSession;
        var level = gameSession.level;

        var resolveSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Resolve Systems"));
        var playerState = metaPool.playerStateService.instance.GetPlayerState();
        var objectiveResolveSystem = CreateObjectiveSystems(corePool, level.objective, gameSessionEntity, playerState.additionalMoves);
        // ScoreConfig is fetched once at build time, and UpdateScoreSystem keeps that instance for
        // the whole session.
        var scoreConfig = GetScoreConfig();

        // Order here follows data dependencies. SwapSystem runs before FindSwapCombinationSystem
        // and CheckUndoSwapSystem before UndoSwapSystem. The scoring systems feed
        // UpdateScoreSystem, which runs after them. UpdateOilPropertiesSystem also appears in the
        // init phase, so oil properties are refreshed both at setup and during every resolve.
        resolveSystems
            .Add(corePool.CreateSystem(new PossibleMoveRemoverSystem()))
            .Add(corePool.CreateSystem(new CreateBoardContextSystem()))
            .Add(corePool.CreateSystem(new SwapSystem()))
            .Add(corePool.CreateSystem(new FindSwapCombinationSystem()))
            .Add(corePool.CreateSystem(new TrackBoardContextSystem()))
            .Add(corePool.CreateSystem(new MatchWatcherSystem()))
            .Add(corePool.CreateSystem(new PossibleMoveWatcherSystem()))
            .Add(corePool.CreateSystem(new MatchMergerSystem()))
            .Add(corePool.CreateSystem(new SquareWatcherSystem()))
            .Add(corePool.CreateSystem(new SquareMatchFilterSystem()))
            .Add(corePool.CreateSystem(new PossibleMoveMergerSystem()))
            .Add(corePool.CreateSystem(new PossibleSupergemMoveWatcherSystem()))
            .Add(corePool.CreateSystem(new CheckUndoSwapSystem()))
            .Add(corePool.CreateSystem(new UndoSwapSystem()))
            .Add(corePool.CreateSystem(new EmphasizeClearSystem()))
            .Add(corePool.CreateSystem(new ApplyDelayedDamageSystem()))
            .Add(corePool.CreateSystem(new DamagingFeature(corePool)))
            .Add(corePool.CreateSystem(new SetCompanionChargingSystem()))
            .Add(corePool.CreateSystem(new UpdateOilPropertiesSystem()))
            .Add(corePool.CreateSystem(new OilDestroyedSystem()))
            .Add(corePool.CreateSystem(new BanditSystem()))
            .Add(corePool.CreateSystem(new ItemLoverGotDestroyedSystem()))
            .Add(corePool.CreateSystem(new CageSystem()))
            .Add(corePool.CreateSystem(new BanditHostGotDestroyedSystem()))
            .Add(corePool.CreateSystem(new SpawnSuperGemSystem(Definitions.map)))
            .Add(corePool.CreateSystem(new TricklingFeature()))
            .Add(corePool.CreateSystem(new SpawnCompanionGemSystem(gameSession.companions)))
            .Add(corePool.CreateSystem(new CascadeStatisticsSystem()))
            .Add(corePool.CreateSystem(new CascadeSystem()))
            .Add(objectiveResolveSystem)
            .Add(corePool.CreateSystem(new ItemGenerateSystem()))
            .Add(corePool.CreateSystem(new ScoreRegularMatchesSystem()))
            .Add(corePool.CreateSystem(new ScoreDamagesSystem()))
            .Add(corePool.CreateSystem(new ScoreDestroyedEntitiesSystem()))
            .Add(corePool.CreateSystem(new UpdateScoreSystem(scoreConfig)))
            .Add(corePool.CreateSystem(new DetectResolveGameBoardSystem()));

        return resolveSystems;
    }

    /// <summary>
    /// Reads ScoreConfig from ConfigService. Whatever GetConfig returns, including null, is passed
    /// through unchanged.
    /// </summary>
    private static ScoreConfig GetScoreConfig()
    {
        ScoreConfig scoreConfig = null;
        scoreConfig = ConfigService.GetConfig<ScoreConfig>();
        return scoreConfig;
    }

    /// <summary>
    /// Builds the objective group from the level objective's type. For BringDown and Collectables
    /// the move limit is the objective's moves plus additionalMoves; for example, 20 moves and 3
    /// additional moves give CountMovesSystem(23). None uses a fixed 1000 moves. Any other type
    /// adds nothing in the switch.
    /// </summary>
    private static Systems CreateObjectiveSystems(Pool corePool, Objective objective, Entity gameSessionEntity, int additionalMoves)
    {
        var objectiveSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Objective Systems"));

        switch (objective.type)
        {
            case ObjectiveType.None:
                objectiveSystems.Add(corePool.CreateSystem(new CountMovesSystem(1000)));
                break;
            case ObjectiveType.BringDown:
                // Explicit cast: if the objective's runtime type is not BringDownCollectObjective,
                // this throws InvalidCastException while the tree is built.
                var bringDownCollectObjective = (BringDownCollectObjective)objective;
                objectiveSystems
                    .Add(corePool.CreateSystem(new CountMovesSystem(bringDownCollectObjective.moves + additionalMoves)))
                    .Add(corePool.CreateSystem(new BringDownRemoveSystem(bringDownCollectObjective.validOutColumns)))
                    .Add(corePool.CreateSystem(new BringDownMarkerViewSystem(bringDownCollectObjective.validOutColumns)))
                    .Add(corePool.CreateSystem(new BringDownObjectiveSystem(bringDownCollectObjective.amountToCollect)))
                    .Add(corePool.CreateSystem(new CompanionPartyWhenWonSystem()))
                    .Add(corePool.CreateSystem(new OutOfMovesSystem()));
                break;
            case ObjectiveType.Collectables:
                // Same cast rule as above, for CollectCollectablesObjective.
                var collectableCollectObjective = (CollectCollectablesObjective)objective;

                objectiveSystems
                    .Add(corePool.CreateSystem(new CountMovesSystem(collectableCollectObjective.moves + additionalMoves)))
                    .Add(corePool.CreateSystem(new CollectObjectiveSystem(collectableCollectObjective.includeCollectables)))
                    .Add(corePool.CreateSystem(new CollectableSpawnedSystem()))
                    .Add(corePool.CreateSystem(new CollectObjectiveUpdateSystem()))
                    .Add(corePool.CreateSystem(new CompanionPartyWhenWonSystem()))
                    .Add(corePool.CreateSystem(new OutOfMovesSystem()));
                break;
        }

        // Added for every objective type, after the switch. Its flag is read from the session's
        // level objective rather than the objective parameter. The caller passes level.objective,
        // so the two match there.
        objectiveSystems.Add(corePool.CreateSystem(new SpawnItemFromCollectableSystem(gameSessionEntity.gameSession.rewards, gameSessionEntity.gameSession.level.objective.type == ObjectiveType.BringDown)));

        return objectiveSystems;
    }

	/// <summary>
	/// Public builder for the animation group. When not headless, it nests the render group first
	/// so views exist before any animation system runs. The camera, piece and enemy animations
	/// follow, with SetSortingOrderSystem and PlayAnimationsSystem last. When headless, it returns
	/// an empty group.
	/// </summary>
	public static Systems CreateAnimationSystems(Pool corePool, Systems renderSystems, bool headless)
    {
		var animationSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Animation Systems"));

        if (!headless)
        {
			animationSystems.Add (renderSystems);
			animationSystems
                .Add(corePool.CreateSystem(new MoveCameraSystem()))
                .Add(corePool.CreateSystem(new AnimateHoveringCompanionSoulsWithCameraSystem()))
                .Add(corePool.CreateSystem(new AnimateSwapSystem()))
                .Add(corePool.CreateSystem(new AnimateUndoSwapSystem()))
                .Add(corePool.CreateSystem(new AnimateTricklingSystem()))
                .Add(corePool.CreateSystem(new AnimateDamageSystem()))
                .Add(corePool.CreateSystem(new AnimateUpdateViewSystem()))
                .Add(corePool.CreateSystem(new AnimateSpawnSuperGemSystem()))
                .Add(corePool.CreateSystem(new AnimateSpawnComboGemSystem()))
                .Add(corePool.CreateSystem(new AnimateActivateSuperGemSystem()))
                .Add(corePool.CreateSystem(new AnimatePlaceCompanionGemSystem()))
                .Add(corePool.CreateSystem(new AnimateActivateCompanionGemSystem()))
                .Add(corePool.CreateSystem(new AnimateDespawnSystem()))
                .Add(corePool.CreateSystem(new AnimateCompanionAttackSystem()))
                .Add(corePool.CreateSystem(new ActivateCompanionAttackTutorialSystem(Pools.meta.playerStateService.instance.GetPlayerState())))
                .Add(corePool.CreateSystem(new AnimateOilViewSystem()))
                .Add(corePool.CreateSystem(new AnimateBossChildSpawnSystem()))
                .Add(corePool.CreateSystem(new AnimateBanditSystem()))
                .Add(corePool.CreateSystem(new AnimateRemoveBanditStunSystem()))
                .Add(corePool.CreateSystem(new AnimateMoveItemLoverSystem()))
                .Add(corePool.CreateSystem(new AnimateOccupiedHostSystem()))
                .Add(corePool.CreateSystem(new AnimateMoveSuperGemEaterSystem()))
                .Add(corePool.CreateSystem(new AnimateEatSuperGemEaterSystem()))
                .Add(corePool.CreateSystem(new AnimateCameraSystem()))
                .Add(corePool.CreateSystem(new AnimateTeleportSystem()))
                .Add(corePool.CreateSystem(new AnimateSpawnRewardSystem()))
                .Add(corePool.CreateSystem(new SetSortingOrderSystem()))
                .Add(corePool.CreateSystem(new PlayAnimationsSystem()));
        }

        return animationSystems;
    }

    /// <summary>
    /// Render group that adds view controllers for pieces, blockers, enemies and gems. When not
    /// headless, the same instance runs both inside the animation group and inside the always-on
    /// group. When headless, it is empty and is not added to the always-on group.
    /// </summary>
    private static Systems CreateRenderSystems(Pool corePool, bool headless)
    {
        var renderSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Render Systems"));

        if (!headless)
        {
            renderSystems
                .Add(corePool.CreateSystem(new CreateGameBoardBackgroundSystem()))
                .Add(corePool.CreateSystem(new AddPieceViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddStaticBlockerViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddMovableBlockerViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddItemLoverViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddSuperGemEaterViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddCageViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddOilViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddBanditViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddBossViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddColorBlobViewControllerSystem()))
                .Add(corePool.CreateSystem(new AddMegaGemViewControllerSystem()))
                .Add(corePool.CreateSystem(new AnimateSpawnCompanionGemSystem()))
                .Add(corePool.CreateSystem(new AddEmphasizePositionsViewSystem()));
        }
        return renderSystems;
	}

    /// <summary>
    /// Decrease-stun phase: one DecreaseBanditStunSystem pass followed by animation.
    /// </summary>
    private static Systems DecreaseStunSystems(State state, Pool corePool, Systems animationSystems)
    {
        var decreaseStunSystems = (SagaFeature)corePool.CreateSystem(new Phase(state, pool => !pool.isAnimating));
        decreaseStunSystems
            .Add(corePool.CreateSystem(new DecreaseBanditStunSystem()))
            .Add(animationSystems);

        return decreaseStunSystems;
    }

    /// <summary>
    /// Public builder for the cleanup group run at the end of many phases. PhaseCleanupSystem runs
    /// before DestroyEntitySystem.
    /// </summary>
    public static Systems CreatePhaseCleanupSystems(Pool corePool)
    {
        var phaseCleanupSystems = (SagaFeature)corePool.CreateSystem(new SagaFeature("Phase Cleanup Systems"));
        phaseCleanupSystems
            .Add(corePool.CreateSystem(new PhaseCleanupSystem()))
            .Add(corePool.CreateSystem(new DestroyEntitySystem()));
        return phaseCleanupSystems;
    }

    /// <summary>
    /// Systems added after every phase in the root, covering lives, board top clipping, dismissing
    /// the companion attack tutorial and the timer. Here the SagaFeature is built with new and
    /// passed to corePool.CreateSystem only at the end, after its children are added.
    /// </summary>
    static Systems CreateAlwaysOnSystems(Pool corePool, Pool metaPool, Systems renderSystems, bool headless)
    {
        var alwaysOnSystems = new SagaFeature("Always on systems")
            .Add(corePool.CreateSystem(new UpdateLivesSystem(metaPool)))
            .Add(corePool.CreateSystem(new GameBoardTopClippingSystem()))
            .Add(corePool.CreateSystem(new DismissCompanionAttackTutorialSystem()));
        
        alwaysOnSystems.Add(corePool.CreateSystem(new UpdateTimerSystem()));
        
        // Render systems are added here only outside headless mode. Otherwise the root would not
        // contain this extra render pass.
        if (!headless)
        {
            alwaysOnSystems.Add(renderSystems);
        }

        return (Systems)corePool.CreateSystem(alwaysOnSystems);
    }
}
