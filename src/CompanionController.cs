/*
 * Controls a companion's visuals through a main Animator and an optional trapped-state Animator.
 * States are passed by CompanionState name, either as triggers or as direct plays. A name that
 * also exists in TrappedState goes to the trapped animator as well. Update applies a deferred
 * state, fires a rare idle after a randomized idle time and runs a random blink timer. OnEnable
 * takes the companion type from the object name and hooks the prop events. Initialize must run
 * before any DialogTrapped conversion, because that reads the meta pool it caches.
 */
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(CompanionTargetHintClickBubble))]
public class CompanionController : MonoBehaviour
{
	private const string BLINK = "Blink";

	public Animator companionAnimator;
	public Animator trappedAnimator;
	public CompanionPropDispatcher propDispatcher;
	public Transform companionProp;
	public float coreScaleOverride = 1f;
	public float blinkMinTimeToPass = 1f;
	public float blinkMaxTimeToPass = 5f;
	/// <summary>
	/// Scale applied to the first surrounding slot when smallTargets is switched on.
	/// </summary>
	public float smallTargetIconScale = 0.5f;
	public MeshRenderer renderer;

	/// <summary>
	/// Scale for both animators while in DialogTrapped; any other state played through
	/// SetAnimationState restores 1.
	/// </summary>
	private const float smallUIScale = 0.7f;
	private float _timer = 0f;
	private float _curToBlinkTime;
	/// <summary>
	/// Seconds spent in Idle since the last reset, summed from Time.deltaTime.
	/// </summary>
	private float _ticksInIdle;
	private float _rareIdleThreshold;
	private bool _smallTargets;
	private bool _hasBlinkAnimation;
	private CompanionType? _companionType;
	private CompanionState _state;
	/// <summary>
	/// State queued by SetAnimationState with delayed set; Update plays it on the next frame and
	/// then clears it.
	/// </summary>
	private CompanionState? _delayedState;

	private CompanionSurroundingController _surrounding;

	private Entitas.Pool _metaPool;

	private CompanionSurroundingController surrounding
	{
		get
		{
			if(_surrounding == null)
			{
				// The lookup includes inactive children, so it still succeeds after OnEnable hides
				// the surrounding object.
				_surrounding = GetComponentInChildren<CompanionSurroundingController>(true);
			}
			return _surrounding;
		}
	}

	public CompanionType? companionType
	{
		get => _companionType;
		set
		{
			_companionType = value;
			surrounding.SetCompanion(value);
		}
	}

	public bool smallTargets
	{
		get => _smallTargets;
		set
		{
			_smallTargets = value;
			var surroundings = GetComponentsInChildren<SurroundingSlot>();
			// With small targets only the first slot that is found stays visible, scaled by
			// smallTargetIconScale. The lookup above skips inactive slots.
			if (smallTargets)
			{
				var i = 0;
				foreach (var surrounding in surroundings)
				{
					if (i > 0)
					{
						surrounding.gameObject.SetActive(false);
					}
					else
					{
						surrounding.transform.localScale = Vector3.one * smallTargetIconScale;
					}

					i++;
				}
			}
			else
			{
				var i = 0;
				foreach (var surrounding in surroundings)
				{
					if (i > 0)
					{
						surrounding.gameObject.SetActive(true);
					}
					else
					{
						surrounding.transform.localScale = Vector3.one;
					}

					i++;
				}
			}
		}
	}

	private void OnEnable()
	{
		surrounding.gameObject.SetActive(false);
		SetCompanionType();
		ResetRareIdleThreshold();
		// Blinking is attempted only when the companion controller defines a Blink parameter.
		_hasBlinkAnimation = HasParameter(BLINK, companionAnimator);
		// The first blink waits a random number of seconds between the min and max settings.
		_curToBlinkTime = UnityEngine.Random.Range(blinkMinTimeToPass, blinkMaxTimeToPass);

		// A dispatcher without a prop, or a prop without a dispatcher, is logged as an error, and
		// its events are not hooked.
		if ((propDispatcher == null && companionProp != null)
		    || (propDispatcher != null && companionProp == null))
		{
			NLog.Log.Error(
				"Either prop dispatcher or prop not set in controller for companion: " + _companionType);
		}

		if (propDispatcher != null && companionProp != null)
		{
			propDispatcher.onHideProp += HideProp;
			propDispatcher.onShowProp += ShowProp;
			propDispatcher.onSortPropInFront += SortPropInFront;
			propDispatcher.onSortPropInBack += SortPropInBack;
		}

		// Registers the companion animator's time controller on a new core-pool entity each time
		// the companion is enabled.
		var entity = Pools.core.CreateEntity();
		entity.AddTimeController(new AnimationTimeController(companionAnimator), 666);
	}
	public void Initialize()
	{
		// Caches the meta pool that ChangeTrappedToIdle needs and hides the trapped animator.
		if (trappedAnimator)
		{
			trappedAnimator.gameObject.SetActive(false);
		}

		_metaPool = Pools.meta;
	}

