// Stand-in for the Unity engine (UnityEngine.dll): only the members the game calls, behaving as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Place in the hierarchy: parent, ordered children, local position and scale.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position here is only the sum of local positions up the parent chain. Unity
			// also applies each parent's scale and rotation, so under a scaled parent the results
			// differ.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) { return null; }
			}
			return t;
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			SetParentQuiet(p);
			if (p == null) { Scene.AddRoot(gameObject); } else { Scene.roots.Remove(gameObject); }
			if (worldPositionStays) { position = world; }
			if (!gameObject.destroyed) { gameObject.RefreshActive(); }
		}

		internal void SetParentQuiet(Transform p)
		{
			if (parentTransform != null) { parentTransform.children.Remove(this); }
			parentTransform = p;
			if (p != null) { p.children.Add(this); }
		}

		public int GetSiblingIndex() { return parentTransform == null ? Scene.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place in this stub, unlike Unity, where SetSiblingIndex also
			// reorders root objects in the scene.
			if (parentTransform == null) { return; }
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public new T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	/// <summary>A UI transform: a size, anchored position and offsets besides the plain transform.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin { get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); } set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); } }
		public Vector2 offsetMax { get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); } set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); } }
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
