// Stand-in for the Unity engine (UnityEngine.dll): only the members the game calls, behaving as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A scene object: a name, an active flag and components, the first of which is its transform.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;
		bool lastActive;

		public GameObject(string name)
		{
			this.name = name;
			// This stub gives every new GameObject a RectTransform, unlike Unity, where a
			// GameObject made in code gets a plain Transform. CloneShell casts every transform to
			// RectTransform, so it depends on this.
			AddComponentInternal(typeof(RectTransform));
			Scene.AddRoot(this);
			lastActive = true;
		}
		GameObject(string name, bool shell) { this.name = name; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool active { get { return activeInHierarchy; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !selfActive) { return false; }
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Awake and OnEnable run on what becomes active in the hierarchy, OnDisable on what stops.</summary>
		public void SetActive(bool value)
		{
			if (selfActive == value) { return; }
			selfActive = value;
			RefreshActive();
		}

		internal void SetActiveQuiet(bool value) { selfActive = value; }

		internal void RefreshActive()
		{
			foreach (GameObject go in SelfAndDescendants().ToList())
			{
				bool now = go.activeInHierarchy;
				if (now == go.lastActive) { continue; }
				go.lastActive = now;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Behaviour b) { b.OnActiveChanged(now); }
				}
			}
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject go in child.gameObject.SelfAndDescendants()) { yield return go; }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentInternal(type);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (rc.type != null && GetComponent(rc.type) == null) { AddComponent(rc.type); }
			}
			if (c is Behaviour b && activeInHierarchy) { b.OnActiveChanged(true); }
			return c;
		}

		Component AddComponentInternal(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.isActiveAndEnabled) { b.SendMessageSafe("OnDisable"); }
				if (b.awoken) { b.SendMessageSafe("OnDestroy"); }
			}
			c.destroyed = true;
			components.Remove(c);
			Scene.invocations.RemoveAll(i => i.target == c);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>The copy of this object and its children that Instantiate fills: same components, no values yet.</summary>
		internal GameObject CloneShell(Dictionary<object, object> map)
		{
			var copy = new GameObject(name, true);
			copy.selfActive = selfActive;
			map[this] = copy;
			foreach (Component c in components)
			{
				Component cc = copy.AddComponentInternal(c.GetType());
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.CloneShell(map);
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localScale = child.localScale;
				((RectTransform)childCopy.transform).sizeDelta = ((RectTransform)child).sizeDelta;
				childCopy.transform.SetParentQuiet(copy.transform);
			}
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
			return copy;
		}
	}

	/// <summary>Something attached to a GameObject.</summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) { gameObject.name = value; } else { base.name = value; } } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>Calls a message method (public or private, also a base class's) if this component declares one.</summary>
		internal void SendMessageSafe(string method)
		{
			MethodInfo m = FindMethod(GetType(), method);
			if (m == null) { return; }
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = found;
			}
			return found;
		}
	}

	/// <summary>A component that can be switched on and off; gets Awake, OnEnable and OnDisable.</summary>
	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken;
		internal bool started;
		bool enabledCalled;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) { return; }
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) { OnActiveChanged(true); }
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy && !destroyed; } }

		internal void OnActiveChanged(bool active)
		{
			if (active && !awoken)
			{
				awoken = true;
				SendMessageSafe("Awake");
			}
			bool shouldBeEnabled = active && isEnabled && !destroyed;
			if (shouldBeEnabled && !enabledCalled) { enabledCalled = true; SendMessageSafe("OnEnable"); }
			else if (!shouldBeEnabled && enabledCalled) { enabledCalled = false; SendMessageSafe("OnDisable"); }
		}
	}

	/// <summary>A game script: Start before its first Update, Update each frame, Invoke on game time.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		public void Invoke(string methodName, float time)
		{
			Scene.invocations.Add(new Invocation { target = this, method = methodName, time = Time.time + time });
		}
		public void CancelInvoke() { Scene.invocations.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { Scene.invocations.RemoveAll(i => i.target == this && i.method == methodName); }
	}

	/// <summary>A data asset; OnEnable runs when it is created.</summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = type.Name;
			// Only OnEnable runs here. Unity also sends Awake to a newly created ScriptableObject,
			// before OnEnable.
			MethodInfo m = Component.FindMethod(type, "OnEnable");
			if (m != null) { m.Invoke(so, null); }
			return so;
		}
	}
}
