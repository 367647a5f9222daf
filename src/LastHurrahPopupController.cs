/*
 * Popup that plays the level-won sound, waits the configured win delay, then activates its blossom
 * time object and plays a jingle.
 */
using System.Collections;
using UnityEngine;

public class LastHurrahPopupController : UIScreen
{
    public GameObject blossomTime;

    public override bool isPopup
    {
        get
        {
            return true;
        }
    }

    public void ActivateBlossomTimeWithDelay()
    {
        StartCoroutine(ActivationRoutine(blossomTime, AnimationDurations.instance.youWonDelay));
    }

    IEnumerator ActivationRoutine(GameObject obj, float delay)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.LevelWon);
        // The won sound plays at once, before the wait. The jingle plays only after the object
        // appears.
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);
        Pools.meta.AddSoundEffect(SoundEffectName.LastHurrahJingle);
    }
}
