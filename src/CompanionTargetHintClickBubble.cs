/*
 * Shows a companion's target hint bubble, a three-part pop-in that holds and then pops out, and
 * lets the player tap the companion to show it again. Init picks one of three modes. Default shows
 * the bubble on the first hint trigger and enables tapping on later ones; tutorial enables tapping
 * at once and hides the bubble when a dialog line appears; trapped shows the bubble and enables
 * tapping immediately. In every mode, charging of the same companion type hides the bubble and
 * disables tapping, and OnDisable removes all listeners.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class CompanionTargetHintClickBubble : MonoBehaviour
{
    [SerializeField]
    private CompanionHintEventHandler companionTargetHintTrigger;

    /// <summary>
    /// Local offset of the bubble from the companion, shared by all instances.
    /// </summary>
    private static Vector3 _companionTargetHintBubbleOffset = new Vector3(-0.5f, 1.5f, 0.0f);

    private CompanionController _companionController;
    
    private CompanionTargetHint _companionTargetHintBubble;
    
    private CompanionType _companionType;
    
    /// <summary>
    /// The running show sequence, or null when none is playing; while it is non-null,
    /// ShowTargetHintBubble cannot start another.
    /// </summary>
    private Sequence _tweenSequence;

    private BoxCollider2D _collider;

    private float _companionBubbleAutoShownTime;
    private float _companionBubbleTapShownTime;

    private bool _isInTurorialMode;
    
    public CompanionTargetHintClickBubble()
    {
    }

    void Awake()
    {
        _collider = GetComponent<BoxCollider2D>();
    }

    void OnDisable()
    {
        UnregisterGroupListeners();
        DisableMouseInteraction();
    }                

    void OnMouseDown()
    {
        // In tutorial mode, taps are ignored while a dialog line exists.
        if (_isInTurorialMode && Pools.core.hasCompanionDialogLine)
        {
            return;
        }
        
        ShowTargetHintBubble(_companionBubbleTapShownTime);
    }
    
    public void Init(CompanionController companionController, bool isInTurorialMode, bool isTrapped)
    {
        _isInTurorialMode = isInTurorialMode;
        
        if (_isInTurorialMode)
        {
            InitForTutorial(companionController);
        }
        else if (isTrapped)
        {
            InitAsTrapped(companionController);
        }
        else
        {
            InitDefault(companionController);    
        }
    }

    private void InitDefault(CompanionController companionController)
    {
        Setup(companionController);

        companionTargetHintTrigger.OnTriggerTargetHint += ShowHintAfterFirstTimeRollIn;
    }

    private void InitForTutorial(CompanionController companionController)
    {
        Setup(companionController);

        EnableMouseInteraction();
        companionTargetHintTrigger.OnTriggerTargetHint += EnableMouseInteraction;
        Pools.core.GetGroup(CoreMatcher.CompanionDialogLine).OnEntityAdded += DialogLineAdded;
    }

    private void InitAsTrapped(CompanionController companionController)
    {
        Setup(companionController);
        
        ShowTargetHintBubble(_companionBubbleAutoShownTime);
        EnableMouseInteraction();
    }

    private void DialogLineAdded(Group group, Entity entity, int index, IComponent component)
    {
        HideHint();
    }

    private void Setup(CompanionController companionController)
    {
        _companionController = companionController;
        _companionType = _companionController.companionType.Value;
        
        GeneralConfig generalConfig = ConfigService.GetConfig<GeneralConfig>();
        // Config values of zero or below fall back to 5 seconds; for example, 0 gives 5f.
        _companionBubbleAutoShownTime = generalConfig.companionBubbleAutoShownTime > 0 ? generalConfig.companionBubbleAutoShownTime : 5f;
        _companionBubbleTapShownTime = generalConfig.companionBubbleTapShownTime > 0 ? generalConfig.companionBubbleTapShownTime : 5f;
        
        RegisterGroupListeners();   
    }

    private void RegisterGroupListeners()
    {
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityAdded += OnCompanionChargingChanged;
    }

    private void UnregisterGroupListeners()
    {
        // Removing a handler that was never added does nothing, so every mode can share this
        // teardown.
        companionTargetHintTrigger.OnTriggerTargetHint -= ShowHintAfterFirstTimeRollIn;
        companionTargetHintTrigger.OnTriggerTargetHint -= EnableMouseInteraction;
        Pools.core.GetGroup(CoreMatcher.CompanionCharging).OnEntityAdded -= OnCompanionChargingChanged;

        // This matches InitForTutorial, the only path that subscribes DialogLineAdded.
        if (_isInTurorialMode)
        {
            Pools.core.GetGroup(CoreMatcher.CompanionDialogLine).OnEntityAdded -= DialogLineAdded;
        }
    }

    private void OnCompanionChargingChanged(Group group, Entity entity, int index, IComponent component)
    {
        CompanionType companionType = entity.companion.type;

        // Charging of another companion type leaves this bubble alone.
        if (_companionType == companionType)
        {
            DisableMouseInteraction();
            HideHint();
        } 
    }

    private void EnableMouseInteraction()
    {
        if (_collider != null)
        {
            _collider.enabled = true;
        }
        else
        {
            Debug.LogWarning("Collider is not set, so mouse interaction is unavailable. Check the prefab: " + gameObject.name);
        }
    }

    private void DisableMouseInteraction()
    {
        if (_collider != null)
        {
            _collider.enabled = false;
        }
    }
                        
    private void ShowHintAfterFirstTimeRollIn()
    {
        // The handler unsubscribes itself, so only the first trigger shows the bubble
        // automatically; later triggers only enable tapping.
        companionTargetHintTrigger.OnTriggerTargetHint -= ShowHintAfterFirstTimeRollIn;
        
        ShowTargetHintBubble(_companionBubbleAutoShownTime);
        companionTargetHintTrigger.OnTriggerTargetHint += EnableMouseInteraction;
    }        
    
    private void ShowTargetHintBubble(float displayTime)
    {
        // The bubble is built once and parented to the companion. It is scaled by one over
        // coreScaleOverride, so an override of 2 gives 0.5, and it stays inactive until a sequence
        // starts.
        if (_companionTargetHintBubble == null)
        {
            _companionTargetHintBubble = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/companiontargethint.prefab").GetComponent<CompanionTargetHint>();
            _companionTargetHintBubble.SetTargetImage(_companionType.GetCompanionFamily().GetBlockerIcon());
            _companionTargetHintBubble.transform.SetParent(_companionController.gameObject.transform, false);
            _companionTargetHintBubble.transform.localScale = Vector3.one / _companionController.coreScaleOverride;
            _companionTargetHintBubble.transform.localPosition = _companionTargetHintBubbleOffset;
            _companionTargetHintBubble.gameObject.SetActive(false);
        }

        // While a sequence exists, further calls do nothing, so the display time is the one given
        // by the call that built the sequence.
        if (_tweenSequence == null)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.OnStart(() =>
            {
                // Tapping is off while the bubble is shown.
                DisableMouseInteraction();
                _companionTargetHintBubble.gameObject.SetActive(true);
            });
            // From() animates each part in from zero to its current scale, in the order first,
            // second, content; the pop-out runs in reverse order.
            _tweenSequence.Append(_companionTargetHintBubble.firstBubble.transform.DOScale(Vector3.zero, 0.10f).From().SetEase(Ease.OutQuad));
            _tweenSequence.Append(_companionTargetHintBubble.secondBubble.transform.DOScale(Vector3.zero, 0.11f).From().SetEase(Ease.OutQuad));
            _tweenSequence.Append(_companionTargetHintBubble.contentBubble.transform.DOScale(Vector3.zero, 0.12f).From().SetEase(Ease.OutQuad));

            _tweenSequence.AppendInterval(displayTime);

            _tweenSequence.Append(_companionTargetHintBubble.contentBubble.transform.DOScale(Vector3.zero, 0.10f).SetEase(Ease.OutQuad));
            _tweenSequence.Append(_companionTargetHintBubble.secondBubble.transform.DOScale(Vector3.zero, 0.11f).SetEase(Ease.OutQuad));
            _tweenSequence.Append(_companionTargetHintBubble.firstBubble.transform.DOScale(Vector3.zero, 0.12f).SetEase(Ease.OutQuad));                                    
            // On a normal finish, the bubble is reset and hidden and tapping is re-enabled;
            // clearing the field lets the next call build a new sequence.
            _tweenSequence.OnComplete(() =>
            {
				_tweenSequence = null;
				_companionTargetHintBubble.ResetScale();
                _companionTargetHintBubble.gameObject.SetActive(false);
                EnableMouseInteraction();
			});
			// A kill, as from HideHint, resets and hides the bubble but leaves tapping as it is.
			_tweenSequence.OnKill(() =>
			{
				_tweenSequence = null;
				_companionTargetHintBubble.ResetScale();
                _companionTargetHintBubble.gameObject.SetActive(false);
            });    
            _tweenSequence.Play();   
        }
    }

    private void HideHint()
    {
        // Only a playing sequence is killed; otherwise nothing happens.
        if (_tweenSequence != null && _tweenSequence.IsPlaying())
        {
            _tweenSequence.Kill();
        }
    }
}
