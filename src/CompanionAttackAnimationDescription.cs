/*
 * One companion's attack animation: its steps in order, each lasting a number of frames (at
 * CompanionAttackAnimation's 30 frames a second). CompanionAttackAnimation starts each step when
 * the ones before it are over, plus a hundredth of a second per step before it, so the steps' own
 * order is kept where their frames coincide.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CompanionAttackAnimationDescription
{
    public CompanionType companionType;
    public List<CompanionAttackAnimationStep> steps = new List<CompanionAttackAnimationStep>();

    /// <summary>
    /// Frames that pass before the first step of the given type starts (all frames when there is
    /// none).
    /// </summary>
    public int GetFramesBefore(CompanionAttackAnimationStepType type)
    {
        int frames = 0;
        foreach (var step in steps)
        {
            if (step.type == type)
                break;
            frames += step.duration;
        }
        return frames;
    }

    /// <summary>
    /// How long the whole animation runs, up to the end of its last step.
    /// </summary>
    public float GetTotalSeconds()
    {
        if (steps.Count == 0)
            return 0f;

        int frames = 0;
        foreach (var step in steps)
        {
            frames += step.duration;
        }
        return CompanionAttackAnimation.FramesToSeconds(frames) + (steps.Count - 1) / 100.0f;
    }
}
