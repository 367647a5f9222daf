/// <summary>
/// Builds one Entitas matcher per Core component index the first time it is asked for, keeps it in
/// a static field, and returns that same instance on every later read. Every property takes the
/// same path: it checks its own cache field for null, creates an all-of matcher over a single
/// index, attaches the shared name table from CoreComponentIds, stores the matcher and returns it.
/// The properties share no state except that name table, and they can be read in any order.
/// Together they cover indices 0 through 199, each used exactly once. The order of the listing does
/// not follow index order, so a property's index can only be read from its own AllOf call.
/// </summary>
public class CoreMatcher {
        /// <summary>
        /// Cache for the Activated matcher. It starts as null and gets a value only inside the
        /// getter below. Nothing in this class ever sets it back to null, so once it is built the
        /// matcher stays for as long as the class is loaded.
        /// </summary>
        static Entitas.IMatcher _matcherActivated;

    /// <summary>
    /// Reading this property is the only thing that fills the cache above. The first read creates
    /// the matcher; every later read is a null test and a field load.
    /// </summary>
    public static Entitas.IMatcher Activated {
        get {
            // Null means the matcher has not been built yet. Static reference fields start as
            // null, and this class only ever assigns non-null values, so the block is entered on
            // the first read and skipped after a successful one.
            if (_matcherActivated == null) {
                // AllOf with the single index 2 gives a matcher that accepts an entity exactly
                // when the entity holds the component at index 2, whatever else it carries. The
                // explicit cast to the concrete Entitas.Matcher gives the next line access to
                // componentNames. If the cast ever failed, the language would throw
                // InvalidCastException on this first read.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(2);
                // Arrays are reference types, so this stores a reference to the one shared name
                // array, not a copy. Every matcher in this class points at the same table, and any
                // later change to that array is visible through all of them. The names let a
                // printed matcher show component names instead of bare index numbers.
                matcher.componentNames = CoreComponentIds.componentNames;
                // The cache is filled only after the name table is attached, so this getter never
                // hands out a matcher without its names. If anything in the block threw before
                // this line, the field would stay null and the next read would try again.
                _matcherActivated = matcher;
            }

            // Every read returns the same object reference. A caller can therefore keep the
            // matcher in its own field, or compare two reads by reference, and still be holding
            // the cached instance.
            return _matcherActivated;
        }
    }

    /// <summary>
    /// Like every cache field here, this is private by default and static. There is one
    /// ActiveAreaAnchor matcher for the whole program, shared by all callers, not one per context
    /// or per system.
    /// </summary>
    static Entitas.IMatcher _matcherActiveAreaAnchor;

    public static Entitas.IMatcher ActiveAreaAnchor {
        get {
            if (_matcherActiveAreaAnchor == null) {
                // Index 3, one above Activated's 2. Across the opening stretch each property's
                // index is one more than the one listed before it, running 2, 3, 4 and on up to 16
                // at BlastHolder.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(3);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherActiveAreaAnchor = matcher;
            }

            return _matcherActiveAreaAnchor;
        }
    }

    static Entitas.IMatcher _matcherActiveArea;

    public static Entitas.IMatcher ActiveArea {
        get {
            if (_matcherActiveArea == null) {
                // An entity holding index 4 passes this matcher even if it lacks index 3. Each
                // matcher names a single index and checks nothing else, so requiring both would
                // need a matcher with two indices, and this class builds none of those.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(4);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherActiveArea = matcher;
            }

            return _matcherActiveArea;
        }
    }

    static Entitas.IMatcher _matcherActiveCompanionGems;

    public static Entitas.IMatcher ActiveCompanionGems {
        get {
            if (_matcherActiveCompanionGems == null) {
                // Index 5. Changing this literal would silently point ActiveCompanionGems at some
                // other component's entities with no compile error. Repeating another property's
                // index would make two properties select the same entities.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(5);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherActiveCompanionGems = matcher;
            }

            return _matcherActiveCompanionGems;
        }
    }

    static Entitas.IMatcher _matcherAnimating;

    public static Entitas.IMatcher Animating {
        get {
            if (_matcherAnimating == null) {
                // Animating takes 6 and Animation, listed next, takes 7. They are separate
                // indices, so an entity can pass either matcher without passing the other.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(6);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherAnimating = matcher;
            }

            return _matcherAnimating;
        }
    }

    static Entitas.IMatcher _matcherAnimation;

    public static Entitas.IMatcher Animation {
        get {
            if (_matcherAnimation == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(7);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherAnimation = matcher;
            }

            // After the first read the whole if block is skipped. The cost of a later read is the
            // same no matter how many of the other properties have been read or built.
            return _matcherAnimation;
        }
    }

    static Entitas.IMatcher _matcherAnimationDelay;

    public static Entitas.IMatcher AnimationDelay {
        get {
            if (_matcherAnimationDelay == null) {
                // Index 8. Matching checks only whether the component at this index is present.
                // The values stored inside that component play no part in whether an entity
                // passes.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(8);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherAnimationDelay = matcher;
            }

            return _matcherAnimationDelay;
        }
    }

    /// <summary>
    /// Each property owns its own cache field like this one. Reading BackgroundFillContiguous
    /// builds only its own matcher and leaves all the other fields null until they are read
    /// themselves.
    /// </summary>
    static Entitas.IMatcher _matcherBackgroundFillContiguous;

    public static Entitas.IMatcher BackgroundFillContiguous {
        get {
            if (_matcherBackgroundFillContiguous == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(9);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBackgroundFillContiguous = matcher;
            }

            return _matcherBackgroundFillContiguous;
        }
    }

    static Entitas.IMatcher _matcherBandit;

    public static Entitas.IMatcher Bandit {
        get {
            if (_matcherBandit == null) {
                // Bandit, BanditDidOccupy, BanditHidden, BanditHostable and
                // BanditViewControllerInfo take 10 through 14, in listing order. An entity
                // carrying both 10 and 13 passes Bandit and BanditHostable, because each checks
                // its one index alone.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(10);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBandit = matcher;
            }

            return _matcherBandit;
        }
    }

    static Entitas.IMatcher _matcherBanditDidOccupy;

    public static Entitas.IMatcher BanditDidOccupy {
        get {
            if (_matcherBanditDidOccupy == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(11);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBanditDidOccupy = matcher;
            }

            return _matcherBanditDidOccupy;
        }
    }

    static Entitas.IMatcher _matcherBanditHidden;

    public static Entitas.IMatcher BanditHidden {
        get {
            if (_matcherBanditHidden == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(12);
                // If CoreComponentIds.componentNames were still null when this first ran, the
                // matcher would keep that null for good. The assignment happens only inside the
                // one-time block and is not repeated on later reads.
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBanditHidden = matcher;
            }

            return _matcherBanditHidden;
        }
    }

    static Entitas.IMatcher _matcherBanditHostable;

    public static Entitas.IMatcher BanditHostable {
        get {
            if (_matcherBanditHostable == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(13);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBanditHostable = matcher;
            }

            return _matcherBanditHostable;
        }
    }

    static Entitas.IMatcher _matcherBanditViewControllerInfo;

