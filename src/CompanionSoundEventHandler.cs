/*
 * Turns companion animation states into sound-effect requests on the meta pool. In Awake it maps
 * the full-path hash of each CompanionState name on the first animator layer back to its enum
 * value, which lets PlaySoundForState identify the current state; the roll methods name their
 * state directly. CreateSoundEntity looks up the sound for this companion type and state in a
 * mapping shared by all instances, and it skips a state equal to the last one played.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NLog;

public class CompanionSoundEventHandler : MonoBehaviour
{
    private const int LAYER_INDEX = 0;

    [SerializeField]
    private CompanionType companionType;

    private Animator _animator;
    private CompanionState _lastPlayedState;
	static private CompanionSoundEffectMap _soundEffectMapping = new CompanionSoundEffectMap();
    private Dictionary<int, CompanionState> _hashes;

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _lastPlayedState = CompanionState.Undefined;

        BuildTriggerToHashMap();
    }

    void BuildTriggerToHashMap()
    {
        _hashes = new Dictionary<int, CompanionState>();
        Array values = Enum.GetValues(typeof(CompanionState));

        foreach(int enumValue in values)
        { 
            // The hash is built from the form "LayerName.StateName", which matches
            // AnimatorStateInfo.fullPathHash, so only animator states named like an enum member
            // are found by PlaySoundForState.
            string stateName = _animator.GetLayerName(LAYER_INDEX) + "." + ((CompanionState)enumValue).ToString();
            int hash = Animator.StringToHash(stateName);
            _hashes[hash] = (CompanionState)enumValue;
        }
    }
		
    void PlaySoundForState()
    {
        AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(LAYER_INDEX);
        int hash = stateInfo.fullPathHash;

        CompanionState companionState;
        bool success = _hashes.TryGetValue(hash, out companionState);
        if (success)
        {
            CreateSoundEntity(companionState);
        }
    }

    public void PlayRollInSound() {
        CreateSoundEntity(CompanionState.RollIn);
    }

    public void PlayRollOutSound() {
        CreateSoundEntity(CompanionState.RollEnd);
    }

    public void PlaySoundPop()
    {
    }

    public void PlaySoundTrappedCompanionFallsDown()
    {
    }

    public void PlaySoundTrappedCompanionHitsGround()
    {
    }

	private void CreateSoundEntity(CompanionState companionState)
    {
        // Two RollIn calls in a row produce one sound. The state is recorded before the lookups,
        // so it counts as played even when this companion type has no configured sounds.
        if (_lastPlayedState != companionState)
        {
            _lastPlayedState = companionState;

            if (!_soundEffectMapping.ContainsKey(companionType))
            {
                Log.Debug("No sound effects configured for companion " + companionType + " in " + this.GetType());
                return;
            }

            Dictionary<CompanionState, SoundEffectName> mappingForCompanion = _soundEffectMapping[companionType];

            SoundEffectName soundName = SoundEffectName.None;

            // A state with no configured sound still adds a sound effect, using
            // SoundEffectName.None.
            if (mappingForCompanion.ContainsKey(companionState))
            {
                soundName = mappingForCompanion[companionState];
            }

            Pools.meta.AddSoundEffect(soundName);
        }
    }
}