	private void HideProp()
	{
		if (companionProp != null)
		{
			companionProp.gameObject.SetActive(false);
		}
	}

	private void ShowProp()
	{
		if (companionProp != null)
		{
			companionProp.gameObject.SetActive(true);
		}
	}

	private void SortPropInFront()
	{
		if (companionProp != null)
		{
			// Places the prop 100 sorting steps from the companion renderer. For example, a
			// companion at order 10 puts the prop at 110 in front or at -90 behind.
			companionProp.GetComponent<SpriteRenderer>().sortingOrder =
				companionAnimator.GetComponent<Renderer>().sortingOrder + 100;
		}
	}

	private void SortPropInBack()
	{
		if (companionProp != null)
		{
			companionProp.GetComponent<SpriteRenderer>().sortingOrder =
				companionAnimator.GetComponent<Renderer>().sortingOrder - 100;
		}
	}

	public void ResetView(CompanionState state)
	{
		// Reactivates the companion, moves it back to the local origin and sets only its x scale
		// to 1, then triggers the given state on its own.
		Transform controllerTransform = CompanionGameObject();
		controllerTransform.gameObject.SetActive(true);
		controllerTransform.localPosition = Vector2.zero;
		var controllerScale = controllerTransform.localScale;
		controllerScale.x = 1f;
		controllerTransform.localScale = controllerScale;

		TriggerExclusively(state);
	}

	void Update()
	{
		if(!renderer.enabled)
		{
			renderer.enabled = true;
		}

		// Deferred states are played with trapped-to-idle conversion switched on.
		if (_delayedState != null)
		{
			SetAnimationState(_delayedState.Value, false, true);
			_delayedState = null;
		}

		// The rare idle fires after _rareIdleThreshold seconds of continuous Idle. Because
		// IdleRare never replaces _state, the timer restarts with a new threshold and keeps
		// running.
		if (_state == CompanionState.Idle)
		{
			_ticksInIdle += Time.deltaTime;
			if (_ticksInIdle > _rareIdleThreshold)
			{
				TriggerAnimator(CompanionState.IdleRare);
				ResetRareIdleThreshold();
			}
		}

		// Blinks only when both animators exist, the companion animator is initialized, a Blink
		// parameter exists and the trapped animator is not initialized.
		if (companionAnimator && companionAnimator.isInitialized
			&& _hasBlinkAnimation
			&& trappedAnimator && !trappedAnimator.isInitialized)
			BlinkTimer();
	}

	private void ResetRareIdleThreshold()
	{
		_ticksInIdle = 0;
		// The threshold is the base constant plus the delta constant scaled by a view random
		// value, or plus exactly 1 second when no view random source exists.
		var deltaTime = GameRandom.view != null
			? CompanionBehaviorConstants.RareIdleSecondsThresholdDelta * GameRandom.view.RandomFloat()
			: 1f;
		_rareIdleThreshold = CompanionBehaviorConstants.RareIdleSecondsThreshold + deltaTime;
	}

	public void TriggerExclusively(CompanionState animationTrigger)
	{
		// Clears every trigger named after a CompanionState or TrappedState value on the matching
		// animator, so no earlier queued trigger fires together with the new one.
		animationTrigger = ChangeTrappedToIdle(animationTrigger);
		foreach (CompanionState triggerName in Enum.GetValues(typeof(CompanionState)))
		{
			UntriggerAnimator(companionAnimator, triggerName.ToString());
		}

		foreach (TrappedState triggerName in Enum.GetValues(typeof(TrappedState)))
		{
			UntriggerAnimator(trappedAnimator, triggerName.ToString());
		}

		TriggerAnimator(animationTrigger);
	}

	private void UntriggerAnimator(Animator animator, string animationTrigger)
	{
		if (animator == null || !animator.isInitialized)
		{
			return;
		}

		// ResetTrigger is called only for triggers that the controller actually defines.
		var animatorParameter = animator.parameters.FirstOrDefault(x => x.name == animationTrigger);

		if (animatorParameter != null)
		{
			animator.ResetTrigger(animationTrigger);
		}
	}

	private void TriggerAnimator(CompanionState companionState)
	{
		var animationTrigger = companionState.ToString();
		// A companion state whose name is also a TrappedState name is sent to the trapped animator
		// as well.
		if (trappedAnimator
			&& trappedAnimator.isInitialized)
		{
			var stateExist = System.Enum.GetNames(typeof(TrappedState)).Contains(animationTrigger);
			if (stateExist)
			{
				SetTrigger(animationTrigger, trappedAnimator);
			}
		}

		// State bookkeeping happens only when the companion animator received the trigger.
		if (companionAnimator && companionAnimator.isInitialized)
		{
			SetTrigger(animationTrigger, companionAnimator);
			if (companionState == CompanionState.Idle)
			{
				_ticksInIdle = 0;
			}

			// IdleRare is transient, so _state stays Idle and idle timing continues.
			if (companionState != CompanionState.IdleRare)
			{
				_state = companionState;
			}
		}
	}

