/*
 * The sound each companion makes in each of its animation states. A companion's own cues are named
 * <CompanionType>_<State> in SoundEffectName (Companion1_1_Attack, ...); not every companion has
 * every mood. Every companion shares the generic cues for rolling in, ending the roll and charging.
 */
using System;
using System.Collections.Generic;

public class CompanionSoundEffectMap : Dictionary<CompanionType, Dictionary<CompanionState, SoundEffectName>>
{
    public CompanionSoundEffectMap()
    {
        foreach (CompanionType companion in Enum.GetValues(typeof(CompanionType)))
        {
            var sounds = new Dictionary<CompanionState, SoundEffectName>
            {
                { CompanionState.RollIn, SoundEffectName.CompanionGenericRollIn },
                { CompanionState.RollEnd, SoundEffectName.CompanionGenericRollInEnd },
                { CompanionState.Charge, SoundEffectName.CompanionGenericCharge },
            };

            foreach (CompanionState state in Enum.GetValues(typeof(CompanionState)))
            {
                SoundEffectName sound;
                if (Enum.TryParse(companion + "_" + state, out sound))
                {
                    sounds[state] = sound;
                }
            }

            this[companion] = sounds;
        }
    }
}
