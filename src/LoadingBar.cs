using System.Collections;
using UnityEngine;

/// <summary>
/// Animating a filler inside LoadingBar-Asset
/// </summary>
public class LoadingBar : MonoBehaviour
{
    private const float MIN_PERCENTAGE = 10f;
    private const float MAX_PERCENTAGE = 90f;
    private const float INCREMENT_BY = 1f;
    public RectTransform Filler;
    private float _maxWidth;
    private RectTransform _rectTransform;
    private Coroutine _animateCoroutine;

    public void Start()
    {
        _rectTransform = Filler.GetComponent<RectTransform>();
        _maxWidth = _rectTransform.rect.width;

        StartFakeLoading();
    }

    /// <summary>
    /// fake loading until we will finish it with FinishLoading()
    /// </summary>
    public void StartFakeLoading()
    {
        UpdateBarWithPercent(MIN_PERCENTAGE);

        _animateCoroutine = StartCoroutine(StartFakeLoadingCoroutine());
    }

    /// <summary>
    /// this will set the progress bar to 100% and ends it
    /// </summary>
    public void FinishLoading()
    {
        StopAnimationCoroutine();
        UpdateBarWithPercent(100);
    }

    /// <summary>
    /// stopping animation coroutine right now
    /// </summary>
    private void StopAnimationCoroutine()
    {
        if (_animateCoroutine != null)
        {
            StopCoroutine(_animateCoroutine);
        }
    }

    /// <summary>
    /// loading from 10% to 90% with increasing width once per frame.
    /// added increasing the width of the filler quickly to visualise the loading.
    /// stops on 90% because fake loading should not finish the loading bar
    /// </summary>
    private IEnumerator StartFakeLoadingCoroutine()
    {
        var current = MIN_PERCENTAGE;
        UpdateBarWithPercent(current);
        while (current < MAX_PERCENTAGE)
        {
            yield return new WaitForEndOfFrame();
            UpdateBarWithPercent(current);
            current += INCREMENT_BY;
        }

        yield return null;
    }

    /// <summary>
    /// updates the bar with a % in values between 0 and 100
    /// </summary>
    /// <param name="percentage">between (0 and 100)%</param>
    private void UpdateBarWithPercent(float percentage)
    {
        _rectTransform.sizeDelta = GetSizeForPercentage(percentage);
    }

    /// <summary>
    /// calculate the size against the percentage
    /// </summary>
    /// <param name="current">the value between 0 and 100</param>
    /// <returns>the size for a Vector2</returns>
    private Vector2 GetSizeForPercentage(float current)
    {
        return new Vector2(_maxWidth * (current / 100), Filler.sizeDelta.y);
    }
}
