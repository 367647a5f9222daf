/*
 * Extends Entity with typed accessors for a range of component slots, each tied to one fixed
 * integer index. The flag members (the is-properties) turn a bool into whether a slot is filled:
 * turning one on adds a stored instance and turning it off removes it. Each data member comes as a
 * set: a typed getter, a has-check, and Add, Replace and Remove methods. The Add and Replace
 * methods build a component with CreateComponent, fill its fields from the arguments and pass it
 * to AddComponent or ReplaceComponent under the same index. The index must be the same in every
 * member of a set, because the getter casts whatever sits in that slot.
 */
namespace Entitas
{
    public partial class Entity
    {
        /// <summary>
        /// Chaining form of the isOilCover setter. It writes the flag and returns this entity, so
        /// e.IsOilCover(true).IsOilPuddle(true) sets both flags in one expression.
        /// </summary>
        public Entity IsOilCover(bool value) {
            isOilCover = value;
            return this;
        }

        /// <summary>
        /// Returns true exactly when slot 129 is filled. The setter acts only when the state
        /// changes. Setting true twice makes one AddComponent call, and setting false on an entity
        /// without the slot makes no call at all.
        /// </summary>
        public bool isOilCoverViewControllerInfo {
            get { return HasComponent(129); }
            set {
                if (value != isOilCoverViewControllerInfo) {
                    if (value) {
                        // Adds the instance held in oilCoverViewControllerInfoComponent. This path
                        // has no CreateComponent call and writes no fields, unlike the Add methods
                        // for data components.
                        AddComponent(129, oilCoverViewControllerInfoComponent);
                    } else {
                        // Reached only when the slot is known to be filled, because the outer
                        // comparison has already ruled out a false-to-false change.
                        RemoveComponent(129);
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the property setter, so the change check applies here too, and then returns
        /// this whatever the setter did.
        /// </summary>
        public Entity IsOilCoverViewControllerInfo(bool value) {
            isOilCoverViewControllerInfo = value;
            return this;
        }

        /// <summary>
        /// Same pattern on slot 130. The getter is the has-check, and the setter compares against
        /// it first, so Add and Remove run only on a real change of state.
        /// </summary>
        public bool isOilPuddle {
            get { return HasComponent(130); }
            set {
                if (value != isOilPuddle) {
                    if (value) {
                        // The instance in oilPuddleComponent is what ends up in slot 130; nothing
                        // here creates a new component for each call.
                        AddComponent(130, oilPuddleComponent);
                    } else {
                        RemoveComponent(130);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isOilPuddle; returns this even when the flag already had the
        /// requested value.
        /// </summary>
        public Entity IsOilPuddle(bool value) {
            isOilPuddle = value;
            return this;
        }

        /// <summary>
        /// Flag over slot 131, with the same compare-then-add-or-remove setter as the other
        /// is-properties.
        /// </summary>
        public bool isOilPuddleViewControllerInfo {
            get { return HasComponent(131); }
            set {
                if (value != isOilPuddleViewControllerInfo) {
                    if (value) {
                        AddComponent(131, oilPuddleViewControllerInfoComponent);
                    } else {
                        RemoveComponent(131);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isOilPuddleViewControllerInfo.
        /// </summary>
        public Entity IsOilPuddleViewControllerInfo(bool value) {
            isOilPuddleViewControllerInfo = value;
            return this;
        }

        /// <summary>
        /// Casts whatever GetComponent returns for slot 132 to OilSpawnedByBossComponent. A null
        /// result passes through the cast as null, but an object of another type throws
        /// InvalidCastException. Check hasOilSpawnedByBoss first when the slot may be empty.
        /// </summary>
        public OilSpawnedByBossComponent oilSpawnedByBoss { get { return (OilSpawnedByBossComponent)GetComponent(132); } }
        public bool hasOilSpawnedByBoss { get { return HasComponent(132); } }

        /// <summary>
        /// Creates a component for slot 132 through CreateComponent and copies all three arguments
        /// into it before calling AddComponent, so the component is complete when it is added. The
        /// method returns whatever AddComponent returns.
        /// </summary>
        public Entity AddOilSpawnedByBoss(bool newIsPrimary, bool newIsTranformed, IntVector2 newSpawnToDirection) {
            var component = this.CreateComponent<OilSpawnedByBossComponent>(132);
            component.isPrimary = newIsPrimary;
            component.isTranformed = newIsTranformed;
            component.spawnToDirection = newSpawnToDirection;
            return AddComponent(132, component);
        }

        /// <summary>
        /// Unlike Add, this goes through ReplaceComponent and always returns this. Every field
        /// comes from the arguments, so to change only spawnToDirection, pass the current values
        /// back, e.g. ReplaceOilSpawnedByBoss(c.isPrimary, c.isTranformed, newDir).
        /// </summary>
        public Entity ReplaceOilSpawnedByBoss(bool newIsPrimary, bool newIsTranformed, IntVector2 newSpawnToDirection) {
            var component = this.CreateComponent<OilSpawnedByBossComponent>(132);
            component.isPrimary = newIsPrimary;
            component.isTranformed = newIsTranformed;
            component.spawnToDirection = newSpawnToDirection;
            ReplaceComponent(132, component);
            return this;
        }

        /// <summary>
        /// Returns RemoveComponent's result for slot 132, so a removal can sit in the middle of a
        /// chain of calls.
        /// </summary>
        public Entity RemoveOilSpawnedByBoss() {
            return RemoveComponent(132);
        }

        /// <summary>
        /// Flag over slot 133. Setting it to its current value makes no Add or Remove call.
        /// </summary>
        public bool isOilStun {
            get { return HasComponent(133); }
            set {
                if (value != isOilStun) {
                    if (value) {
                        AddComponent(133, oilStunComponent);
                    } else {
                        RemoveComponent(133);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isOilStun.
        /// </summary>
        public Entity IsOilStun(bool value) {
            isOilStun = value;
            return this;
        }

        /// <summary>
        /// Flag over slot 134, with the same change check before adding the instance in
        /// oilViewControllerInfoComponent.
        /// </summary>
        public bool isOilViewControllerInfo {
            get { return HasComponent(134); }
            set {
                if (value != isOilViewControllerInfo) {
                    if (value) {
                        AddComponent(134, oilViewControllerInfoComponent);
                    } else {
                        RemoveComponent(134);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isOilViewControllerInfo.
        /// </summary>
        public Entity IsOilViewControllerInfo(bool value) {
            isOilViewControllerInfo = value;
            return this;
        }

        /// <summary>
        /// Flag over slot 135. A true-to-false change calls RemoveComponent once, and
        /// false-to-false calls nothing.
        /// </summary>
        public bool isOutOfMoves {
            get { return HasComponent(135); }
            set {
                if (value != isOutOfMoves) {
                    if (value) {
                        AddComponent(135, outOfMovesComponent);
                    } else {
                        RemoveComponent(135);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isOutOfMoves.
        /// </summary>
        public Entity IsOutOfMoves(bool value) {
            isOutOfMoves = value;
            return this;
        }

        /// <summary>
        /// Typed read of slot 136. It has the same cast rules as the other getters: null passes
        /// through, and a component of another type throws.
        /// </summary>
        public PartialMatchComponent partialMatch { get { return (PartialMatchComponent)GetComponent(136); } }
        public bool hasPartialMatch { get { return HasComponent(136); } }

        /// <summary>
        /// The gems array and the intersections list are stored by reference, not copied. Later
        /// edits to either collection by the caller show up in the component held in slot 136.
        /// </summary>
        public Entity AddPartialMatch(Entity[] newGems, System.Collections.Generic.List<MatchIntersection> newIntersections) {
            var component = this.CreateComponent<PartialMatchComponent>(136);
            component.gems = newGems;
            component.intersections = newIntersections;
            return AddComponent(136, component);
        }

        /// <summary>
        /// Writes both fields of a new component from the arguments and swaps it into slot 136 with
        /// ReplaceComponent. Passing the same array and list objects again keeps them shared.
        /// </summary>
        public Entity ReplacePartialMatch(Entity[] newGems, System.Collections.Generic.List<MatchIntersection> newIntersections) {
            var component = this.CreateComponent<PartialMatchComponent>(136);
            component.gems = newGems;
            component.intersections = newIntersections;
            ReplaceComponent(136, component);
            return this;
        }

        /// <summary>
        /// Returns RemoveComponent's result for slot 136.
        /// </summary>
        public Entity RemovePartialMatch() {
            return RemoveComponent(136);
        }

        /// <summary>
        /// Typed read of slot 137; call hasPartialPossibleMove first when the slot may be empty.
        /// </summary>
        public PartialPossibleMoveComponent partialPossibleMove { get { return (PartialPossibleMoveComponent)GetComponent(137); } }
        public bool hasPartialPossibleMove { get { return HasComponent(137); } }

        /// <summary>
        /// Fills all five fields for slot 137 before the add: the two positions from and to, the
        /// two swapped entities and the matchedEntities array. The array and the entity references
        /// are stored as passed.
        /// </summary>
        public Entity AddPartialPossibleMove(IntVector2 newFrom, IntVector2 newTo, Entity newSwappedEntity, Entity newOtherSwappedEntity, Entity[] newMatchedEntities) {
            var component = this.CreateComponent<PartialPossibleMoveComponent>(137);
            component.from = newFrom;
            component.to = newTo;
            component.swappedEntity = newSwappedEntity;
            component.otherSwappedEntity = newOtherSwappedEntity;
            component.matchedEntities = newMatchedEntities;
            return AddComponent(137, component);
        }

        /// <summary>
        /// Needs all five values again even when only one of them changes, because every field of
        /// the new component is written from the arguments.
        /// </summary>
        public Entity ReplacePartialPossibleMove(IntVector2 newFrom, IntVector2 newTo, Entity newSwappedEntity, Entity newOtherSwappedEntity, Entity[] newMatchedEntities) {
            var component = this.CreateComponent<PartialPossibleMoveComponent>(137);
            component.from = newFrom;
            component.to = newTo;
            component.swappedEntity = newSwappedEntity;
            component.otherSwappedEntity = newOtherSwappedEntity;
            component.matchedEntities = newMatchedEntities;
            ReplaceComponent(137, component);
            return this;
        }

        public Entity RemovePartialPossibleMove() {
            return RemoveComponent(137);
        }

        /// <summary>
        /// Typed read of slot 138, holding the points list.
        /// </summary>
        public PathComponent path { get { return (PathComponent)GetComponent(138); } }
        public bool hasPath { get { return HasComponent(138); } }

        /// <summary>
        /// The points list is kept by reference. Adding to newPoints after this call lengthens the
        /// stored path without any ReplacePath call.
        /// </summary>
        public Entity AddPath(System.Collections.Generic.List<IntVector2> newPoints) {
            var component = this.CreateComponent<PathComponent>(138);
            component.points = newPoints;
            return AddComponent(138, component);
        }

        /// <summary>
        /// Goes through ReplaceComponent even when newPoints is the same list object already
        /// stored, and returns this.
        /// </summary>
        public Entity ReplacePath(System.Collections.Generic.List<IntVector2> newPoints) {
            var component = this.CreateComponent<PathComponent>(138);
            component.points = newPoints;
            ReplaceComponent(138, component);
            return this;
        }

        public Entity RemovePath() {
            return RemoveComponent(138);
        }

        /// <summary>
        /// Typed read of slot 139.
        /// </summary>
        public PieceTypeComponent pieceType { get { return (PieceTypeComponent)GetComponent(139); } }
        public bool hasPieceType { get { return HasComponent(139); } }

        /// <summary>
        /// Stores the PieceType value in a new component for slot 139 and returns AddComponent's
        /// result.
        /// </summary>
        public Entity AddPieceType(PieceType newValue) {
            var component = this.CreateComponent<PieceTypeComponent>(139);
            component.value = newValue;
            return AddComponent(139, component);
        }

        /// <summary>
        /// Replaces slot 139 with a component holding newValue; the return value is this, not
        /// ReplaceComponent's result.
        /// </summary>
        public Entity ReplacePieceType(PieceType newValue) {
            var component = this.CreateComponent<PieceTypeComponent>(139);
            component.value = newValue;
            ReplaceComponent(139, component);
            return this;
        }

        public Entity RemovePieceType() {
            return RemoveComponent(139);
        }

        /// <summary>
        /// Typed read of slot 140, whose component holds an IPieceController.
        /// </summary>
        public PieceViewControllerComponent pieceViewController { get { return (PieceViewControllerComponent)GetComponent(140); } }
        public bool hasPieceViewController { get { return HasComponent(140); } }

        /// <summary>
        /// The controller is stored as the interface reference passed in; the method does not check
        /// it for null.
        /// </summary>
        public Entity AddPieceViewController(IPieceController newViewController) {
            var component = this.CreateComponent<PieceViewControllerComponent>(140);
            component.viewController = newViewController;
            return AddComponent(140, component);
        }

        /// <summary>
        /// Replaces slot 140 with a component that points at the new controller and returns this.
        /// </summary>
        public Entity ReplacePieceViewController(IPieceController newViewController) {
            var component = this.CreateComponent<PieceViewControllerComponent>(140);
            component.viewController = newViewController;
            ReplaceComponent(140, component);
            return this;
        }

        public Entity RemovePieceViewController() {
            return RemoveComponent(140);
        }

        /// <summary>
        /// Typed read of slot 141.
        /// </summary>
        public PieceViewControllerInfoComponent pieceViewControllerInfo { get { return (PieceViewControllerInfoComponent)GetComponent(141); } }
        public bool hasPieceViewControllerInfo { get { return HasComponent(141); } }

        /// <summary>
        /// Keeps the IPieceViewControllerInfo reference passed in as the component's info field.
        /// </summary>
        public Entity AddPieceViewControllerInfo(IPieceViewControllerInfo newInfo) {
            var component = this.CreateComponent<PieceViewControllerInfoComponent>(141);
            component.info = newInfo;
            return AddComponent(141, component);
        }

        public Entity ReplacePieceViewControllerInfo(IPieceViewControllerInfo newInfo) {
            var component = this.CreateComponent<PieceViewControllerInfoComponent>(141);
            component.info = newInfo;
            ReplaceComponent(141, component);
            return this;
        }

        /// <summary>
        /// Returns RemoveComponent's result for slot 141.
        /// </summary>
        public Entity RemovePieceViewControllerInfo() {
            return RemoveComponent(141);
        }

        /// <summary>
        /// Flag over slot 142. The setter adds the instance in plainComponent only on a
        /// false-to-true change.
        /// </summary>
        public bool isPlain {
            get { return HasComponent(142); }
            set {
                if (value != isPlain) {
                    if (value) {
                        AddComponent(142, plainComponent);
                    } else {
                        RemoveComponent(142);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isPlain.
        /// </summary>
        public Entity IsPlain(bool value) {
            isPlain = value;
            return this;
        }

        /// <summary>
        /// Uses slot 16, outside the 129–160 run of most members here. Each index in this class
        /// belongs to one set of members only, so the index alone picks the component.
        /// </summary>
        public PlayerStateServiceComponent playerStateService { get { return (PlayerStateServiceComponent)GetComponent(16); } }
        public bool hasPlayerStateService { get { return HasComponent(16); } }

        /// <summary>
        /// Stores the IPlayerStateService reference in the instance field of a new component for
        /// slot 16.
        /// </summary>
        public Entity AddPlayerStateService(IPlayerStateService newInstance) {
            var component = this.CreateComponent<PlayerStateServiceComponent>(16);
            component.instance = newInstance;
            return AddComponent(16, component);
        }

        /// <summary>
        /// Replaces slot 16 with a component holding newInstance and returns this.
        /// </summary>
        public Entity ReplacePlayerStateService(IPlayerStateService newInstance) {
            var component = this.CreateComponent<PlayerStateServiceComponent>(16);
            component.instance = newInstance;
            ReplaceComponent(16, component);
            return this;
        }

        public Entity RemovePlayerStateService() {
            return RemoveComponent(16);
        }

        /// <summary>
        /// Typed read of slot 143, holding a PossibleMove array.
        /// </summary>
        public PossibleMovesComponent possibleMoves { get { return (PossibleMovesComponent)GetComponent(143); } }
        public bool hasPossibleMoves { get { return HasComponent(143); } }

        /// <summary>
        /// The moves array is stored by reference, so writes to newMoves[i] after the call change
        /// what later reads through possibleMoves see.
        /// </summary>
        public Entity AddPossibleMoves(PossibleMove[] newMoves) {
            var component = this.CreateComponent<PossibleMovesComponent>(143);
            component.moves = newMoves;
            return AddComponent(143, component);
        }

        /// <summary>
        /// Replaces slot 143 and returns this; pass a new array to keep the old and new moves
        /// apart.
        /// </summary>
        public Entity ReplacePossibleMoves(PossibleMove[] newMoves) {
            var component = this.CreateComponent<PossibleMovesComponent>(143);
            component.moves = newMoves;
            ReplaceComponent(143, component);
            return this;
        }

        public Entity RemovePossibleMoves() {
            return RemoveComponent(143);
        }

        /// <summary>
        /// PreshapedMatches (slot 144) and ShapedMatches (slot 159) take the same ShapedMatch[]
        /// argument but use separate slots. An entity can hold both at once, and removing one
        /// leaves the other in place.
        /// </summary>
        public PreshapedMatchesComponent preshapedMatches { get { return (PreshapedMatchesComponent)GetComponent(144); } }
        public bool hasPreshapedMatches { get { return HasComponent(144); } }

        /// <summary>
        /// Stores newMatches by reference in a new component for slot 144.
        /// </summary>
        public Entity AddPreshapedMatches(ShapedMatch[] newMatches) {
            var component = this.CreateComponent<PreshapedMatchesComponent>(144);
            component.matches = newMatches;
            return AddComponent(144, component);
        }

        public Entity ReplacePreshapedMatches(ShapedMatch[] newMatches) {
            var component = this.CreateComponent<PreshapedMatchesComponent>(144);
            component.matches = newMatches;
            ReplaceComponent(144, component);
            return this;
        }

        public Entity RemovePreshapedMatches() {
            return RemoveComponent(144);
        }

        /// <summary>
        /// Typed read of slot 145, whose component holds a DamagerType in its by field.
        /// </summary>
        public PreventProxyDamageComponent preventProxyDamage { get { return (PreventProxyDamageComponent)GetComponent(145); } }
        public bool hasPreventProxyDamage { get { return HasComponent(145); } }

        /// <summary>
        /// Copies the DamagerType argument into the by field and adds the component under slot 145.
        /// </summary>
        public Entity AddPreventProxyDamage(DamagerType newBy) {
            var component = this.CreateComponent<PreventProxyDamageComponent>(145);
            component.by = newBy;
            return AddComponent(145, component);
        }

        /// <summary>
        /// Replaces slot 145 with a component carrying the new DamagerType and returns this.
        /// </summary>
        public Entity ReplacePreventProxyDamage(DamagerType newBy) {
            var component = this.CreateComponent<PreventProxyDamageComponent>(145);
            component.by = newBy;
            ReplaceComponent(145, component);
            return this;
        }

        public Entity RemovePreventProxyDamage() {
            return RemoveComponent(145);
        }

        /// <summary>
        /// Typed read of slot 24, holding a HabitatNodeState.
        /// </summary>
        public PreviousHabitatNodeStateComponent previousHabitatNodeState { get { return (PreviousHabitatNodeStateComponent)GetComponent(24); } }
        public bool hasPreviousHabitatNodeState { get { return HasComponent(24); } }

        /// <summary>
        /// Stores newNodeState in the nodeState field of a new component for slot 24.
        /// </summary>
        public Entity AddPreviousHabitatNodeState(HabitatNodeState newNodeState) {
            var component = this.CreateComponent<PreviousHabitatNodeStateComponent>(24);
            component.nodeState = newNodeState;
            return AddComponent(24, component);
        }

        public Entity ReplacePreviousHabitatNodeState(HabitatNodeState newNodeState) {
            var component = this.CreateComponent<PreviousHabitatNodeStateComponent>(24);
            component.nodeState = newNodeState;
            ReplaceComponent(24, component);
            return this;
        }

        public Entity RemovePreviousHabitatNodeState() {
            return RemoveComponent(24);
        }

        /// <summary>
        /// Typed read of slot 25. It pairs with slot 24 by shape but holds a LevelNodeState in a
        /// separate slot.
        /// </summary>
        public PreviousLevelNodeStateComponent previousLevelNodeState { get { return (PreviousLevelNodeStateComponent)GetComponent(25); } }
        public bool hasPreviousLevelNodeState { get { return HasComponent(25); } }

        /// <summary>
        /// Stores newNodeState under slot 25 and returns AddComponent's result.
        /// </summary>
        public Entity AddPreviousLevelNodeState(LevelNodeState newNodeState) {
            var component = this.CreateComponent<PreviousLevelNodeStateComponent>(25);
            component.nodeState = newNodeState;
            return AddComponent(25, component);
        }

        public Entity ReplacePreviousLevelNodeState(LevelNodeState newNodeState) {
            var component = this.CreateComponent<PreviousLevelNodeStateComponent>(25);
            component.nodeState = newNodeState;
            ReplaceComponent(25, component);
            return this;
        }

        public Entity RemovePreviousLevelNodeState() {
            return RemoveComponent(25);
        }

        /// <summary>
        /// Typed read of slot 26, holding a timer state and a locked flag.
        /// </summary>
        public PreviousTimerNodeStateComponent previousTimerNodeState { get { return (PreviousTimerNodeStateComponent)GetComponent(26); } }
        public bool hasPreviousTimerNodeState { get { return HasComponent(26); } }

        /// <summary>
        /// newLocked defaults to false, so AddPreviousTimerNodeState(s) stores state s with locked
        /// false.
        /// </summary>
        public Entity AddPreviousTimerNodeState(TimerNodeState.States newState, bool newLocked = default(bool)) {
            var component = this.CreateComponent<PreviousTimerNodeStateComponent>(26);
            component.state = newState;
            component.locked = newLocked;
            return AddComponent(26, component);
        }

        /// <summary>
        /// Unlike Add, this has no default for newLocked, so the locked value must always be passed
        /// explicitly.
        /// </summary>
        public Entity ReplacePreviousTimerNodeState(TimerNodeState.States newState, bool newLocked) {
            var component = this.CreateComponent<PreviousTimerNodeStateComponent>(26);
            component.state = newState;
            component.locked = newLocked;
            ReplaceComponent(26, component);
            return this;
        }

        public Entity RemovePreviousTimerNodeState() {
            return RemoveComponent(26);
        }

        /// <summary>
        /// Typed read of slot 17, whose component holds a single float value.
        /// </summary>
        public ProgressComponent progress { get { return (ProgressComponent)GetComponent(17); } }
        public bool hasProgress { get { return HasComponent(17); } }

        /// <summary>
        /// Stores the float as given, with no clamping. A value such as 1.5f or -0.2f is kept
        /// unchanged.
        /// </summary>
        public Entity AddProgress(float newValue) {
            var component = this.CreateComponent<ProgressComponent>(17);
            component.value = newValue;
            return AddComponent(17, component);
        }

        /// <summary>
        /// Replaces slot 17 with a component holding newValue and returns this.
        /// </summary>
        public Entity ReplaceProgress(float newValue) {
            var component = this.CreateComponent<ProgressComponent>(17);
            component.value = newValue;
            ReplaceComponent(17, component);
            return this;
        }

        public Entity RemoveProgress() {
            return RemoveComponent(17);
        }

        /// <summary>
        /// Flag over slot 146, with the usual change check before AddComponent or RemoveComponent.
        /// </summary>
        public bool isRandomGem {
            get { return HasComponent(146); }
            set {
                if (value != isRandomGem) {
                    if (value) {
                        AddComponent(146, randomGemComponent);
                    } else {
                        RemoveComponent(146);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isRandomGem.
        /// </summary>
        public Entity IsRandomGem(bool value) {
            isRandomGem = value;
            return this;
        }

        /// <summary>
        /// Typed read of slot 147, holding an int color.
        /// </summary>
        public RemoveColorComponent removeColor { get { return (RemoveColorComponent)GetComponent(147); } }
        public bool hasRemoveColor { get { return HasComponent(147); } }

        /// <summary>
        /// Stores the int color as passed; no range is checked here.
        /// </summary>
        public Entity AddRemoveColor(int newColor) {
            var component = this.CreateComponent<RemoveColorComponent>(147);
            component.color = newColor;
            return AddComponent(147, component);
        }

        public Entity ReplaceRemoveColor(int newColor) {
            var component = this.CreateComponent<RemoveColorComponent>(147);
            component.color = newColor;
            ReplaceComponent(147, component);
            return this;
        }

        /// <summary>
        /// The name reads oddly, but this only clears slot 147 by returning RemoveComponent's
        /// result.
        /// </summary>
        public Entity RemoveRemoveColor() {
            return RemoveComponent(147);
        }

        /// <summary>
        /// Typed read of slot 148, whose component's replacedPiece field refers to another Entity.
        /// </summary>
        public ReplacedPieceComponent replacedPiece { get { return (ReplacedPieceComponent)GetComponent(148); } }
        public bool hasReplacedPiece { get { return HasComponent(148); } }

        /// <summary>
        /// Stores a reference to newReplacedPiece, not a copy, so the component tracks that entity
        /// object itself.
        /// </summary>
        public Entity AddReplacedPiece(Entity newReplacedPiece) {
            var component = this.CreateComponent<ReplacedPieceComponent>(148);
            component.replacedPiece = newReplacedPiece;
            return AddComponent(148, component);
        }

        /// <summary>
        /// Replaces slot 148 with a component that refers to the new entity and returns this.
        /// </summary>
        public Entity ReplaceReplacedPiece(Entity newReplacedPiece) {
            var component = this.CreateComponent<ReplacedPieceComponent>(148);
            component.replacedPiece = newReplacedPiece;
            ReplaceComponent(148, component);
            return this;
        }

        public Entity RemoveReplacedPiece() {
            return RemoveComponent(148);
        }

        /// <summary>
        /// Typed read of slot 18, holding two position lists and a count.
        /// </summary>
        public ReplayInputComponent replayInput { get { return (ReplayInputComponent)GetComponent(18); } }
        public bool hasReplayInput { get { return HasComponent(18); } }

        /// <summary>
        /// The two lists and the count are stored exactly as given. Keeping totalInputs consistent
        /// with the list lengths is up to the caller. Both lists are kept by reference.
        /// </summary>
        public Entity AddReplayInput(System.Collections.Generic.List<IntVector2> newFromInputs, System.Collections.Generic.List<IntVector2> newToInputs, int newTotalInputs) {
            var component = this.CreateComponent<ReplayInputComponent>(18);
            component.fromInputs = newFromInputs;
            component.toInputs = newToInputs;
            component.totalInputs = newTotalInputs;
            return AddComponent(18, component);
        }

        /// <summary>
        /// All three values are written again, so to change only totalInputs, pass the current
        /// lists back in.
        /// </summary>
        public Entity ReplaceReplayInput(System.Collections.Generic.List<IntVector2> newFromInputs, System.Collections.Generic.List<IntVector2> newToInputs, int newTotalInputs) {
            var component = this.CreateComponent<ReplayInputComponent>(18);
            component.fromInputs = newFromInputs;
            component.toInputs = newToInputs;
            component.totalInputs = newTotalInputs;
            ReplaceComponent(18, component);
            return this;
        }

        public Entity RemoveReplayInput() {
            return RemoveComponent(18);
        }

        /// <summary>
        /// Flag over slot 149. Repeated true sets after the first make no further AddComponent
        /// calls.
        /// </summary>
        public bool isResolveGameBoard {
            get { return HasComponent(149); }
            set {
                if (value != isResolveGameBoard) {
                    if (value) {
                        AddComponent(149, resolveGameBoardComponent);
                    } else {
                        RemoveComponent(149);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isResolveGameBoard.
        /// </summary>
        public Entity IsResolveGameBoard(bool value) {
            isResolveGameBoard = value;
            return this;
        }

        /// <summary>
        /// Typed read of slot 19, whose component holds a ResourceType-to-int dictionary.
        /// </summary>
        public ResourcesComponent resources { get { return (ResourcesComponent)GetComponent(19); } }
        public bool hasResources { get { return HasComponent(19); } }

        /// <summary>
        /// The dictionary is stored by reference. Writing newDict[type] = n after the call changes
        /// the stored contents without any ReplaceResources call.
        /// </summary>
        public Entity AddResources(System.Collections.Generic.Dictionary<ResourceType, int> newDict) {
            var component = this.CreateComponent<ResourcesComponent>(19);
            component.dict = newDict;
            return AddComponent(19, component);
        }

        /// <summary>
        /// Replaces slot 19 with a component holding newDict and returns this; pass a new
        /// dictionary to keep the old contents apart.
        /// </summary>
        public Entity ReplaceResources(System.Collections.Generic.Dictionary<ResourceType, int> newDict) {
            var component = this.CreateComponent<ResourcesComponent>(19);
            component.dict = newDict;
            ReplaceComponent(19, component);
            return this;
        }

        public Entity RemoveResources() {
            return RemoveComponent(19);
        }

        /// <summary>
        /// Typed read of slot 20, a separate slot from slot 19 with the same dictionary shape.
        /// </summary>
        public ResourcesModifierComponent resourcesModifier { get { return (ResourcesModifierComponent)GetComponent(20); } }
        public bool hasResourcesModifier { get { return HasComponent(20); } }

        /// <summary>
        /// Keeps newModification by reference under slot 20; slot 19 is not touched here.
        /// </summary>
        public Entity AddResourcesModifier(System.Collections.Generic.Dictionary<ResourceType, int> newModification) {
            var component = this.CreateComponent<ResourcesModifierComponent>(20);
            component.modification = newModification;
            return AddComponent(20, component);
        }

        public Entity ReplaceResourcesModifier(System.Collections.Generic.Dictionary<ResourceType, int> newModification) {
            var component = this.CreateComponent<ResourcesModifierComponent>(20);
            component.modification = newModification;
            ReplaceComponent(20, component);
            return this;
        }

        public Entity RemoveResourcesModifier() {
            return RemoveComponent(20);
        }

        /// <summary>
        /// Flag over slot 150, which adds the instance in resurrectedComponent on a false-to-true
        /// change.
        /// </summary>
        public bool isResurrected {
            get { return HasComponent(150); }
            set {
                if (value != isResurrected) {
                    if (value) {
                        AddComponent(150, resurrectedComponent);
                    } else {
                        RemoveComponent(150);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isResurrected.
        /// </summary>
        public Entity IsResurrected(bool value) {
            isResurrected = value;
            return this;
        }

        /// <summary>
        /// Typed read of slot 151, holding an int index and an int array.
        /// </summary>
        public RoomsComponent rooms { get { return (RoomsComponent)GetComponent(151); } }
        public bool hasRooms { get { return HasComponent(151); } }

        /// <summary>
        /// Stores currentDividerIndex and the dividers array as given. No check ties the index to
        /// the array's bounds, so an index of 3 with two dividers is kept as is.
        /// </summary>
        public Entity AddRooms(int newCurrentDividerIndex, int[] newDividers) {
            var component = this.CreateComponent<RoomsComponent>(151);
            component.currentDividerIndex = newCurrentDividerIndex;
            component.dividers = newDividers;
            return AddComponent(151, component);
        }

        /// <summary>
        /// Both values are rewritten, so to change only the index, pass the current dividers array
        /// back in.
        /// </summary>
        public Entity ReplaceRooms(int newCurrentDividerIndex, int[] newDividers) {
            var component = this.CreateComponent<RoomsComponent>(151);
            component.currentDividerIndex = newCurrentDividerIndex;
            component.dividers = newDividers;
            ReplaceComponent(151, component);
            return this;
        }

        public Entity RemoveRooms() {
            return RemoveComponent(151);
        }

        /// <summary>
        /// Typed read of slot 21, holding a SceneLoader in its instance field.
        /// </summary>
        public SceneLoaderComponent sceneLoader { get { return (SceneLoaderComponent)GetComponent(21); } }
        public bool hasSceneLoader { get { return HasComponent(21); } }

        /// <summary>
        /// Stores the SceneLoader reference in a new component for slot 21.
        /// </summary>
        public Entity AddSceneLoader(SceneLoader newInstance) {
            var component = this.CreateComponent<SceneLoaderComponent>(21);
            component.instance = newInstance;
            return AddComponent(21, component);
        }

        public Entity ReplaceSceneLoader(SceneLoader newInstance) {
            var component = this.CreateComponent<SceneLoaderComponent>(21);
            component.instance = newInstance;
            ReplaceComponent(21, component);
            return this;
        }

        public Entity RemoveSceneLoader() {
            return RemoveComponent(21);
        }

        /// <summary>
        /// Typed read of slot 22, holding a scene name string.
        /// </summary>
        public SceneLoadingComponent sceneLoading { get { return (SceneLoadingComponent)GetComponent(22); } }
        public bool hasSceneLoading { get { return HasComponent(22); } }

        /// <summary>
        /// The argument is named newNewSceneName because the component field is newSceneName; the
        /// string is stored as passed.
        /// </summary>
        public Entity AddSceneLoading(string newNewSceneName) {
            var component = this.CreateComponent<SceneLoadingComponent>(22);
            component.newSceneName = newNewSceneName;
            return AddComponent(22, component);
        }

        public Entity ReplaceSceneLoading(string newNewSceneName) {
            var component = this.CreateComponent<SceneLoadingComponent>(22);
            component.newSceneName = newNewSceneName;
            ReplaceComponent(22, component);
            return this;
        }

        public Entity RemoveSceneLoading() {
            return RemoveComponent(22);
        }

        /// <summary>
        /// Typed read of slot 152, holding two ints.
        /// </summary>
        public ScoreBonusComponent scoreBonus { get { return (ScoreBonusComponent)GetComponent(152); } }
        public bool hasScoreBonus { get { return HasComponent(152); } }

        /// <summary>
        /// Copies bonusValue and additionalScoreValue into a new component for slot 152. Both
        /// values are kept as passed, with no combining.
        /// </summary>
        public Entity AddScoreBonus(int newBonusValue, int newAdditionalScoreValue) {
            var component = this.CreateComponent<ScoreBonusComponent>(152);
            component.bonusValue = newBonusValue;
            component.additionalScoreValue = newAdditionalScoreValue;
            return AddComponent(152, component);
        }

        /// <summary>
        /// Replaces slot 152 and returns this; both ints must be supplied again.
        /// </summary>
        public Entity ReplaceScoreBonus(int newBonusValue, int newAdditionalScoreValue) {
            var component = this.CreateComponent<ScoreBonusComponent>(152);
            component.bonusValue = newBonusValue;
            component.additionalScoreValue = newAdditionalScoreValue;
            ReplaceComponent(152, component);
            return this;
        }

        public Entity RemoveScoreBonus() {
            return RemoveComponent(152);
        }

        /// <summary>
        /// Typed read of slot 153, holding an int value.
        /// </summary>
        public ScoreComponent score { get { return (ScoreComponent)GetComponent(153); } }
        public bool hasScore { get { return HasComponent(153); } }

        /// <summary>
        /// Stores newValue under slot 153. Since int is a value type, later changes to the caller's
        /// variable do not reach the component.
        /// </summary>
        public Entity AddScore(int newValue) {
            var component = this.CreateComponent<ScoreComponent>(153);
            component.value = newValue;
            return AddComponent(153, component);
        }

        public Entity ReplaceScore(int newValue) {
            var component = this.CreateComponent<ScoreComponent>(153);
            component.value = newValue;
            ReplaceComponent(153, component);
            return this;
        }

        /// <summary>
        /// Returns RemoveComponent's result for slot 153.
        /// </summary>
        public Entity RemoveScore() {
            return RemoveComponent(153);
        }

        /// <summary>
        /// Typed read of slot 154, holding a ScoreEvent array.
        /// </summary>
        public ScoreEventsComponent scoreEvents { get { return (ScoreEventsComponent)GetComponent(154); } }
        public bool hasScoreEvents { get { return HasComponent(154); } }

        /// <summary>
        /// Stores the events array by reference under slot 154.
        /// </summary>
        public Entity AddScoreEvents(ScoreEvent[] newEvents) {
            var component = this.CreateComponent<ScoreEventsComponent>(154);
            component.events = newEvents;
            return AddComponent(154, component);
        }

        public Entity ReplaceScoreEvents(ScoreEvent[] newEvents) {
            var component = this.CreateComponent<ScoreEventsComponent>(154);
            component.events = newEvents;
            ReplaceComponent(154, component);
            return this;
        }

        public Entity RemoveScoreEvents() {
            return RemoveComponent(154);
        }

        /// <summary>
        /// Typed read of slot 155, holding a float multiplier.
        /// </summary>
        public ScoreMultiplierComponent scoreMultiplier { get { return (ScoreMultiplierComponent)GetComponent(155); } }
        public bool hasScoreMultiplier { get { return HasComponent(155); } }

        /// <summary>
        /// The multiplier is stored as given; a value of 0f or a negative value is kept unchanged.
        /// </summary>
        public Entity AddScoreMultiplier(float newMultiplier) {
            var component = this.CreateComponent<ScoreMultiplierComponent>(155);
            component.multiplier = newMultiplier;
            return AddComponent(155, component);
        }

        public Entity ReplaceScoreMultiplier(float newMultiplier) {
            var component = this.CreateComponent<ScoreMultiplierComponent>(155);
            component.multiplier = newMultiplier;
            ReplaceComponent(155, component);
            return this;
        }

        public Entity RemoveScoreMultiplier() {
            return RemoveComponent(155);
        }

        /// <summary>
        /// Typed read of slot 156, holding a Queue of ints.
        /// </summary>
        public ScoreQueueComponent scoreQueue { get { return (ScoreQueueComponent)GetComponent(156); } }
        public bool hasScoreQueue { get { return HasComponent(156); } }

        /// <summary>
        /// The queue is kept by reference, so Enqueue or Dequeue calls on newQueue after this call
        /// change the stored component's queue in place.
        /// </summary>
        public Entity AddScoreQueue(System.Collections.Generic.Queue<int> newQueue) {
            var component = this.CreateComponent<ScoreQueueComponent>(156);
            component.queue = newQueue;
            return AddComponent(156, component);
        }

        /// <summary>
        /// Replaces slot 156 with a component holding newQueue and returns this.
        /// </summary>
        public Entity ReplaceScoreQueue(System.Collections.Generic.Queue<int> newQueue) {
            var component = this.CreateComponent<ScoreQueueComponent>(156);
            component.queue = newQueue;
            ReplaceComponent(156, component);
            return this;
        }

        public Entity RemoveScoreQueue() {
            return RemoveComponent(156);
        }

        /// <summary>
        /// Typed read of slot 157. The cast target is ScreenPositionHighlight, the component type
        /// as named in the Add and Replace methods below.
        /// </summary>
        public ScreenPositionHighlight screenPositionHighlight { get { return (ScreenPositionHighlight)GetComponent(157); } }
        public bool hasScreenPositionHighlight { get { return HasComponent(157); } }

        /// <summary>
        /// Stores a reference to the entity to highlight and a float delay in a new component for
        /// slot 157.
        /// </summary>
        public Entity AddScreenPositionHighlight(Entity newEntityToHighlight, float newDelay) {
            var component = this.CreateComponent<ScreenPositionHighlight>(157);
            component.entityToHighlight = newEntityToHighlight;
            component.delay = newDelay;
            return AddComponent(157, component);
        }

        /// <summary>
        /// Both values are rewritten, so to change only the delay, pass the current entity back in.
        /// </summary>
        public Entity ReplaceScreenPositionHighlight(Entity newEntityToHighlight, float newDelay) {
            var component = this.CreateComponent<ScreenPositionHighlight>(157);
            component.entityToHighlight = newEntityToHighlight;
            component.delay = newDelay;
            ReplaceComponent(157, component);
            return this;
        }

        public Entity RemoveScreenPositionHighlight() {
            return RemoveComponent(157);
        }

        /// <summary>
        /// Flag over slot 158, with the same change check as the other is-properties.
        /// </summary>
        public bool isSelected {
            get { return HasComponent(158); }
            set {
                if (value != isSelected) {
                    if (value) {
                        AddComponent(158, selectedComponent);
                    } else {
                        RemoveComponent(158);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining wrapper over isSelected.
        /// </summary>
        public Entity IsSelected(bool value) {
            isSelected = value;
            return this;
        }

        /// <summary>
        /// Typed read of slot 27, holding a string nodeId.
        /// </summary>
        public SelectedWorldNodeComponent selectedWorldNode { get { return (SelectedWorldNodeComponent)GetComponent(27); } }
        public bool hasSelectedWorldNode { get { return HasComponent(27); } }

        /// <summary>
        /// Stores newNodeId as passed under slot 27.
        /// </summary>
        public Entity AddSelectedWorldNode(string newNodeId) {
            var component = this.CreateComponent<SelectedWorldNodeComponent>(27);
            component.nodeId = newNodeId;
            return AddComponent(27, component);
        }

        public Entity ReplaceSelectedWorldNode(string newNodeId) {
            var component = this.CreateComponent<SelectedWorldNodeComponent>(27);
            component.nodeId = newNodeId;
            ReplaceComponent(27, component);
            return this;
        }

        public Entity RemoveSelectedWorldNode() {
            return RemoveComponent(27);
        }

        /// <summary>
        /// Typed read of slot 23, holding a DateTime.
        /// </summary>
        public ServerTimeComponent serverTime { get { return (ServerTimeComponent)GetComponent(23); } }
        public bool hasServerTime { get { return HasComponent(23); } }

        /// <summary>
        /// DateTime is a struct, so the component receives its own copy of newTime.
        /// </summary>
        public Entity AddServerTime(System.DateTime newTime) {
            var component = this.CreateComponent<ServerTimeComponent>(23);
            component.time = newTime;
            return AddComponent(23, component);
        }

        /// <summary>
        /// Replaces slot 23 with a component holding newTime and returns this.
        /// </summary>
        public Entity ReplaceServerTime(System.DateTime newTime) {
            var component = this.CreateComponent<ServerTimeComponent>(23);
            component.time = newTime;
            ReplaceComponent(23, component);
            return this;
        }

        public Entity RemoveServerTime() {
            return RemoveComponent(23);
        }

        /// <summary>
        /// Typed read of slot 159. It is separate from the preshapedMatches slot even though both
        /// hold ShapedMatch arrays.
        /// </summary>
        public ShapedMatchesComponent shapedMatches { get { return (ShapedMatchesComponent)GetComponent(159); } }
        public bool hasShapedMatches { get { return HasComponent(159); } }

        /// <summary>
        /// Stores newMatches by reference under slot 159 and returns AddComponent's result.
        /// </summary>
        public Entity AddShapedMatches(ShapedMatch[] newMatches) {
            var component = this.CreateComponent<ShapedMatchesComponent>(159);
            component.matches = newMatches;
            return AddComponent(159, component);
        }

        /// <summary>
        /// Replaces slot 159 and returns this. Passing the same array as slot 144 makes both
        /// components share one array.
        /// </summary>
        public Entity ReplaceShapedMatches(ShapedMatch[] newMatches) {
            var component = this.CreateComponent<ShapedMatchesComponent>(159);
            component.matches = newMatches;
            ReplaceComponent(159, component);
            return this;
        }

        public Entity RemoveShapedMatches() {
            return RemoveComponent(159);
        }

        /// <summary>
        /// Reads slot 160 with the same cast rules as the other getters: null passes through, and a
        /// component of another type throws InvalidCastException.
        /// </summary>
        public ShowCompanionSpeechLineComponent showCompanionSpeechLine { get { return (ShowCompanionSpeechLineComponent)GetComponent(160); } }
        /// <summary>
        /// Returns whether slot 160 is filled; check it before using showCompanionSpeechLine on an
        /// entity that may lack the component.
        /// </summary>
        public bool hasShowCompanionSpeechLine { get { return HasComponent(160); } }
    }
}
