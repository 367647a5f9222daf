/*
 * Loading indicator whose petals light up one by one. Enabling it dims every petal and hides the
 * glow, then lights the first five petals over successive frames. Progress calls light the next
 * petal, and FinishLoading lights all of them and fades the glow in over half a second.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UILoadingFlower : MonoBehaviour
{
    [SerializeField]
    private Image[] Petals;

    [SerializeField]
    private CanvasGroup Glow;

    [Range(0f, 1f)]
    [SerializeField]
    private float AlphaForInactivePetals;

    private int _currentPetalIndex;
    private Color _inactiveColor;

    void OnEnable()
    {
        _currentPetalIndex = 0;
        _inactiveColor = new Color(1f, 1f, 1f, AlphaForInactivePetals);
        Glow.alpha = 0;
        FadeAllPetals();
        StartCoroutine(GlowInitialPetals());
    }

    private IEnumerator GlowInitialPetals()
    {
        for (int i = 0; i < 5; ++i)
        {
            GlowPetal(i);
            yield return new WaitForEndOfFrame();
        }
        // Max keeps any progress made by calls during the coroutine: after two such calls the
        // index is 2 and becomes 5, so the next call lights petal 5.
        _currentPetalIndex = Mathf.Max(5, _currentPetalIndex);
    }

    public void FinishLoading()
    {
        for (int i = 0, l = Petals.Length; i < l; ++i)
        {
            GlowPetal(i);
        }
        Glow.DOFade(1f, .5f);
    }

    public void GlowNextPetalIfNotLastPetal()
    {
        // Stops one short of the end, so the last petal is lit only by FinishLoading.
        if (_currentPetalIndex == Petals.Length - 1)
            return;

        GlowPetal(_currentPetalIndex++);
    }

    private void FadeAllPetals()
    {
        foreach (var petal in Petals)
        {
            petal.color = _inactiveColor;
        }
    }

    private void GlowPetal(int index)
    {
        Petals[index].color = Color.white;
    }
}
