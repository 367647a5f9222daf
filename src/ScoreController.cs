/*
 * Animates the level score display: the label, a straight fill bar, a round fill bar and three
 * star toggles. Each ScoreQueue entity added to the core pool supplies a queue of running score
 * totals. UpdateLabel stops any ongoing animation, keeps only the last 20 totals unless the game
 * is over, and starts AnimateScoreRoutine. That routine shows each total in turn, playing the
 * label animation and waiting for it to finish. Meanwhile AnimateFillbarRoutine moves
 * _currentScore toward the total over animationTime and maps it onto the bars and stars by mastery
 * tier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using NLog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Log = NLog.Log;

public class ScoreController : MonoBehaviour
{
    /// <summary>
    /// Outside game over, only the 20 most recent totals are animated, so a long cascade does not
    /// replay every step.
    /// </summary>
    private const int LIMIT_OF_SCORE_EVENTS_PER_CASCADE = 20;

    public TextMeshProUGUI scoreLabel;
    public Image straightFillbar;
    public Image roundFillbar;
    public Toggle[] starToggles;
    public Animation scoreAnimation;

    /// <summary>
    /// These values set where each bar meets a star. The straight bar reaches this fraction at the
    /// first tier, and the round bar reaches roundFillbarPositionThirdStar at the third tier.
    /// </summary>
    public float straightFillbarPositionFirstStar = 0.443f;
    public float roundFillbarPositionThirdStar = 0.603f;
    public float animationTime = 0.5f;

    /// <summary>
    /// The score the bars currently show, which is the starting point of each fill-bar run.
    /// </summary>
    private int _currentScore;
    private Level _level;
    private Queue<int> _scoreQueue = new Queue<int>();


    private void Start()
    {
        foreach (var toggle in starToggles)
        {
            var anim = toggle.transform.GetComponentInChildren<Animation>();
            // Each star's child Animation plays only when its toggle turns on, not when it turns
            // off.
            toggle.onValueChanged.AddListener(delegate(bool state)
            {
                if (state)
                {
                    anim.Play();
                }
            });
        }
    }

    private void OnEnable()
    {
        scoreLabel.SetText("0");
        var metaPool = Pools.meta;
        var corePool = Pools.core;

        corePool.GetGroup(CoreMatcher.ScoreQueue)
            .AddObserver(this, GroupEventType.OnEntityAdded).OnChange += UpdateLabelWithEntity;

        // Enabling resets the score, bars and stars to zero for the level of the current session.
        _level = metaPool.gameSession.level;
        _currentScore = 0;
        straightFillbar.fillAmount = 0f;
        roundFillbar.fillAmount = 0f;
        foreach (var toggle in starToggles)
        {
            toggle.isOn = false;
        }
    }

    private void OnDisable()
    {
        Pools.core.GetGroup(CoreMatcher.ScoreQueue)
            .AddObserver(this, GroupEventType.OnEntityAdded).OnChange -= UpdateLabelWithEntity;
    }

    private void UpdateLabelWithEntity(Entity e)
    {
        UpdateLabel(e.scoreQueue.queue);
    }

    private void UpdateLabel(Queue<int> scoreQueue)
    {
        // We need to build our own queue here because we cannot use LINQ Skip and Take methods.
        
        // Stop the previous updating process
        StopAllCoroutines();

        _scoreQueue.Clear();

        // During play the queue is trimmed to the last 20 totals; after game over every total is
        // kept.
        _scoreQueue = !Pools.core.hasGameOver
            ? GetQueueWithCountOf(LIMIT_OF_SCORE_EVENTS_PER_CASCADE, scoreQueue)
            : new Queue<int>(scoreQueue);

        StartCoroutine(AnimateScoreRoutine());

        // The last queued total is expected to equal the core pool's score, and a mismatch is only
        // logged.
        if (Pools.core.score.value != scoreQueue.Last())
        {
            Log.Warn("Score from corepool and score UI have different values.",
                string.Format("Corepool({0}), UI({1})", Pools.core.score.value, scoreQueue.Last()));
        }
    }

    private Queue<int> GetQueueWithCountOf(int numberOfItems, Queue<int> scoreQueue)
    {
        // Dequeues from the front of a copy until at most numberOfItems remain. For example, 25
        // totals with a limit of 20 drop the first 5, and a queue already within the limit comes
        // back as an unchanged copy.
        var newQueue = new Queue<int>(scoreQueue);
        for (var i = 0; i < scoreQueue.Count; i++)
        {
            if (newQueue.Count <= numberOfItems)
            {
                return newQueue;
            }
            newQueue.Dequeue();
        }
        return newQueue;
    }

    private IEnumerator AnimateScoreRoutine()
    {
        // If we are in the middle of an animation, wait for it to finish
        while (scoreAnimation.isPlaying)
        {
            yield return null;
        }
        while (_scoreQueue.Count > 0)
        {
            var score = _scoreQueue.Dequeue();
            // Each total starts its own fill-bar coroutine without waiting for earlier ones.
            // StopAllCoroutines in UpdateLabel stops these too, so the bars may be left part-way.
            StartCoroutine(AnimateFillbarRoutine(score));

            // The "n0" format adds group separators and no decimals; for example, 12345 shows as
            // "12,345" in an English culture.
            scoreLabel.SetText(string.Format("{0:n0}", score));
            scoreAnimation.Rewind();
            scoreAnimation.Play();

            // Wait until the next chunk of score is animated
            while (scoreAnimation.isPlaying)
            {
                yield return null;
            }
        }
    }

    private IEnumerator AnimateFillbarRoutine(int newScore)
    {
        var t = 0f;
        // The start is whatever the bars showed when this run began, which can be mid-way if an
        // earlier run was stopped.
        var startScore = _currentScore;

        // Get the mastery tier of the current score
        var oldMastery = _level.GetMastery(_currentScore);
        while (t < animationTime)
        {
            // t is advanced before use, so the first frame already shows progress. t /
            // animationTime can pass 1 on the last frame, and Mathf.Lerp clamps it.
            t += Time.deltaTime;
            // Smoothly interpolate the score from start to target
            _currentScore = Mathf.RoundToInt(Mathf.Lerp(startScore, newScore, t / animationTime));

            // Play score tier reached sounds
            var mastery = _level.GetMastery(_currentScore);
            // The tier sound plays once in any frame where the tier rises, so jumping two tiers in
            // one frame plays it once.
            if (mastery > oldMastery)
            {
                Pools.meta.AddSoundEffect(SoundEffectName.ScoreTierReached);
            }
            oldMastery = mastery;

            // Update the UI elements according to the current score
            if (mastery < 1)
            {
                roundFillbar.fillAmount = 0f;
                    
                starToggles[0].isOn = false;
                starToggles[1].isOn = false;
                starToggles[2].isOn = false;

                var firstMasteryTier = _level.masteryTiers[0];
                
                // Below the first tier the straight bar fills from 0 to
                // straightFillbarPositionFirstStar. For example, a score of 500 against a first
                // tier of 1000 with 0.443 gives 0.2215.
                straightFillbar.fillAmount = (float) _currentScore / firstMasteryTier
                                             * straightFillbarPositionFirstStar;
            }
            else if (mastery < 2)
            {
                roundFillbar.fillAmount = 0f;

                starToggles[0].isOn = true;
                starToggles[1].isOn = false;
                starToggles[2].isOn = false;

                var firstMasteryTier = _level.masteryTiers[0];
                var secondMasteryTier = _level.masteryTiers[1];
                
                // Between tiers one and two the straight bar runs from 0.443 to 1. With tiers of
                // 1000 and 3000, a score of 2000 gives 0.5 * 0.557 + 0.443 = 0.7215.
                straightFillbar.fillAmount = (float) (_currentScore - firstMasteryTier) /
                                             (secondMasteryTier -
                                              firstMasteryTier) * (1 - straightFillbarPositionFirstStar)
                                             + straightFillbarPositionFirstStar;

            }
            else if (mastery < 3)
            {
                straightFillbar.fillAmount = 1f;

                starToggles[0].isOn = true;
                starToggles[1].isOn = true;
                starToggles[2].isOn = false;

                var secondMasteryTier = _level.masteryTiers[1];
                var thirdMasteryTier = _level.masteryTiers[2];
                
                // From tier two to tier three the round bar fills up to
                // roundFillbarPositionThirdStar. With tiers of 3000 and 5000, a score of 4000
                // gives 0.5 * 0.603 = 0.3015.
                roundFillbar.fillAmount = (float) (_currentScore - secondMasteryTier) / (thirdMasteryTier -
                                                                                         secondMasteryTier) *
                                          roundFillbarPositionThirdStar;
            }
            else
            {
                starToggles[0].isOn = true;
                starToggles[1].isOn = true;
                starToggles[2].isOn = true;

                var secondMasteryTier = _level.masteryTiers[1];
                var thirdMasteryTier = _level.masteryTiers[2];

                // Past the third tier the round bar keeps growing in steps the size of the gap
                // between tiers two and three. With those tiers, a score of 6000 gives 1000 / 2000
                // * 0.397 + 0.603 = 0.8015, and Image clamps fillAmount to the range 0 to 1.
                roundFillbar.fillAmount = (float) (_currentScore - thirdMasteryTier) / (thirdMasteryTier -
                                                                                         secondMasteryTier) * (1 -
                                                                                                               roundFillbarPositionThirdStar) +
                                          roundFillbarPositionThirdStar;
            }

            yield return null;
        }
        // Setting _currentScore to the target ensures the next run starts exactly from newScore.
        _currentScore = newScore;
    }
}
