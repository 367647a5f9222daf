// Stand-in for Unity's UnityEngine.Input, KeyCode, Touch and TouchPhase. The host feeds keys and
// one pointer (mouse button 0 and finger 0) through EngineLoop; each frame applies the queued
// changes up to the first press or release, so Down/Up states last exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only these eight keys exist here, with Unity's numeric values, while Unity's KeyCode defines
	/// many more.
	/// </summary>
	public enum KeyCode
	{
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		Escape = 27,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Queue<KeyValuePair<KeyCode, bool>> _keyQueue = new Queue<KeyValuePair<KeyCode, bool>>();
		static readonly Queue<KeyValuePair<Vector2, bool>> _pointerQueue = new Queue<KeyValuePair<Vector2, bool>>();
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
		static Vector2 _pointer;
		static bool _pointerHeld, _pointerDown, _pointerUp;
		static Touch[] _touches = new Touch[0];

		internal static void Enqueue(KeyCode key, bool down) { _keyQueue.Enqueue(new KeyValuePair<KeyCode, bool>(key, down)); }

		internal static void EnqueuePointer(Vector2 position, bool down) { _pointerQueue.Enqueue(new KeyValuePair<Vector2, bool>(position, down)); }

		internal static void BeginFrame()
		{
			_down.Clear();
			_up.Clear();
			while (_keyQueue.Count > 0)
			{
				var change = _keyQueue.Peek();
				if (_down.Contains(change.Key) || _up.Contains(change.Key))
					break;
				_keyQueue.Dequeue();
				if (change.Value && _held.Add(change.Key))
					_down.Add(change.Key);
				else if (!change.Value && _held.Remove(change.Key))
					_up.Add(change.Key);
			}
			var previous = _pointer;
			_pointerDown = _pointerUp = false;
			while (_pointerQueue.Count > 0 && !_pointerDown && !_pointerUp)
			{
				var change = _pointerQueue.Dequeue();
				_pointer = change.Key;
				_pointerDown = change.Value && !_pointerHeld;
				_pointerUp = !change.Value && _pointerHeld;
				_pointerHeld = change.Value;
			}
			if (_pointerHeld || _pointerUp)
			{
				var phase = _pointerDown ? TouchPhase.Began : _pointerUp ? TouchPhase.Ended : _pointer != previous ? TouchPhase.Moved : TouchPhase.Stationary;
				_touches = new[] { new Touch { fingerId = 0, position = _pointer, phase = phase } };
			}
			else
				_touches = new Touch[0];
		}

		internal static void Clear()
		{
			_keyQueue.Clear();
			_pointerQueue.Clear();
			_held.Clear();
			_down.Clear();
			_up.Clear();
			_pointer = Vector2.zero;
			_pointerHeld = _pointerDown = _pointerUp = false;
			_touches = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }

		/// <summary>
		/// Buttons other than 0 always read false here, while Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _pointerHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _pointerUp; }

		public static Vector3 mousePosition { get { return new Vector3(_pointer.x, _pointer.y, 0f); } }
		/// <summary>
		/// Always true here, while Unity reports whether a mouse device is actually connected.
		/// </summary>
		public static bool mousePresent { get { return true; } }
		/// <summary>
		/// The mouse-driven pointer also appears here as finger 0, while Unity on a desktop with a
		/// mouse reports no touches.
		/// </summary>
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
	}
}