	public void TriggerAnimator(TrappedState animationTrigger)
	{
		if (trappedAnimator
			&& trappedAnimator.isInitialized)
		{
			SetTrigger(animationTrigger.ToString(), trappedAnimator);
		}
	}

	public void SetAnimationState(CompanionState state,
		bool delayed = false,
		bool automaticallyChangeTrappedToIdle = false)
	{
		if (automaticallyChangeTrappedToIdle) { state = ChangeTrappedToIdle(state); }
		// A delayed request is only stored here, and a later delayed request overwrites an earlier
		// one before Update plays it.
		if (delayed)
		{
			_delayedState = state;
		}
		else
		{
			if (trappedAnimator)
			{
				// The trapped animator object is shown only for states that exist in TrappedState,
				// and it is rescaled before either animator plays.
				var isTrapped = System.Enum.GetNames(typeof(TrappedState)).Contains(state.ToString());
				trappedAnimator.gameObject.SetActive(isTrapped);
				SetAnimatorScale(state);
				if (isTrapped)
					trappedAnimator.Play(string.Format("{0}.{1}", trappedAnimator.GetLayerName(0), state), 0);
			}

			if (companionAnimator)
			{
				// Plays by the full path on layer 0; for example, a layer named Base Layer and the
				// state Idle give "Base Layer.Idle".
				companionAnimator.Play(string.Format("{0}.{1}", companionAnimator.GetLayerName(0), state), 0);
			}
		}
	}

	public void SetTriggerForState(CompanionState state)
	{
		// Sends the name to both animators without the TrappedState filter; SetTrigger skips any
		// animator that is missing or not initialized.
		SetTrigger(state.ToString(), trappedAnimator);
		SetTrigger(state.ToString(), companionAnimator);
	}

	private void SetTrigger(string triggerName, Animator animator)
	{
		if (animator != null && animator.isInitialized)
		{
			animator.SetTrigger(triggerName);
		}
	}

	public void Play(CompanionState state, int layer)
	{
		var stateName = state.ToString();
		// Restarts the state at normalized time 0 on the given layer, using the bare state name.
		companionAnimator.Play(stateName, layer, 0f);
	}

	public void HideCompanion()
	{
		companionAnimator.gameObject.SetActive(false);
	}

	public Transform CompanionGameObject()
	{
		return companionAnimator.gameObject.transform;
	}

	private CompanionState ChangeTrappedToIdle(CompanionState state)
	{
		// DialogTrapped becomes DialogIdle once the meta pool has this companion. This needs
		// Initialize to have run and a companion type to be set.
		if (state == CompanionState.DialogTrapped
			&& _metaPool.HasCompanion(_companionType.Value))
		{
			state = CompanionState.DialogIdle;
		}

		return state;
	}

	private void SetAnimatorScale(CompanionState animationTrigger)
	{
		if (animationTrigger == CompanionState.DialogTrapped)
		{
			CompanionGameObject().localScale = new Vector3(smallUIScale, smallUIScale, smallUIScale);
			trappedAnimator.transform.localScale = new Vector3(smallUIScale, smallUIScale, smallUIScale);
		}
		else
		{
			CompanionGameObject().localScale = new Vector3(1f, 1f, 1f);
			trappedAnimator.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	private void BlinkTimer()
	{
		// Counts up to a random delay. When the delay is reached, it picks a new delay and blinks
		// only if the current layer-0 state is Idle or Unlocked; otherwise that interval passes
		// without a blink.
		if (_timer < _curToBlinkTime)
		{
			_timer += Time.deltaTime;
		}
		else
		{
			_timer = 0f;
			_curToBlinkTime = UnityEngine.Random.Range(blinkMinTimeToPass, blinkMaxTimeToPass);
			int stateNameHash = companionAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;
			if (stateNameHash == Animator.StringToHash(CompanionState.Idle.ToString())
				|| stateNameHash == Animator.StringToHash(CompanionState.Unlocked.ToString()))
				companionAnimator.SetTrigger(BLINK);
		}
	}

	private void SetCompanionType()
	{
		object type = null;
		try
		{
			// Unity's "(Clone)" suffix is removed first, so an instantiated object whose name
			// matches a CompanionType member sets the type, which also updates the surroundings.
			// Any other name leaves the type unset.
			var companionName = gameObject.name.Replace("(Clone)", string.Empty);
			type = Enum.Parse(typeof(CompanionType), companionName);
		}
		catch (Exception)
		{
			return;
		}
		finally
		{
			if (type != null)
			{
				companionType = type as CompanionType?;
			}
		}
	}

	public static bool HasParameter(string paramName, Animator animator)
	{
		foreach (AnimatorControllerParameter param in animator.parameters)
		{
			if (param.name == paramName)
				return true;
		}

		return false;
	}
}
