/*
 * Turns a mouse drag into a one-cell move input on the core pool. Update ignores input unless the
 * pool is waiting for input with no game over, no out-of-moves state, no animation and no scene
 * loading. DetectDrag records the world press point. Once the pointer moves farther than
 * dragThreshold, ComputeInputCoordinates picks the dominant axis and sends a single input.
 */
using System;
using Entitas;
using UnityEngine;

public class CoreGameInputController : MonoBehaviour
{
	public Camera cam;
	public float dragThreshold;

	bool _isDragging;
	Vector3 _startPos;
	Pool _corePool;
	Pool _metaPool;

	Pool corePool
	{
		get
		{
			if (_corePool == null)
			{
				_corePool = Pools.core;
			}
			return _corePool;
		}
	}

	Pool metaPool
	{
		get
		{
			if (_metaPool == null)
			{
				_metaPool = Pools.meta;
			}
			return _metaPool;
		}
	}

	void OnEnable()
	{
		_isDragging = false;
		_startPos = Vector3.zero;
	}

	void Update()
	{
		if (corePool.state.value != State.WaitForInput
		    || corePool.hasGameOver
		    || corePool.isOutOfMoves
		    || corePool.isAnimating
		    || metaPool.hasSceneLoading)
		{
			return;
		}

		DetectDrag();
	}

	private void DetectDrag()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_startPos = cam.ScreenToWorldPoint(Input.mousePosition);
			_isDragging = true;
		}

		if (Input.GetMouseButtonUp(0))
		{
			_isDragging = false;
		}

		if (_isDragging)
		{
			var endPos = cam.ScreenToWorldPoint(Input.mousePosition);
			var delta = endPos - _startPos;
			if (delta.magnitude > dragThreshold)
			{
				ComputeInputCoordinates(delta);
			}
		}
	}

	private void ComputeInputCoordinates(Vector3 delta)
	{
		// Cleared first, so one drag produces only one input; the next input needs a new press.
		_isDragging = false;

		// World coordinates are rounded to the nearest cell. For example, a press at (2.4, 3.6)
		// with a delta of (-0.9, 0.3) sends a move from (2, 4) to (1, 4).
		var fromX = (int)Math.Round(_startPos.x);
		var fromY = (int)Math.Round(_startPos.y);
		var diffX = Mathf.Abs(delta.x);
		var diffY = Mathf.Abs(delta.y);

		// Equal horizontal and vertical distances count as a vertical move.
		if (diffX > diffY)
		{
			var targetX = (delta.x > 0) ? fromX + 1 : fromX - 1;
			AddInput(fromX, fromY, targetX, fromY);
		}
		else
		{
			var targetY = (delta.y > 0) ? fromY + 1 : fromY - 1;
			AddInput(fromX, fromY, fromX, targetY);
		}
	}

	private static void AddInput(int fromX, int fromY, int toX, int toY)
	{
		var corePool = Pools.core;
		corePool.SetInput(new IntVector2(fromX, fromY), new IntVector2(toX, toY));
	}
}
