// Stand-in for Unity's UnityEngine.Transform: the hierarchy (parent, ordered children, Find,
// enumeration) and local/world position, rotation and scale computed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		internal Transform() { }

		// Takes the place of another Transform on the same GameObject (see GameObject.ReplaceTransform).
		internal void TakeOver(Transform old)
		{
			_localPosition = old._localPosition;
			_localRotation = old._localRotation;
			_localScale = old._localScale;
			_parent = old._parent;
			if (_parent != null)
				_parent._children[_parent._children.IndexOf(old)] = this;
			_children.AddRange(old._children);
			foreach (var child in _children)
				child._parent = this;
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }

		public int childCount { get { return _children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, where
		/// Unity throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return _children[index]; }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent)
				return;
			if (p != null && p.IsChildOf(this))
				throw new InvalidOperationException("Cannot make " + name + " a child of its own descendant " + p.name);
			var position = this.position;
			var rotation = this.rotation;
			var scale = lossyScale;
			var oldRoot = root.gameObject;
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = p;
			if (p != null)
				p._children.Add(this);
			else
				gameObject._sceneHandle = oldRoot._sceneHandle;
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
				var parentScale = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
			}
			EngineLoop.SyncHierarchy(gameObject);
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public bool IsChildOf(Transform p)
		{
			for (var t = this; t != null; t = t._parent)
				if (t == p)
					return true;
			return false;
		}

		// Finds a descendant by name path ("a/b/c"), active or not.
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				var next = (Transform)null;
				foreach (var child in t._children)
					if (child.name == part) { next = child; break; }
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition; }
			set { _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
			set { localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Rotates by the Euler angles about the object's own axes (Space.Self).
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = _localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
		}

		public Vector3 lossyScale { get { return _parent != null ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			var p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
			return _parent != null ? _parent.TransformPoint(p) : p;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var p = _parent != null ? _parent.InverseTransformPoint(point) : point;
			p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
			return new Vector3(Divide(p.x, _localScale.x), Divide(p.y, _localScale.y), Divide(p.z, _localScale.z));
		}

		public void LookAt(Vector3 worldPosition)
		{
			var direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
