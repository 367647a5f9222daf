/*
 * Shows the moves left in the core pool as a number and a row of petal animations. On enable it
 * resets the stored count, subscribes to changes of the moves count and its display modifier, and
 * grows the first five petals. Each change adds any display delta to the moves left. A drop plays
 * the petal at the new count, and a rise regrows petals up to it.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class MovesPanel : MonoBehaviour
{
	public TextMeshProUGUI countLabel;
	public float growAnimationDelay = .2f;

	public Animation[] petalAnimations;
	public AnimationClip growAnimationClip;
	
	int _moves;
	Entitas.Pool _pool;

	void OnEnable()
	{
		_moves = 0;
		_pool = Pools.core;

		AddListeners ();
		UpdateMovesLeft ();

        StartCoroutine(AddMovesAnimationRoutine(5));
    }

    void OnDisable()
	{
		RemoveListeners ();
	}

	void AddListeners ()
	{
		_pool.GetGroup (CoreMatcher.MovesCount)
			.AddObserver (this, Entitas.GroupEventType.OnEntityAdded)
				.OnChange += OnMovesChanges;

		_pool.GetGroup (CoreMatcher.MovesCountDisplayModifier)
			.AddObserver (this, Entitas.GroupEventType.OnEntityAdded)
			.OnChange += OnMovesChanges;
	}

	void RemoveListeners ()
	{
		_pool.GetGroup (CoreMatcher.MovesCount)
			.AddObserver (this, Entitas.GroupEventType.OnEntityAdded)
			.OnChange -= OnMovesChanges;

		_pool.GetGroup (CoreMatcher.MovesCountDisplayModifier)
			.AddObserver (this, Entitas.GroupEventType.OnEntityAdded)
			.OnChange -= OnMovesChanges;
	}

	void OnMovesChanges(Entitas.Entity e)
	{
		// With unlimited moves (no moves count, or a max of int.MaxValue), the panel stops
		// listening for further changes.
		if (!_pool.hasMovesCount || _pool.movesCount.max == int.MaxValue)
		{
			RemoveListeners();
			return;
		}

		UpdateMovesLeft ();
	}

	void UpdateMovesLeft()
	{
		if (!_pool.hasMovesCount || _pool.movesCount.max == int.MaxValue)
		{
			countLabel.SetText("∞");
			return;
		}

		int movesLeft = _pool.MovesLeft();
		int displayMoves = movesLeft;

		if (_pool.hasMovesCountDisplayModifier)
		{
			// With 5 moves left and a delta of -2, the panel shows 3.
			displayMoves += _pool.movesCountDisplayModifier.delta;
		}

        UpdateLabel(movesLeft, displayMoves);
	}

	void UpdateLabel(int moves, int displayedMoves)
	{
		SetCountsLabel(displayedMoves);

		// Going from 5 to 4 plays petalAnimations[4], the petal whose index equals the new count.
		// Counts at or beyond the array length play nothing.
		if (displayedMoves < _moves && displayedMoves < petalAnimations.Length)
		{
			Pools.meta.AddSoundEffect(SoundEffectName.RemoveMoveCountPetal);
			petalAnimations[displayedMoves].Play();
		}

		if (displayedMoves > _moves && displayedMoves < petalAnimations.Length)
		{
			StartCoroutine(AddMovesAnimationRoutine(displayedMoves));
		}

        // _moves holds the last count shown. It is 0 after enable, so the first update counts as a
        // rise.
        _moves = displayedMoves;
	}

	public void SetCountsLabel(int moves)
	{
		countLabel.SetText(moves.ToString());
	}

	IEnumerator AddMovesAnimationRoutine(int moves)
	{
		Pools.meta.AddSoundEffect(SoundEffectName.RegrowMoveCountPetals);
		// Petals grow one at a time, growAnimationDelay seconds apart, never past the end of the
		// array.
		for (int i = 0; i < moves && i < petalAnimations.Length; i++)
		{
			petalAnimations[i].Play(growAnimationClip.name);
			yield return new WaitForSeconds(growAnimationDelay);
		}
	}
}
