// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. Positions, rotations
// and scales are plain values; a world position is the parent's position plus the local one
// scaled by the parents' scales (rotation is kept, not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}
		public Vector3 eulerAngles
		{
			// The parent's and this transform's Euler angles are added together. Unity composes
			// the two rotations as quaternions, which agrees with the sum only when both turn
			// about the same single axis.
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}
		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } set { eulerAngles = value.eulerAngles; } }
		public Vector3 right { get { return Rotate(Vector3.right); } }
		public Vector3 up { get { return Rotate(Vector3.up); } }
		public Vector3 forward { get { return Rotate(Vector3.forward); } }

		/// <summary>Turns a direction by the world rotation: z, then x, then y, as the engine does.</summary>
		Vector3 Rotate(Vector3 v)
		{
			Vector3 e = eulerAngles * (Mathf.PI / 180);
			float c = (float)System.Math.Cos(e.z), s = (float)System.Math.Sin(e.z);
			v = new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			c = (float)System.Math.Cos(e.x); s = (float)System.Math.Sin(e.x);
			v = new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			c = (float)System.Math.Cos(e.y); s = (float)System.Math.Sin(e.y);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
		}

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		/// <summary>
		/// Adds to localPosition without regard to this transform's rotation. Unity's Translate
		/// defaults to Space.Self and moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || p == parentTransform) return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 world = position, worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				localScale = p == null ? worldScale : Divide(worldScale, p.lossyScale);
			}
			if (wasActive != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !wasActive);
		}

		public Transform Find(string n)
		{
			string[] parts = n.Split('/');
			Transform t = this;
			foreach (var part in parts)
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		/// <summary>
		/// A root gives 0 here, while Unity gives its place among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
