/*
 * Builds and drives the companion characters shown in their slots during a level. Init creates one
 * CompanionController per companion type and places each in a slot. When the level's tutorial has
 * companion text, its companion goes into the dialog slot first. Init then subscribes to core-pool
 * groups, so later changes to companion state, reset and charging entities are sent to the
 * matching controller. The type-to-slot and type-to-controller dictionaries filled by Init back
 * the lookup methods and the event handlers, so Init must run before any of them. OnDisable
 * removes the handlers and destroys the created objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CompanionPanelController : MonoBehaviour, IOnBoardCompanionController {
    /// <summary>
    /// Index into companionSlots kept for the tutorial companion; regular companions skip it when a
    /// text tutorial is present.
    /// </summary>
    public const int DIALOG_COMPANION_SLOT = 1;

    [SerializeField] Transform[] companionSlots;

    /// <summary>
    /// Maps each created companion type to the index of its slot in companionSlots.
    /// </summary>
    Dictionary<CompanionType, int> _companionIndexForType;
    /// <summary>
    /// Maps each created companion type to its controller; set to null in OnDisable after the
    /// controllers are destroyed.
    /// </summary>
    Dictionary<CompanionType, CompanionController> _companionController;

    CoreGameCompanionBarkController _companionBarkController;

    /// <summary>
    /// Loads the controller for the type and snaps it into the slot: zero local position and
    /// rotation, and a uniform scale of coreScaleOverride. GetComponentInChildren is passed true so
    /// an inactive CompanionSurroundingController child is still found and switched on. If loading
    /// gives no controller, nothing is set up and that result is returned as is.
    /// </summary>
    public static CompanionController CreateCompanion(CompanionType companion, Transform slot,
            CoreGameCompanionBarkController barkController) {
        CompanionController companionController = companion.LoadCompanionController();

        if (companionController) {
            companionController.transform.SetParent(slot);
            companionController.transform.localPosition = Vector3.zero;
            companionController.transform.localEulerAngles = Vector3.zero;
            companionController.transform.localScale = companionController.coreScaleOverride * Vector3.one;
            companionController.Initialize();
            companionController.GetComponentInChildren<CompanionSurroundingController>(true).gameObject.SetActive(true);
            companionController.smallTargets = true;
        }
        return companionController;
    }

    /// <summary>
    /// Order matters: the bark screen is loaded before any companion is placed, because the
    /// tutorial branch positions it at the dialog slot.
    /// </summary>
    public void Init() {
        Entitas.Pool metaPool = Pools.meta;
        GameSessionComponent gameSession = metaPool.gameSession;

        _companionController = new Dictionary<CompanionType, CompanionController>();
        _companionIndexForType = new Dictionary<CompanionType, int>();

        _companionBarkController = UIScreenLoader.Load<CoreGameCompanionBarkController>
            ("Generated/UIScreens/CoreGameCompanionBark");

        Tutorial tutorial = gameSession.level.tutorial;
        // A tutorial counts as a text tutorial only if at least one step has a companion line with
        // a non-empty text key.
        bool hasTextTutorial = tutorial != null &&
            !tutorial.steps.IsNullOrEmptyEnumerable() &&
            tutorial.steps.Any(s => s.companionLine != null && !s.companionLine.textkey.IsNullOrEmpty());
        if (hasTextTutorial) {
            CompanionType tutorialCompanion;
            tutorial.companionFamily.TryGetCompanionTypeForFamily(gameSession.companions, out tutorialCompanion);
            Transform slot = companionSlots[DIALOG_COMPANION_SLOT];
            _companionIndexForType[tutorialCompanion] = DIALOG_COMPANION_SLOT;

            CompanionController companionController = CreateCompanion(tutorialCompanion, slot, _companionBarkController);
            _companionBarkController.SetPosition(companionController.transform.parent.position);

            // The first step that has a companion line sets the starting emotion; that line may
            // have an empty text key.
            CompanionDialogLine line = tutorial.steps.FirstOrDefault(s => s.companionLine != null).companionLine;
            companionController.SetAnimationState(line.emotion, true, true);

            _companionController.Add(tutorialCompanion, companionController);

            Pools.meta.AddSoundEffect(SoundEffectName.Speechbubble);
        }

        // With a text tutorial, every companion of the tutorial's family is left out here, because
        // it already sits in the dialog slot.
        CompanionType[] companions = !hasTextTutorial ?
            gameSession.companions :
            gameSession.companions.Where(c => c.GetCompanionFamily() != tutorial.companionFamily).ToArray();
        List<CompanionType> companionTypes = new List<CompanionType>(companions);

        // Trapped companions are appended after the regular ones and also skip the tutorial
        // family. Each type may appear only once, because Dictionary.Add throws on a duplicate
        // key.
        if (gameSession.trappedCompanions != null) {
            foreach (CompanionType companion in gameSession.trappedCompanions) {
                if (hasTextTutorial && tutorial.companionFamily == companion.GetCompanionFamily()) {
                    continue;
                }
                companionTypes.Add(companion);
            }
        }
        companions = companionTypes.ToArray();

        for (int companionCount = 0; companionCount < companions.Length; companionCount++) {
            CompanionType companion = companions[companionCount];
            // Without a text tutorial, slot = position in the list. With one, position 0 keeps
            // slot 0 and later positions shift up by one to skip the dialog slot: positions 0, 1,
            // 2 map to slots 0, 2, 3.
            int index = !hasTextTutorial ?
                companionCount :
                companionCount < 1 ? companionCount : companionCount + 1;
            Transform slot = companionSlots[index];
            _companionIndexForType[companion] = index;
            CompanionController companionController = CreateCompanion(companion, slot, _companionBarkController);
            // Companions in the session's list start idle; those present only as trapped start in
            // the trapped dialog pose.
            if (gameSession.companions.Contains(companion)) {
                companionController.TriggerExclusively(CompanionState.Idle);
            } else {
                companionController.SetAnimationState(CompanionState.DialogTrapped, true, true);
            }
            _companionController.Add(companion, companionController);
        }
        RegisterGroupListeners();

        // Stores this panel in the core pool so other code can reach the slot and controller
        // lookups.
        Pools.core.SetCompanionControllerLink(this);
    }

    void OnDisable() {
        Pools.core.GetGroup(CoreMatcher.CompanionState).OnEntityUpdated -= OnCompanionStateChanged;
        Pools.core.GetGroup(CoreMatcher.CompanionControllerNeedsReset).OnEntityAdded -= OnCompanionNeedsReset;
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityAdded -= OnCompanionChargingChanged;
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityRemoved -= OnCompanionChargingChanged;

        if (_companionBarkController) {
            if (_companionBarkController.gameObject != null) {
                Object.Destroy(_companionBarkController.gameObject);
            }
            _companionBarkController = null;
        }

        foreach (CompanionController companionController in _companionController.Values) {
            if (companionController &&
                companionController.gameObject != null) {
                Object.Destroy(companionController.gameObject);
            }
        }
        _companionController = null;
    }

    void RegisterGroupListeners() {
        Pools.core.GetGroup(CoreMatcher.CompanionState).OnEntityUpdated += OnCompanionStateChanged;
        Pools.core.GetGroup(CoreMatcher.CompanionControllerNeedsReset).OnEntityAdded += OnCompanionNeedsReset;
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityAdded += OnCompanionChargingChanged;
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityRemoved += OnCompanionChargingChanged;
    }

    /// <summary>
    /// Returns the slot's world position, or null for a type that was never placed.
    /// </summary>
    public Vector2? SlotPositionForCompanion(CompanionType companionType) {
        if (!_companionIndexForType.ContainsKey(companionType)) {
            return null;
        }

        int index = _companionIndexForType[companionType];
        return companionSlots[index].transform.position;
    }

    public CompanionController ControllerForCompanion(CompanionType companionType) {
        if (!_companionController.ContainsKey(companionType)) {
            return null;
        }

        return _companionController[companionType];
    }

    /// <summary>
    /// Fires when a companion entity's state component is replaced. The entity's companion type
    /// must have a controller from Init, or the dictionary lookup throws.
    /// </summary>
    void OnCompanionStateChanged(Entitas.Group group, Entitas.Entity entity, int index,
            Entitas.IComponent previousComponent, Entitas.IComponent newComponent) {
        CompanionStateComponent componentState = (CompanionStateComponent)newComponent;
        CompanionType controllerType = entity.companion.type;

        CompanionController companionController = _companionController[controllerType];
        companionController.TriggerExclusively(componentState.state);
    }

    /// <summary>
    /// Redraws the view from the entity's current state. It then clears the flag, which takes the
    /// entity out of the group, so setting the flag again fires this handler again.
    /// </summary>
    void OnCompanionNeedsReset(Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component) {
        CompanionType controllerType = entity.companion.type;

        CompanionController companionController = _companionController[controllerType];
        companionController.ResetView(entity.companionState.state);

        entity.isCompanionControllerNeedsReset = false;
    }

    /// <summary>
    /// Used for both adding and removing the charging flag: while charging, the Charge state is
    /// shown; once it is cleared, the controller returns to the entity's stored state.
    /// </summary>
    void OnCompanionChargingChanged(Entitas.Group group, Entitas.Entity entity, int index, Entitas.IComponent component) {
        CompanionType controllerType = entity.companion.type;
        CompanionController companionController = _companionController[controllerType];
        CompanionState companionState = entity.isCompanionCharging ?
            CompanionState.Charge : entity.companionState.state;
        companionController.TriggerExclusively(companionState);
    }
}