    public static Entitas.IMatcher BanditViewControllerInfo {
        get {
            if (_matcherBanditViewControllerInfo == null) {
                // Index 14, the last of the five consecutive Bandit-prefixed indices that begin at
                // Bandit's 10.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(14);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBanditViewControllerInfo = matcher;
            }

            return _matcherBanditViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherBlank;

    public static Entitas.IMatcher Blank {
        get {
            if (_matcherBlank == null) {
                // Index 15. An entity that had this component and then lost it no longer passes,
                // because matching looks at the components present at the time of the test.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(15);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBlank = matcher;
            }

            return _matcherBlank;
        }
    }

    static Entitas.IMatcher _matcherBlastHolder;

    public static Entitas.IMatcher BlastHolder {
        get {
            if (_matcherBlastHolder == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(16);
                matcher.componentNames = CoreComponentIds.componentNames;
                // Once this assignment runs, the field is non-null for good, so the block above
                // cannot run a second time for BlastHolder. Index 16 ends the unbroken run that
                // started at 2.
                _matcherBlastHolder = matcher;
            }

            return _matcherBlastHolder;
        }
    }

    static Entitas.IMatcher _matcherBlockSpawnSupergems;

    public static Entitas.IMatcher BlockSpawnSupergems {
        get {
            if (_matcherBlockSpawnSupergems == null) {
                // Index 18, even though this property is listed before Blocker, which takes 17.
                // From here on the position of a property in the listing is no reliable guide to
                // its index; only the literal passed to AllOf counts.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(18);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBlockSpawnSupergems = matcher;
            }

            return _matcherBlockSpawnSupergems;
        }
    }

    static Entitas.IMatcher _matcherBlocker;

    public static Entitas.IMatcher Blocker {
        get {
            if (_matcherBlocker == null) {
                // Index 17, lower than the 18 of the property listed just above. Swapping these
                // two literals would make each property select the other's entities, and nothing
                // would fail to compile.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(17);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBlocker = matcher;
            }

            return _matcherBlocker;
        }
    }

    static Entitas.IMatcher _matcherBoardContext;

    public static Entitas.IMatcher BoardContext {
        get {
            if (_matcherBoardContext == null) {
                // Index 19 picks up the one-by-one run after the 18 and 17 pair, and that run
                // continues up to Cage at 26.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(19);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBoardContext = matcher;
            }

            return _matcherBoardContext;
        }
    }

    static Entitas.IMatcher _matcherBomb;

    public static Entitas.IMatcher Bomb {
        get {
            if (_matcherBomb == null) {
                // Index 20. Bomb matches on this index alone, so an entity that carries 20
                // together with any mix of other indices still passes.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(20);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBomb = matcher;
            }

            return _matcherBomb;
        }
    }

    static Entitas.IMatcher _matcherBossChildSpawned;

    public static Entitas.IMatcher BossChildSpawned {
        get {
            if (_matcherBossChildSpawned == null) {
                // BossChildSpawned takes 21 and Boss, listed after it, takes 22. Here listing
                // order and index order agree.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(21);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBossChildSpawned = matcher;
            }

            return _matcherBossChildSpawned;
        }
    }

    static Entitas.IMatcher _matcherBoss;

    public static Entitas.IMatcher Boss {
        get {
            if (_matcherBoss == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(22);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBoss = matcher;
            }

            return _matcherBoss;
        }
    }

    static Entitas.IMatcher _matcherBossViewControllerInfo;

    public static Entitas.IMatcher BossViewControllerInfo {
        get {
            if (_matcherBossViewControllerInfo == null) {
                // Index 23 closes the Boss-prefixed group that starts at 21. Each of the three is
                // built and cached on its own and knows nothing of the others.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(23);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBossViewControllerInfo = matcher;
            }

            return _matcherBossViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherBridge;

    public static Entitas.IMatcher Bridge {
        get {
            if (_matcherBridge == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(24);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBridge = matcher;
            }

            return _matcherBridge;
        }
    }

    static Entitas.IMatcher _matcherBringDown;

    public static Entitas.IMatcher BringDown {
        get {
            if (_matcherBringDown == null) {
                // Index 25, after Bridge at 24. Reading BringDown never builds the Bridge matcher,
                // because each getter touches only its own field.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(25);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherBringDown = matcher;
            }

            return _matcherBringDown;
        }
    }

    static Entitas.IMatcher _matcherCage;

    public static Entitas.IMatcher Cage {
        get {
            if (_matcherCage == null) {
                // Index 26. The Cage-prefixed properties that follow are not numbered in listing
                // order: CageHost takes 28, CageViewControllerInfo 29, and Caged, listed last of
                // the four, 27.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(26);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCage = matcher;
            }

            return _matcherCage;
        }
    }

    static Entitas.IMatcher _matcherCageHost;

    public static Entitas.IMatcher CageHost {
        get {
            if (_matcherCageHost == null) {
                // Index 28, one past Caged's 27 even though Caged is listed after this property.
                // Do not read this index from the position of the property.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(28);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCageHost = matcher;
            }

            return _matcherCageHost;
        }
    }

    static Entitas.IMatcher _matcherCageViewControllerInfo;

    public static Entitas.IMatcher CageViewControllerInfo {
        get {
            if (_matcherCageViewControllerInfo == null) {
                // Index 29, one above CageHost's 28, the property directly above it in the
                // listing.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(29);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCageViewControllerInfo = matcher;
            }

            return _matcherCageViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherCaged;

    public static Entitas.IMatcher Caged {
        get {
            if (_matcherCaged == null) {
                // Index 27 fills the gap between Cage at 26 and CageHost at 28, although this
                // property is listed after both.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(27);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCaged = matcher;
            }

            return _matcherCaged;
        }
    }

    static Entitas.IMatcher _matcherCamera;

    public static Entitas.IMatcher Camera {
        get {
            if (_matcherCamera == null) {
                // Index 30. Numbering follows the listing again here, running 30, 31, 32 through
                // Camera, CameraTransformOffset and CarryableByBandit.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(30);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCamera = matcher;
            }

            return _matcherCamera;
        }
    }

    static Entitas.IMatcher _matcherCameraTransformOffset;

    public static Entitas.IMatcher CameraTransformOffset {
        get {
            if (_matcherCameraTransformOffset == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(31);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCameraTransformOffset = matcher;
            }

            return _matcherCameraTransformOffset;
        }
    }

    static Entitas.IMatcher _matcherCarryableByBandit;

    public static Entitas.IMatcher CarryableByBandit {
        get {
            if (_matcherCarryableByBandit == null) {
                // Index 32. The component index is the only input to this matcher; the name table
                // attached next plays no part in deciding which entities pass.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(32);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCarryableByBandit = matcher;
            }

            return _matcherCarryableByBandit;
        }
    }

    static Entitas.IMatcher _matcherCascadeStatistics;

    public static Entitas.IMatcher CascadeStatistics {
        get {
            if (_matcherCascadeStatistics == null) {
                // Index 34, while Cascades, listed just after, takes 33. As with Blocker and
                // BlockSpawnSupergems, neighbouring properties here hold their indices in the
                // reverse of listing order.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(34);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCascadeStatistics = matcher;
            }

            return _matcherCascadeStatistics;
        }
    }

    static Entitas.IMatcher _matcherCascades;

    public static Entitas.IMatcher Cascades {
        get {
            if (_matcherCascades == null) {
                // Index 33, one below the 34 of CascadeStatistics listed above it.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(33);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCascades = matcher;
            }

            return _matcherCascades;
        }
    }

    static Entitas.IMatcher _matcherCelebrating;

    public static Entitas.IMatcher Celebrating {
        get {
            if (_matcherCelebrating == null) {
                // Index 35. The run of matching order breaks again right after this property, in
                // the Collect-prefixed group.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(35);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCelebrating = matcher;
            }

            return _matcherCelebrating;
        }
    }

    static Entitas.IMatcher _matcherCollectCollectables;

    public static Entitas.IMatcher CollectCollectables {
        get {
            if (_matcherCollectCollectables == null) {
                // Index 38, although this is the first of four Collect-prefixed properties.
                // Collectable takes 36, CollectableDisabled 37 and Collected 39, so this index
                // falls third in number while it comes first in the listing.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(38);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCollectCollectables = matcher;
            }

            return _matcherCollectCollectables;
        }
    }

    static Entitas.IMatcher _matcherCollectable;

    public static Entitas.IMatcher Collectable {
        get {
            if (_matcherCollectable == null) {
                // Index 36. An entity holding both 36 and 37 passes this matcher and
                // CollectableDisabled alike; neither matcher excludes the other's component.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(36);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCollectable = matcher;
            }

            return _matcherCollectable;
        }
    }

    static Entitas.IMatcher _matcherCollectableDisabled;

    public static Entitas.IMatcher CollectableDisabled {
        get {
            if (_matcherCollectableDisabled == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(37);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCollectableDisabled = matcher;
            }

            return _matcherCollectableDisabled;
        }
    }

    static Entitas.IMatcher _matcherCollected;

    public static Entitas.IMatcher Collected {
        get {
            if (_matcherCollected == null) {
                // Index 39, one above the 38 of CollectCollectables. From here numbering follows
                // the listing again, up to CompanionCharging at 47.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(39);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCollected = matcher;
            }

            return _matcherCollected;
        }
    }

    static Entitas.IMatcher _matcherColorBlob;

    public static Entitas.IMatcher ColorBlob {
        get {
            if (_matcherColorBlob == null) {
                // Index 40. Lazy creation means a matcher for an index that is never read is never
                // built, and its field stays null for the whole run.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(40);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherColorBlob = matcher;
            }

            return _matcherColorBlob;
        }
    }

    static Entitas.IMatcher _matcherColorBlobViewControllerInfo;

    public static Entitas.IMatcher ColorBlobViewControllerInfo {
        get {
            if (_matcherColorBlobViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(41);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherColorBlobViewControllerInfo = matcher;
            }

            return _matcherColorBlobViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherColorId;

    public static Entitas.IMatcher ColorId {
        get {
            if (_matcherColorId == null) {
                // Index 42. Creating the matcher records only which index is required. Whether any
                // entity actually holds that component has no effect on creation.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(42);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherColorId = matcher;
            }

            return _matcherColorId;
        }
    }

    static Entitas.IMatcher _matcherColorRemover;

    public static Entitas.IMatcher ColorRemover {
        get {
            if (_matcherColorRemover == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(43);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherColorRemover = matcher;
            }

            return _matcherColorRemover;
        }
    }

    static Entitas.IMatcher _matcherColorWeights;

    public static Entitas.IMatcher ColorWeights {
        get {
            if (_matcherColorWeights == null) {
                // Index 44. Any number of callers reading ColorWeights share the single matcher
                // stored in the field above.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(44);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherColorWeights = matcher;
            }

            return _matcherColorWeights;
        }
    }

    static Entitas.IMatcher _matcherComboSupergem;

    public static Entitas.IMatcher ComboSupergem {
        get {
            if (_matcherComboSupergem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(45);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherComboSupergem = matcher;
            }

            return _matcherComboSupergem;
        }
    }

    static Entitas.IMatcher _matcherCompanionAttack;

    public static Entitas.IMatcher CompanionAttack {
        get {
            if (_matcherCompanionAttack == null) {
                // Index 46, with CompanionCharging next at 47. The next run of listing order is
                // broken by Companion, which holds index 0.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(46);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionAttack = matcher;
            }

            return _matcherCompanionAttack;
        }
    }

    static Entitas.IMatcher _matcherCompanionCharging;

    public static Entitas.IMatcher CompanionCharging {
        get {
            if (_matcherCompanionCharging == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(47);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionCharging = matcher;
            }

            return _matcherCompanionCharging;
        }
    }

    static Entitas.IMatcher _matcherCompanion;

    public static Entitas.IMatcher Companion {
        get {
            if (_matcherCompanion == null) {
                // Index 0, the lowest in the class. It sits in the listing between
                // CompanionCharging at 47 and CompanionControllerLink at 48, so those two numbers
                // are consecutive even though Companion comes between them.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(0);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanion = matcher;
            }

            return _matcherCompanion;
        }
    }

    static Entitas.IMatcher _matcherCompanionControllerLink;

    public static Entitas.IMatcher CompanionControllerLink {
        get {
            if (_matcherCompanionControllerLink == null) {
                // Index 48, directly after the 47 of CompanionCharging; Companion, listed between
                // them, holds 0 and does not take part in this run.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(48);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionControllerLink = matcher;
            }

            return _matcherCompanionControllerLink;
        }
    }

    static Entitas.IMatcher _matcherCompanionControllerNeedsReset;

    public static Entitas.IMatcher CompanionControllerNeedsReset {
        get {
            if (_matcherCompanionControllerNeedsReset == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(49);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionControllerNeedsReset = matcher;
            }

            return _matcherCompanionControllerNeedsReset;
        }
    }

    static Entitas.IMatcher _matcherCompanionDialogLine;

    public static Entitas.IMatcher CompanionDialogLine {
        get {
            if (_matcherCompanionDialogLine == null) {
                // Index 50. Each getter in this run fills only its own field, so the order in
                // which the Companion-prefixed properties are first read makes no difference.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(50);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionDialogLine = matcher;
            }

            return _matcherCompanionDialogLine;
        }
    }

    static Entitas.IMatcher _matcherCompanionGem;

    public static Entitas.IMatcher CompanionGem {
        get {
            if (_matcherCompanionGem == null) {
                // Index 51. CompanionGem, CompanionGemSoul, CompanionGemSpawnHost,
                // CompanionGemSpawnPositions and CompanionGemViewController take 51 through 55 in
                // listing order.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(51);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionGem = matcher;
            }

            return _matcherCompanionGem;
        }
    }

    static Entitas.IMatcher _matcherCompanionGemSoul;

    public static Entitas.IMatcher CompanionGemSoul {
        get {
            if (_matcherCompanionGemSoul == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(52);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionGemSoul = matcher;
            }

            return _matcherCompanionGemSoul;
        }
    }

    static Entitas.IMatcher _matcherCompanionGemSpawnHost;

    public static Entitas.IMatcher CompanionGemSpawnHost {
        get {
            if (_matcherCompanionGemSpawnHost == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(53);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionGemSpawnHost = matcher;
            }

            return _matcherCompanionGemSpawnHost;
        }
    }

    static Entitas.IMatcher _matcherCompanionGemSpawnPositions;

    public static Entitas.IMatcher CompanionGemSpawnPositions {
        get {
            if (_matcherCompanionGemSpawnPositions == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(54);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionGemSpawnPositions = matcher;
            }

            return _matcherCompanionGemSpawnPositions;
        }
    }

    static Entitas.IMatcher _matcherCompanionGemViewController;

    public static Entitas.IMatcher CompanionGemViewController {
        get {
            if (_matcherCompanionGemViewController == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(55);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionGemViewController = matcher;
            }

            return _matcherCompanionGemViewController;
        }
    }

    static Entitas.IMatcher _matcherCompanionState;

    public static Entitas.IMatcher CompanionState {
        get {
            if (_matcherCompanionState == null) {
                // Index 56, the last index before the seven numbered target properties begin.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(56);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionState = matcher;
            }

            return _matcherCompanionState;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget1;

    public static Entitas.IMatcher CompanionTarget1 {
        get {
            if (_matcherCompanionTarget1 == null) {
                // CompanionTarget1 through CompanionTarget7 take 57 through 63 in order, so target
                // n uses index 56 + n. For example, CompanionTarget4 uses 56 + 4 = 60 and
                // CompanionTarget7 uses 56 + 7 = 63.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(57);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget1 = matcher;
            }

            return _matcherCompanionTarget1;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget2;

    public static Entitas.IMatcher CompanionTarget2 {
        get {
            if (_matcherCompanionTarget2 == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(58);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget2 = matcher;
            }

            return _matcherCompanionTarget2;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget3;

    public static Entitas.IMatcher CompanionTarget3 {
        get {
            if (_matcherCompanionTarget3 == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(59);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget3 = matcher;
            }

            return _matcherCompanionTarget3;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget4;

    public static Entitas.IMatcher CompanionTarget4 {
        get {
            if (_matcherCompanionTarget4 == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(60);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget4 = matcher;
            }

            return _matcherCompanionTarget4;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget5;

    public static Entitas.IMatcher CompanionTarget5 {
        get {
            if (_matcherCompanionTarget5 == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(61);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget5 = matcher;
            }

            return _matcherCompanionTarget5;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget6;

    public static Entitas.IMatcher CompanionTarget6 {
        get {
            if (_matcherCompanionTarget6 == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(62);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget6 = matcher;
            }

            return _matcherCompanionTarget6;
        }
    }

    static Entitas.IMatcher _matcherCompanionTarget7;

    public static Entitas.IMatcher CompanionTarget7 {
        get {
            if (_matcherCompanionTarget7 == null) {
                // Index 63 ends the numbered targets. An entity holding several of indices 57 to
                // 63 passes each matching target property separately.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(63);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCompanionTarget7 = matcher;
            }

            return _matcherCompanionTarget7;
        }
    }

    static Entitas.IMatcher _matcherCreatedByMatch;

    public static Entitas.IMatcher CreatedByMatch {
        get {
            if (_matcherCreatedByMatch == null) {
                // Index 64, the first after the numbered targets. Ordering matches the listing
                // again up to DismissCompanionAttackTutorial at 76.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(64);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCreatedByMatch = matcher;
            }

            return _matcherCreatedByMatch;
        }
    }

    static Entitas.IMatcher _matcherCustomDespawnAnimation;

    public static Entitas.IMatcher CustomDespawnAnimation {
        get {
            if (_matcherCustomDespawnAnimation == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(65);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherCustomDespawnAnimation = matcher;
            }

            return _matcherCustomDespawnAnimation;
        }
    }

    static Entitas.IMatcher _matcherDamagableByNeighbor;

    public static Entitas.IMatcher DamagableByNeighbor {
        get {
            if (_matcherDamagableByNeighbor == null) {
                // Index 66. The property name is used exactly as written.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(66);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamagableByNeighbor = matcher;
            }

            return _matcherDamagableByNeighbor;
        }
    }

    static Entitas.IMatcher _matcherDamageByPieceType;

    public static Entitas.IMatcher DamageByPieceType {
        get {
            if (_matcherDamageByPieceType == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(67);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamageByPieceType = matcher;
            }

            return _matcherDamageByPieceType;
        }
    }

    static Entitas.IMatcher _matcherDamagedByGemThisTurn;

    public static Entitas.IMatcher DamagedByGemThisTurn {
        get {
            if (_matcherDamagedByGemThisTurn == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(68);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamagedByGemThisTurn = matcher;
            }

            return _matcherDamagedByGemThisTurn;
        }
    }

    static Entitas.IMatcher _matcherDamaged;

    public static Entitas.IMatcher Damaged {
        get {
            if (_matcherDamaged == null) {
                // Index 69. Damaged and DamagedInNextRound (70) are separate indices, so an entity
                // may pass one without the other.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(69);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamaged = matcher;
            }

            return _matcherDamaged;
        }
    }

    static Entitas.IMatcher _matcherDamagedInNextRound;

    public static Entitas.IMatcher DamagedInNextRound {
        get {
            if (_matcherDamagedInNextRound == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(70);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamagedInNextRound = matcher;
            }

            return _matcherDamagedInNextRound;
        }
    }

    static Entitas.IMatcher _matcherDamagesNeighbors;

    public static Entitas.IMatcher DamagesNeighbors {
        get {
            if (_matcherDamagesNeighbors == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(71);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDamagesNeighbors = matcher;
            }

            return _matcherDamagesNeighbors;
        }
    }

    static Entitas.IMatcher _matcherDefinitionSymbol;

    public static Entitas.IMatcher DefinitionSymbol {
        get {
            if (_matcherDefinitionSymbol == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(72);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDefinitionSymbol = matcher;
            }

            return _matcherDefinitionSymbol;
        }
    }

    static Entitas.IMatcher _matcherDestroyAnimation;

    public static Entitas.IMatcher DestroyAnimation {
        get {
            if (_matcherDestroyAnimation == null) {
                // Index 73, with Destroy listed next at 74. Both check only for their own
                // component being present.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(73);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDestroyAnimation = matcher;
            }

            return _matcherDestroyAnimation;
        }
    }

    static Entitas.IMatcher _matcherDestroy;

    public static Entitas.IMatcher Destroy {
        get {
            if (_matcherDestroy == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(74);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    static Entitas.IMatcher _matcherDiagonalTricklingDirection;

    public static Entitas.IMatcher DiagonalTricklingDirection {
        get {
            if (_matcherDiagonalTricklingDirection == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(75);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDiagonalTricklingDirection = matcher;
            }

            return _matcherDiagonalTricklingDirection;
        }
    }

    static Entitas.IMatcher _matcherDismissCompanionAttackTutorial;

    public static Entitas.IMatcher DismissCompanionAttackTutorial {
        get {
            if (_matcherDismissCompanionAttackTutorial == null) {
                // Index 76. The next three properties break listing order: EmphasizePositions
                // takes 78, EmphasizePossibleMoves 79, and EmphasizedSprite, listed last, 77.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(76);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherDismissCompanionAttackTutorial = matcher;
            }

            return _matcherDismissCompanionAttackTutorial;
        }
    }

    static Entitas.IMatcher _matcherEmphasizePositions;

    public static Entitas.IMatcher EmphasizePositions {
        get {
            if (_matcherEmphasizePositions == null) {
                // Index 78, two above DismissCompanionAttackTutorial's 76, because 77 belongs to
                // EmphasizedSprite further down.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(78);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherEmphasizePositions = matcher;
            }

            return _matcherEmphasizePositions;
        }
    }

    static Entitas.IMatcher _matcherEmphasizePossibleMoves;

    public static Entitas.IMatcher EmphasizePossibleMoves {
        get {
            if (_matcherEmphasizePossibleMoves == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(79);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherEmphasizePossibleMoves = matcher;
            }

            return _matcherEmphasizePossibleMoves;
        }
    }

    static Entitas.IMatcher _matcherEmphasizedSprite;

    public static Entitas.IMatcher EmphasizedSprite {
        get {
            if (_matcherEmphasizedSprite == null) {
                // Index 77, between 76 and 78, although this property is listed after both
                // EmphasizePositions and EmphasizePossibleMoves.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(77);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherEmphasizedSprite = matcher;
            }

            return _matcherEmphasizedSprite;
        }
    }

    static Entitas.IMatcher _matcherFillBoardDispenser;

    public static Entitas.IMatcher FillBoardDispenser {
        get {
            if (_matcherFillBoardDispenser == null) {
                // Index 80. From here every property's index rises by one with the listing all the
                // way to 162 at SoulDestination.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(80);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherFillBoardDispenser = matcher;
            }

            return _matcherFillBoardDispenser;
        }
    }

    static Entitas.IMatcher _matcherFollower;

    public static Entitas.IMatcher Follower {
        get {
            if (_matcherFollower == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(81);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherFollower = matcher;
            }

            return _matcherFollower;
        }
    }

    static Entitas.IMatcher _matcherGameboardElement;

    public static Entitas.IMatcher GameboardElement {
        get {
            if (_matcherGameboardElement == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(82);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGameboardElement = matcher;
            }

            return _matcherGameboardElement;
        }
    }

    static Entitas.IMatcher _matcherGameBoardGrid;

    public static Entitas.IMatcher GameBoardGrid {
        get {
            if (_matcherGameBoardGrid == null) {
                // Index 83. GameboardElement (82), GameBoardGrid (83) and GameboardView (84) are
                // separate properties whose names differ in letter case, each with its own index.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(83);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGameBoardGrid = matcher;
            }

            return _matcherGameBoardGrid;
        }
    }

    static Entitas.IMatcher _matcherGameboardView;

    public static Entitas.IMatcher GameboardView {
        get {
            if (_matcherGameboardView == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(84);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGameboardView = matcher;
            }

            return _matcherGameboardView;
        }
    }

    static Entitas.IMatcher _matcherGameOver;

    public static Entitas.IMatcher GameOver {
        get {
            if (_matcherGameOver == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(85);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGameOver = matcher;
            }

            return _matcherGameOver;
        }
    }

    static Entitas.IMatcher _matcherGem;

    public static Entitas.IMatcher Gem {
        get {
            if (_matcherGem == null) {
                // Index 86. An entity holding 86 and 88 passes both Gem and GridPosition, because
                // each matcher checks its own single index.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(86);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGem = matcher;
            }

            return _matcherGem;
        }
    }

    static Entitas.IMatcher _matcherGridLayerPriority;

    public static Entitas.IMatcher GridLayerPriority {
        get {
            if (_matcherGridLayerPriority == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(87);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGridLayerPriority = matcher;
            }

            return _matcherGridLayerPriority;
        }
    }

    static Entitas.IMatcher _matcherGridPosition;

    public static Entitas.IMatcher GridPosition {
        get {
            if (_matcherGridPosition == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(88);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherGridPosition = matcher;
            }

            return _matcherGridPosition;
        }
    }

    static Entitas.IMatcher _matcherHealth;

    public static Entitas.IMatcher Health {
        get {
            if (_matcherHealth == null) {
                // Index 89. Health and InitialHealth (95) are unrelated as far as matching goes;
                // an entity can hold either one without the other.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(89);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }

    static Entitas.IMatcher _matcherHideCompanionSpeechLine;

    public static Entitas.IMatcher HideCompanionSpeechLine {
        get {
            if (_matcherHideCompanionSpeechLine == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(90);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherHideCompanionSpeechLine = matcher;
            }

            return _matcherHideCompanionSpeechLine;
        }
    }

    static Entitas.IMatcher _matcherHintingMatch;

    public static Entitas.IMatcher HintingMatch {
        get {
            if (_matcherHintingMatch == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(91);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherHintingMatch = matcher;
            }

            return _matcherHintingMatch;
        }
    }

    static Entitas.IMatcher _matcherHostState;

    public static Entitas.IMatcher HostState {
        get {
            if (_matcherHostState == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(92);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherHostState = matcher;
            }

            return _matcherHostState;
        }
    }

    static Entitas.IMatcher _matcherId;

    public static Entitas.IMatcher Id {
        get {
            if (_matcherId == null) {
                // Index 93. Each matcher carries only its component index, not any value held in
                // the component, so this matcher cannot tell one Id value from another.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(93);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherId = matcher;
            }

            return _matcherId;
        }
    }

    static Entitas.IMatcher _matcherImmuneToOil;

    public static Entitas.IMatcher ImmuneToOil {
        get {
            if (_matcherImmuneToOil == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(94);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherImmuneToOil = matcher;
            }

            return _matcherImmuneToOil;
        }
    }

    static Entitas.IMatcher _matcherInitialHealth;

    public static Entitas.IMatcher InitialHealth {
        get {
            if (_matcherInitialHealth == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(95);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherInitialHealth = matcher;
            }

            return _matcherInitialHealth;
        }
    }

    static Entitas.IMatcher _matcherInitialSpawn;

    public static Entitas.IMatcher InitialSpawn {
        get {
            if (_matcherInitialSpawn == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(96);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherInitialSpawn = matcher;
            }

            return _matcherInitialSpawn;
        }
    }

    static Entitas.IMatcher _matcherInput;

    public static Entitas.IMatcher Input {
        get {
            if (_matcherInput == null) {
                // Index 97. After the first read, this getter does no allocation at all.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(97);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherInput = matcher;
            }

            return _matcherInput;
        }
    }

    static Entitas.IMatcher _matcherItem;

    public static Entitas.IMatcher Item {
        get {
            if (_matcherItem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(98);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItem = matcher;
            }

            return _matcherItem;
        }
    }

    static Entitas.IMatcher _matcherItemLover;

    public static Entitas.IMatcher ItemLover {
        get {
            if (_matcherItemLover == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(99);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLover = matcher;
            }

            return _matcherItemLover;
        }
    }

    static Entitas.IMatcher _matcherItemLoverHost;

    public static Entitas.IMatcher ItemLoverHost {
        get {
            if (_matcherItemLoverHost == null) {
                // Index 100. ItemLover at 99 is followed by ItemLoverHost and the three jump
                // properties at 100 through 103, and ItemLoverViewControllerInfo at 104.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(100);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLoverHost = matcher;
            }

            return _matcherItemLoverHost;
        }
    }

    static Entitas.IMatcher _matcherItemLoverJumpFromHostToHost;

    public static Entitas.IMatcher ItemLoverJumpFromHostToHost {
        get {
            if (_matcherItemLoverJumpFromHostToHost == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(101);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLoverJumpFromHostToHost = matcher;
            }

            return _matcherItemLoverJumpFromHostToHost;
        }
    }

    static Entitas.IMatcher _matcherItemLoverJumpOffHost;

    public static Entitas.IMatcher ItemLoverJumpOffHost {
        get {
            if (_matcherItemLoverJumpOffHost == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(102);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLoverJumpOffHost = matcher;
            }

            return _matcherItemLoverJumpOffHost;
        }
    }

    static Entitas.IMatcher _matcherItemLoverJumpOnToHost;

    public static Entitas.IMatcher ItemLoverJumpOnToHost {
        get {
            if (_matcherItemLoverJumpOnToHost == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(103);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLoverJumpOnToHost = matcher;
            }

            return _matcherItemLoverJumpOnToHost;
        }
    }

    static Entitas.IMatcher _matcherItemLoverViewControllerInfo;

    public static Entitas.IMatcher ItemLoverViewControllerInfo {
        get {
            if (_matcherItemLoverViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(104);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemLoverViewControllerInfo = matcher;
            }

            return _matcherItemLoverViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherItemSprite;

    public static Entitas.IMatcher ItemSprite {
        get {
            if (_matcherItemSprite == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(105);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemSprite = matcher;
            }

            return _matcherItemSprite;
        }
    }

    static Entitas.IMatcher _matcherItemView;

    public static Entitas.IMatcher ItemView {
        get {
            if (_matcherItemView == null) {
                // Index 106. Failing to build here would leave the field null, and ItemView would
                // simply try again on its next read.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(106);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherItemView = matcher;
            }

            return _matcherItemView;
        }
    }

    static Entitas.IMatcher _matcherLastHurrah;

    public static Entitas.IMatcher LastHurrah {
        get {
            if (_matcherLastHurrah == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(107);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLastHurrah = matcher;
            }

            return _matcherLastHurrah;
        }
    }

    static Entitas.IMatcher _matcherLerpTimeScale;

    public static Entitas.IMatcher LerpTimeScale {
        get {
            if (_matcherLerpTimeScale == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(108);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLerpTimeScale = matcher;
            }

            return _matcherLerpTimeScale;
        }
    }

    static Entitas.IMatcher _matcherLevel;

    public static Entitas.IMatcher Level {
        get {
            if (_matcherLevel == null) {
                // Index 109. Every matcher in the class, this one included, refers to the same
                // componentNames array set from CoreComponentIds.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(109);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLevel = matcher;
            }

            return _matcherLevel;
        }
    }

    static Entitas.IMatcher _matcherLevelEditorBanditHost;

    public static Entitas.IMatcher LevelEditorBanditHost {
        get {
            if (_matcherLevelEditorBanditHost == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(110);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLevelEditorBanditHost = matcher;
            }

            return _matcherLevelEditorBanditHost;
        }
    }

    static Entitas.IMatcher _matcherLevelEditorPrefillGem;

    public static Entitas.IMatcher LevelEditorPrefillGem {
        get {
            if (_matcherLevelEditorPrefillGem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(111);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLevelEditorPrefillGem = matcher;
            }

            return _matcherLevelEditorPrefillGem;
        }
    }

    static Entitas.IMatcher _matcherLineRemoverBarrier;

    public static Entitas.IMatcher LineRemoverBarrier {
        get {
            if (_matcherLineRemoverBarrier == null) {
                // Index 112 for LineRemoverBarrier, listed before LineRemover at 113. In this
                // pair, listing order and index order agree.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(112);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLineRemoverBarrier = matcher;
            }

            return _matcherLineRemoverBarrier;
        }
    }

    static Entitas.IMatcher _matcherLineRemover;

    public static Entitas.IMatcher LineRemover {
        get {
            if (_matcherLineRemover == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(113);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherLineRemover = matcher;
            }

            return _matcherLineRemover;
        }
    }

    static Entitas.IMatcher _matcherMandatoryMove;

    public static Entitas.IMatcher MandatoryMove {
        get {
            if (_matcherMandatoryMove == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(114);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMandatoryMove = matcher;
            }

            return _matcherMandatoryMove;
        }
    }

    static Entitas.IMatcher _matcherMandatoryMoveView;

    public static Entitas.IMatcher MandatoryMoveView {
        get {
            if (_matcherMandatoryMoveView == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(115);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMandatoryMoveView = matcher;
            }

            return _matcherMandatoryMoveView;
        }
    }

    static Entitas.IMatcher _matcherMatchableDisabled;

    public static Entitas.IMatcher MatchableDisabled {
        get {
            if (_matcherMatchableDisabled == null) {
                // Index 116. Like every other matcher here, it selects entities that hold the
                // component; it does not select entities that lack it.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(116);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMatchableDisabled = matcher;
            }

            return _matcherMatchableDisabled;
        }
    }

    static Entitas.IMatcher _matcherMatchHintCountdown;

    public static Entitas.IMatcher MatchHintCountdown {
        get {
            if (_matcherMatchHintCountdown == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(117);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMatchHintCountdown = matcher;
            }

            return _matcherMatchHintCountdown;
        }
    }

    static Entitas.IMatcher _matcherMegaGem;

    public static Entitas.IMatcher MegaGem {
        get {
            if (_matcherMegaGem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(118);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMegaGem = matcher;
            }

            return _matcherMegaGem;
        }
    }

    static Entitas.IMatcher _matcherMegaGemViewControllerInfo;

    public static Entitas.IMatcher MegaGemViewControllerInfo {
        get {
            if (_matcherMegaGemViewControllerInfo == null) {
                // Index 119, directly after MegaGem's 118.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(119);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMegaGemViewControllerInfo = matcher;
            }

            return _matcherMegaGemViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherMobs;

    public static Entitas.IMatcher Mobs {
        get {
            if (_matcherMobs == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(120);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMobs = matcher;
            }

            return _matcherMobs;
        }
    }

    static Entitas.IMatcher _matcherMobsMovementDisabled;

    public static Entitas.IMatcher MobsMovementDisabled {
        get {
            if (_matcherMobsMovementDisabled == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(121);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMobsMovementDisabled = matcher;
            }

            return _matcherMobsMovementDisabled;
        }
    }

    static Entitas.IMatcher _matcherMovableBlockerViewControllerInfo;

    public static Entitas.IMatcher MovableBlockerViewControllerInfo {
        get {
            if (_matcherMovableBlockerViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(122);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMovableBlockerViewControllerInfo = matcher;
            }

            return _matcherMovableBlockerViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherMovesCount;

    public static Entitas.IMatcher MovesCount {
        get {
            if (_matcherMovesCount == null) {
                // Index 123. MovesCount and MovesCountDisplayModifier (124) are distinct, so a
                // change to one component leaves the other matcher's results unchanged.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(123);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMovesCount = matcher;
            }

            return _matcherMovesCount;
        }
    }

    static Entitas.IMatcher _matcherMovesCountDisplayModifier;

    public static Entitas.IMatcher MovesCountDisplayModifier {
        get {
            if (_matcherMovesCountDisplayModifier == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(124);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherMovesCountDisplayModifier = matcher;
            }

            return _matcherMovesCountDisplayModifier;
        }
    }

    static Entitas.IMatcher _matcherNoBackground;

    public static Entitas.IMatcher NoBackground {
        get {
            if (_matcherNoBackground == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(125);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherNoBackground = matcher;
            }

            return _matcherNoBackground;
        }
    }

    static Entitas.IMatcher _matcherOccupiedByBandit;

    public static Entitas.IMatcher OccupiedByBandit {
        get {
            if (_matcherOccupiedByBandit == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(126);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOccupiedByBandit = matcher;
            }

            return _matcherOccupiedByBandit;
        }
    }

    static Entitas.IMatcher _matcherOil;

    public static Entitas.IMatcher Oil {
        get {
            if (_matcherOil == null) {
                // Index 127 begins the Oil-prefixed group, which runs in listing order from 127 up
                // to OilViewControllerInfo at 134.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(127);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOil = matcher;
            }

            return _matcherOil;
        }
    }

    static Entitas.IMatcher _matcherOilCover;

    public static Entitas.IMatcher OilCover {
        get {
            if (_matcherOilCover == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(128);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilCover = matcher;
            }

            return _matcherOilCover;
        }
    }

    static Entitas.IMatcher _matcherOilCoverViewControllerInfo;

    public static Entitas.IMatcher OilCoverViewControllerInfo {
        get {
            if (_matcherOilCoverViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(129);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilCoverViewControllerInfo = matcher;
            }

            return _matcherOilCoverViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherOilPuddle;

    public static Entitas.IMatcher OilPuddle {
        get {
            if (_matcherOilPuddle == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(130);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilPuddle = matcher;
            }

            return _matcherOilPuddle;
        }
    }

    static Entitas.IMatcher _matcherOilPuddleViewControllerInfo;

    public static Entitas.IMatcher OilPuddleViewControllerInfo {
        get {
            if (_matcherOilPuddleViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(131);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilPuddleViewControllerInfo = matcher;
            }

            return _matcherOilPuddleViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherOilSpawnedByBoss;

    public static Entitas.IMatcher OilSpawnedByBoss {
        get {
            if (_matcherOilSpawnedByBoss == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(132);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilSpawnedByBoss = matcher;
            }

            return _matcherOilSpawnedByBoss;
        }
    }

    static Entitas.IMatcher _matcherOilStun;

    public static Entitas.IMatcher OilStun {
        get {
            if (_matcherOilStun == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(133);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilStun = matcher;
            }

            return _matcherOilStun;
        }
    }

    static Entitas.IMatcher _matcherOilViewControllerInfo;

    public static Entitas.IMatcher OilViewControllerInfo {
        get {
            if (_matcherOilViewControllerInfo == null) {
                // Index 134 closes the Oil-prefixed group that began at 127.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(134);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOilViewControllerInfo = matcher;
            }

            return _matcherOilViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherOutOfMoves;

    public static Entitas.IMatcher OutOfMoves {
        get {
            if (_matcherOutOfMoves == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(135);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherOutOfMoves = matcher;
            }

            return _matcherOutOfMoves;
        }
    }

    static Entitas.IMatcher _matcherPartialMatch;

    public static Entitas.IMatcher PartialMatch {
        get {
            if (_matcherPartialMatch == null) {
                // Index 136. The field above holds this matcher by its interface type, so callers
                // see only IMatcher even though a concrete Matcher was built.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(136);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPartialMatch = matcher;
            }

            return _matcherPartialMatch;
        }
    }

    static Entitas.IMatcher _matcherPartialPossibleMove;

    public static Entitas.IMatcher PartialPossibleMove {
        get {
            if (_matcherPartialPossibleMove == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(137);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPartialPossibleMove = matcher;
            }

            return _matcherPartialPossibleMove;
        }
    }

    static Entitas.IMatcher _matcherPath;

    public static Entitas.IMatcher Path {
        get {
            if (_matcherPath == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(138);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPath = matcher;
            }

            return _matcherPath;
        }
    }

    static Entitas.IMatcher _matcherPieceType;

    public static Entitas.IMatcher PieceType {
        get {
            if (_matcherPieceType == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(139);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPieceType = matcher;
            }

            return _matcherPieceType;
        }
    }

    static Entitas.IMatcher _matcherPieceViewController;

    public static Entitas.IMatcher PieceViewController {
        get {
            if (_matcherPieceViewController == null) {
                // Index 140. PieceViewController and PieceViewControllerInfo (141) are separate
                // components, so this matcher passes an entity that holds only 140.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(140);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPieceViewController = matcher;
            }

            return _matcherPieceViewController;
        }
    }

    static Entitas.IMatcher _matcherPieceViewControllerInfo;

    public static Entitas.IMatcher PieceViewControllerInfo {
        get {
            if (_matcherPieceViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(141);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPieceViewControllerInfo = matcher;
            }

            return _matcherPieceViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherPlain;

    public static Entitas.IMatcher Plain {
        get {
            if (_matcherPlain == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(142);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPlain = matcher;
            }

            return _matcherPlain;
        }
    }

    static Entitas.IMatcher _matcherPossibleMoves;

    public static Entitas.IMatcher PossibleMoves {
        get {
            if (_matcherPossibleMoves == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(143);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPossibleMoves = matcher;
            }

            return _matcherPossibleMoves;
        }
    }

    static Entitas.IMatcher _matcherPreshapedMatches;

    public static Entitas.IMatcher PreshapedMatches {
        get {
            if (_matcherPreshapedMatches == null) {
                // Index 144. PreshapedMatches and ShapedMatches (159) use different indices, and
                // each matcher checks only its own.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(144);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPreshapedMatches = matcher;
            }

            return _matcherPreshapedMatches;
        }
    }

    static Entitas.IMatcher _matcherPreventProxyDamage;

    public static Entitas.IMatcher PreventProxyDamage {
        get {
            if (_matcherPreventProxyDamage == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(145);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherPreventProxyDamage = matcher;
            }

            return _matcherPreventProxyDamage;
        }
    }

    static Entitas.IMatcher _matcherRandomGem;

    public static Entitas.IMatcher RandomGem {
        get {
            if (_matcherRandomGem == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(146);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherRandomGem = matcher;
            }

            return _matcherRandomGem;
        }
    }

    static Entitas.IMatcher _matcherRemoveColor;

    public static Entitas.IMatcher RemoveColor {
        get {
            if (_matcherRemoveColor == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(147);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherRemoveColor = matcher;
            }

            return _matcherRemoveColor;
        }
    }

    static Entitas.IMatcher _matcherReplacedPiece;

    public static Entitas.IMatcher ReplacedPiece {
        get {
            if (_matcherReplacedPiece == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(148);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherReplacedPiece = matcher;
            }

            return _matcherReplacedPiece;
        }
    }

    static Entitas.IMatcher _matcherResolveGameBoard;

    public static Entitas.IMatcher ResolveGameBoard {
        get {
            if (_matcherResolveGameBoard == null) {
                // Index 149. A single index per matcher keeps every test a single presence check.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(149);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherResolveGameBoard = matcher;
            }

            return _matcherResolveGameBoard;
        }
    }

    static Entitas.IMatcher _matcherResurrected;

    public static Entitas.IMatcher Resurrected {
        get {
            if (_matcherResurrected == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(150);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherResurrected = matcher;
            }

            return _matcherResurrected;
        }
    }

    static Entitas.IMatcher _matcherRooms;

    public static Entitas.IMatcher Rooms {
        get {
            if (_matcherRooms == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(151);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherRooms = matcher;
            }

            return _matcherRooms;
        }
    }

    static Entitas.IMatcher _matcherScoreBonus;

    public static Entitas.IMatcher ScoreBonus {
        get {
            if (_matcherScoreBonus == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(152);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScoreBonus = matcher;
            }

            return _matcherScoreBonus;
        }
    }

    static Entitas.IMatcher _matcherScore;

    public static Entitas.IMatcher Score {
        get {
            if (_matcherScore == null) {
                // Index 153, one above ScoreBonus at 152. Score, ScoreEvents, ScoreMultiplier and
                // ScoreQueue then continue through 156.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(153);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScore = matcher;
            }

            return _matcherScore;
        }
    }

    static Entitas.IMatcher _matcherScoreEvents;

    public static Entitas.IMatcher ScoreEvents {
        get {
            if (_matcherScoreEvents == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(154);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScoreEvents = matcher;
            }

            return _matcherScoreEvents;
        }
    }

    static Entitas.IMatcher _matcherScoreMultiplier;

    public static Entitas.IMatcher ScoreMultiplier {
        get {
            if (_matcherScoreMultiplier == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(155);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScoreMultiplier = matcher;
            }

            return _matcherScoreMultiplier;
        }
    }

    static Entitas.IMatcher _matcherScoreQueue;

    public static Entitas.IMatcher ScoreQueue {
        get {
            if (_matcherScoreQueue == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(156);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScoreQueue = matcher;
            }

            return _matcherScoreQueue;
        }
    }

    static Entitas.IMatcher _matcherScreenPositionHighlight;

    public static Entitas.IMatcher ScreenPositionHighlight {
        get {
            if (_matcherScreenPositionHighlight == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(157);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherScreenPositionHighlight = matcher;
            }

            return _matcherScreenPositionHighlight;
        }
    }

    static Entitas.IMatcher _matcherSelected;

    public static Entitas.IMatcher Selected {
        get {
            if (_matcherSelected == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(158);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSelected = matcher;
            }

            return _matcherSelected;
        }
    }

    static Entitas.IMatcher _matcherShapedMatches;

    public static Entitas.IMatcher ShapedMatches {
        get {
            if (_matcherShapedMatches == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(159);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherShapedMatches = matcher;
            }

            return _matcherShapedMatches;
        }
    }

    static Entitas.IMatcher _matcherShowCompanionSpeechLine;

    public static Entitas.IMatcher ShowCompanionSpeechLine {
        get {
            if (_matcherShowCompanionSpeechLine == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(160);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherShowCompanionSpeechLine = matcher;
            }

            return _matcherShowCompanionSpeechLine;
        }
    }

    static Entitas.IMatcher _matcherShuffleable;

    public static Entitas.IMatcher Shuffleable {
        get {
            if (_matcherShuffleable == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(161);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherShuffleable = matcher;
            }

            return _matcherShuffleable;
        }
    }

    static Entitas.IMatcher _matcherSoulDestination;

    public static Entitas.IMatcher SoulDestination {
        get {
            if (_matcherSoulDestination == null) {
                // Index 162, the end of the long run that kept index order equal to listing order
                // from 80.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(162);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSoulDestination = matcher;
            }

            return _matcherSoulDestination;
        }
    }

    static Entitas.IMatcher _matcherSpawnSupergemInShapedMatch;

    public static Entitas.IMatcher SpawnSupergemInShapedMatch {
        get {
            if (_matcherSpawnSupergemInShapedMatch == null) {
                // Index 168, although this property is listed before SpawnableItems at 163. The
                // Spawn-prefixed properties after it take 163 through 167, and State resumes at
                // 169.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(168);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawnSupergemInShapedMatch = matcher;
            }

            return _matcherSpawnSupergemInShapedMatch;
        }
    }

    static Entitas.IMatcher _matcherSpawnableItems;

    public static Entitas.IMatcher SpawnableItems {
        get {
            if (_matcherSpawnableItems == null) {
                // Index 163, five below the 168 of the property listed above it. From here
                // numbering goes up by one per property until SpawnsCompanionGem at 167.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(163);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawnableItems = matcher;
            }

            return _matcherSpawnableItems;
        }
    }

    static Entitas.IMatcher _matcherSpawnedByBoss;

    public static Entitas.IMatcher SpawnedByBoss {
        get {
            if (_matcherSpawnedByBoss == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(164);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawnedByBoss = matcher;
            }

            return _matcherSpawnedByBoss;
        }
    }

    static Entitas.IMatcher _matcherSpawnedBySuperGemEater;

    public static Entitas.IMatcher SpawnedBySuperGemEater {
        get {
            if (_matcherSpawnedBySuperGemEater == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(165);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawnedBySuperGemEater = matcher;
            }

            return _matcherSpawnedBySuperGemEater;
        }
    }

    static Entitas.IMatcher _matcherSpawningAvoidPositions;

    public static Entitas.IMatcher SpawningAvoidPositions {
        get {
            if (_matcherSpawningAvoidPositions == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(166);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawningAvoidPositions = matcher;
            }

            return _matcherSpawningAvoidPositions;
        }
    }

    static Entitas.IMatcher _matcherSpawnsCompanionGem;

    public static Entitas.IMatcher SpawnsCompanionGem {
        get {
            if (_matcherSpawnsCompanionGem == null) {
                // Index 167. The next index in number, 168, belongs to SpawnSupergemInShapedMatch,
                // listed further up.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(167);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSpawnsCompanionGem = matcher;
            }

            return _matcherSpawnsCompanionGem;
        }
    }

    static Entitas.IMatcher _matcherState;

    public static Entitas.IMatcher State {
        get {
            if (_matcherState == null) {
                // Index 169, one above the 168 of SpawnSupergemInShapedMatch, so numbering
                // continues from that property, not from SpawnsCompanionGem.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(169);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherState = matcher;
            }

            return _matcherState;
        }
    }

    static Entitas.IMatcher _matcherStaticBlockerViewControllerInfo;

    public static Entitas.IMatcher StaticBlockerViewControllerInfo {
        get {
            if (_matcherStaticBlockerViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(170);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherStaticBlockerViewControllerInfo = matcher;
            }

            return _matcherStaticBlockerViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherStunned;

    public static Entitas.IMatcher Stunned {
        get {
            if (_matcherStunned == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(171);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherStunned = matcher;
            }

            return _matcherStunned;
        }
    }

    static Entitas.IMatcher _matcherSuperBomb;

    public static Entitas.IMatcher SuperBomb {
        get {
            if (_matcherSuperBomb == null) {
                // Index 172. SuperBomb and Bomb (20) use different indices, so an entity holding
                // only one of them passes only the matching property.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(172);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperBomb = matcher;
            }

            return _matcherSuperBomb;
        }
    }

    static Entitas.IMatcher _matcherSuperGem;

    public static Entitas.IMatcher SuperGem {
        get {
            if (_matcherSuperGem == null) {
                // Index 174, while SuperGemActivated, listed next, takes 173. This is another
                // adjacent pair held in the reverse of listing order.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(174);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGem = matcher;
            }

            return _matcherSuperGem;
        }
    }

    static Entitas.IMatcher _matcherSuperGemActivated;

    public static Entitas.IMatcher SuperGemActivated {
        get {
            if (_matcherSuperGemActivated == null) {
                // Index 173, one below the 174 of SuperGem listed just above.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(173);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemActivated = matcher;
            }

            return _matcherSuperGemActivated;
        }
    }

    static Entitas.IMatcher _matcherSuperGemEater;

    public static Entitas.IMatcher SuperGemEater {
        get {
            if (_matcherSuperGemEater == null) {
                // Index 175, after SuperGem's 174. The SuperGemEater-prefixed properties run 175
                // through 179 in listing order.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(175);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemEater = matcher;
            }

            return _matcherSuperGemEater;
        }
    }

    static Entitas.IMatcher _matcherSuperGemEaterEatable;

    public static Entitas.IMatcher SuperGemEaterEatable {
        get {
            if (_matcherSuperGemEaterEatable == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(176);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemEaterEatable = matcher;
            }

            return _matcherSuperGemEaterEatable;
        }
    }

    static Entitas.IMatcher _matcherSuperGemEaterEatableDisabled;

    public static Entitas.IMatcher SuperGemEaterEatableDisabled {
        get {
            if (_matcherSuperGemEaterEatableDisabled == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(177);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemEaterEatableDisabled = matcher;
            }

            return _matcherSuperGemEaterEatableDisabled;
        }
    }

    static Entitas.IMatcher _matcherSuperGemEaterTarget;

    public static Entitas.IMatcher SuperGemEaterTarget {
        get {
            if (_matcherSuperGemEaterTarget == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(178);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemEaterTarget = matcher;
            }

            return _matcherSuperGemEaterTarget;
        }
    }

    static Entitas.IMatcher _matcherSuperGemEaterViewControllerInfo;

    public static Entitas.IMatcher SuperGemEaterViewControllerInfo {
        get {
            if (_matcherSuperGemEaterViewControllerInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(179);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemEaterViewControllerInfo = matcher;
            }

            return _matcherSuperGemEaterViewControllerInfo;
        }
    }

    static Entitas.IMatcher _matcherSuperGemsCollected;

    public static Entitas.IMatcher SuperGemsCollected {
        get {
            if (_matcherSuperGemsCollected == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(180);
                matcher.componentNames = CoreComponentIds.componentNames;
                // Index 180. SuperGemsCollected and Collected (39) are separate indices.
                _matcherSuperGemsCollected = matcher;
            }

            return _matcherSuperGemsCollected;
        }
    }

    static Entitas.IMatcher _matcherSuperGemTrail;

    public static Entitas.IMatcher SuperGemTrail {
        get {
            if (_matcherSuperGemTrail == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(181);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSuperGemTrail = matcher;
            }

            return _matcherSuperGemTrail;
        }
    }

    static Entitas.IMatcher _matcherSwap;

    public static Entitas.IMatcher Swap {
        get {
            if (_matcherSwap == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(182);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSwap = matcher;
            }

            return _matcherSwap;
        }
    }

    static Entitas.IMatcher _matcherSwappable;

    public static Entitas.IMatcher Swappable {
        get {
            if (_matcherSwappable == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(183);
                matcher.componentNames = CoreComponentIds.componentNames;
                // Index 183. Swappable and SwappableDisabled (184) are separate components, so an
                // entity holding both passes both matchers.
                _matcherSwappable = matcher;
            }

            return _matcherSwappable;
        }
    }

    static Entitas.IMatcher _matcherSwappableDisabled;

    public static Entitas.IMatcher SwappableDisabled {
        get {
            if (_matcherSwappableDisabled == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(184);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherSwappableDisabled = matcher;
            }

            return _matcherSwappableDisabled;
        }
    }

    static Entitas.IMatcher _matcherTargetedByCompanion;

    public static Entitas.IMatcher TargetedByCompanion {
        get {
            if (_matcherTargetedByCompanion == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(185);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTargetedByCompanion = matcher;
            }

            return _matcherTargetedByCompanion;
        }
    }

    static Entitas.IMatcher _matcherTeleportable;

    public static Entitas.IMatcher Teleportable {
        get {
            if (_matcherTeleportable == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(186);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTeleportable = matcher;
            }

            return _matcherTeleportable;
        }
    }

    static Entitas.IMatcher _matcherTeleported;

    public static Entitas.IMatcher Teleported {
        get {
            if (_matcherTeleported == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(187);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTeleported = matcher;
            }

            return _matcherTeleported;
        }
    }

    static Entitas.IMatcher _matcherTimeController;

    public static Entitas.IMatcher TimeController {
        get {
            if (_matcherTimeController == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(188);
                matcher.componentNames = CoreComponentIds.componentNames;
                // Index 188, the highest index before Timer, which holds index 1.
                _matcherTimeController = matcher;
            }

            return _matcherTimeController;
        }
    }

    static Entitas.IMatcher _matcherTimer;

    public static Entitas.IMatcher Timer {
        get {
            if (_matcherTimer == null) {
                // Index 1, the second lowest in the class after Companion's 0. It sits between
                // TimeController at 188 and Trickleable at 189, so those two numbers are
                // consecutive despite Timer being listed between them.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(1);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    static Entitas.IMatcher _matcherTrickleable;

    public static Entitas.IMatcher Trickleable {
        get {
            if (_matcherTrickleable == null) {
                // Index 189, directly after TimeController's 188; Timer, listed between them,
                // holds 1.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(189);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTrickleable = matcher;
            }

            return _matcherTrickleable;
        }
    }

    static Entitas.IMatcher _matcherTrickleableDisabled;

    public static Entitas.IMatcher TrickleableDisabled {
        get {
            if (_matcherTrickleableDisabled == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(190);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTrickleableDisabled = matcher;
            }

            return _matcherTrickleableDisabled;
        }
    }

    static Entitas.IMatcher _matcherTutorialMoveHint;

    public static Entitas.IMatcher TutorialMoveHint {
        get {
            if (_matcherTutorialMoveHint == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(191);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherTutorialMoveHint = matcher;
            }

            return _matcherTutorialMoveHint;
        }
    }

    static Entitas.IMatcher _matcherUndoSwap;

    public static Entitas.IMatcher UndoSwap {
        get {
            if (_matcherUndoSwap == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(192);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherUndoSwap = matcher;
            }

            return _matcherUndoSwap;
        }
    }

    static Entitas.IMatcher _matcherUpdateViewPosition;

    public static Entitas.IMatcher UpdateViewPosition {
        get {
            if (_matcherUpdateViewPosition == null) {
                // Index 193. This matcher is built from the index alone and holds nothing about
                // any particular entity.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(193);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherUpdateViewPosition = matcher;
            }

            return _matcherUpdateViewPosition;
        }
    }

    static Entitas.IMatcher _matcherUseViewObjectPool;

    public static Entitas.IMatcher UseViewObjectPool {
        get {
            if (_matcherUseViewObjectPool == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(194);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherUseViewObjectPool = matcher;
            }

            return _matcherUseViewObjectPool;
        }
    }

    static Entitas.IMatcher _matcherView;

    public static Entitas.IMatcher View {
        get {
            if (_matcherView == null) {
                // Index 195. View, ViewInfo, ViewInitializer, ViewObjectPool and ViewObjectPools
                // take 195 through 199 in listing order.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(195);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    static Entitas.IMatcher _matcherViewInfo;

    public static Entitas.IMatcher ViewInfo {
        get {
            if (_matcherViewInfo == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(196);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherViewInfo = matcher;
            }

            return _matcherViewInfo;
        }
    }

    static Entitas.IMatcher _matcherViewInitializer;

    public static Entitas.IMatcher ViewInitializer {
        get {
            if (_matcherViewInitializer == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(197);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherViewInitializer = matcher;
            }

            return _matcherViewInitializer;
        }
    }

    static Entitas.IMatcher _matcherViewObjectPool;

    public static Entitas.IMatcher ViewObjectPool {
        get {
            if (_matcherViewObjectPool == null) {
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(198);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherViewObjectPool = matcher;
            }

            return _matcherViewObjectPool;
        }
    }

    static Entitas.IMatcher _matcherViewObjectPools;

    public static Entitas.IMatcher ViewObjectPools {
        get {
            if (_matcherViewObjectPools == null) {
                // Index 199, the highest in the class. Together with indices 0 through 198 in the
                // other properties, every index from 0 to 199 is used exactly once.
                var matcher = (Entitas.Matcher)Entitas.Matcher.AllOf(199);
                matcher.componentNames = CoreComponentIds.componentNames;
                _matcherViewObjectPools = matcher;
            }

            // The last cached matcher returned. Like all the others, it is the same reference on
            // every read once built.
            return _matcherViewObjectPools;
        }
    }
}
