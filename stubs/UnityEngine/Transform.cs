// Stand-in for the engine's Transform and RectTransform (not the engine's code): a parent/child hierarchy whose world
// pose (position, rotation) follows from the local poses; RectTransform keeps its layout values as plain data.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Multiplies the local scales of every level together and applies them before the world
		/// rotation, so a rotated child under a non-uniformly scaled parent is not skewed here as
		/// it is in the engine.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		/// <summary>Moves under a new parent, keeping the world pose when worldPositionStays.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			GameObject g = gameObject;
			if (g.Live && wasActive != g.activeInHierarchy)
			{
				if (wasActive) EngineHost.DeactivateTree(g);
				else EngineHost.ActivateTree(g);
			}
		}

		/// <summary>
		/// A root transform gives 0 here, while the engine gives its place among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Math.Max(0, Math.Min(index, _parent.children.Count)), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>A descendant by name, or by a path of names ("a/b").</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>This transform and all below it, parents before children.</summary>
		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform t in c.Tree()) yield return t;
		}

		internal void Detach()
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = null;
		}

		/// <summary>Hands the pose and place in the hierarchy to a RectTransform that replaces this one.</summary>
		internal void MoveTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localRotation = localRotation;
			other.localScale = localScale;
			other._parent = _parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = other;
			other.children.AddRange(children);
			foreach (Transform c in children) c._parent = other;
		}

		internal void AttachCopy(Transform p)
		{
			_parent = p;
			p.children.Add(this);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 offsetMin;
		public Vector2 offsetMax;
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
	}
}
