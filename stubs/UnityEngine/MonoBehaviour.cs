// Stand-in for Unity's UnityEngine.MonoBehaviour, Coroutine and the yield instructions. EngineLoop
// calls the lifecycle methods (found by name) and advances the coroutines once per frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines can only be started from an IEnumerator and stopped by IEnumerator or Coroutine;
	/// Unity's overloads that name a method by string, and Invoke and InvokeRepeating, are absent
	/// here.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _started;
		[NonSerialized] internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			_coroutines.Add(coroutine);
			EngineLoop.StartCoroutine(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in _coroutines.ToArray())
				if (c._routine == routine)
					c.Stop();
		}

		public void StopCoroutine(Coroutine routine) { routine?.Stop(); }

		public void StopAllCoroutines()
		{
			foreach (var c in _coroutines.ToArray())
				c.Stop();
		}
	}

	public class YieldInstruction { }

	// A running coroutine: a stack of nested enumerators and what the innermost one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _waitingOn;
		internal float _resumeAt;
		internal int _yieldFrame;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
			_stack.Push(routine);
		}

		internal void Stop()
		{
			_done = true;
			_owner?._coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;

		public WaitWhile(Func<bool> predicate) { _predicate = predicate; }

		public override bool keepWaiting { get { return _predicate(); } }
	}
}
