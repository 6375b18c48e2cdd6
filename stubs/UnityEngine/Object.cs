// Stand-in for the Unity engine (UnityEngine.dll): only the members the game calls, behaving as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of every engine object; a destroyed object compares equal to null, as in Unity.</summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

		/// <summary>Clones a GameObject (or a component's GameObject) with its children, copying serialized fields
		/// and re-pointing references inside the clone at their copies.</summary>
		static Object Clone(Object original, Transform parent)
		{
			if (original == null) { throw new ArgumentException("The Object you want to instantiate is null."); }
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject clone = source.CloneShell(map);
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component from && !(from is Transform)) { Serialization.CopyFields(from, pair.Value, map); }
			}
			clone.name = source.name + "(Clone)";
			var rt = source.transform;
			clone.transform.localPosition = rt.localPosition;
			clone.transform.localScale = rt.localScale;
			clone.transform.SetParent(parent, false);
			return original is Component ? (Object)map[original] : clone;
		}

		public static void Destroy(Object obj)
		{
			if (obj == null) { return; }
			Scene.pendingDestroy.Add(new KeyValuePair<float, Object>(Time.time, obj));
		}

		public static T FindObjectOfType<T>() where T : Object { return Scene.AllActive().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => !c.destroyed); }
	}

	/// <summary>Holds the scene's root objects and runs the player loop: Start, Update, Invoke and delayed Destroy.</summary>
	public static class Scene
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<KeyValuePair<float, Object>> pendingDestroy = new List<KeyValuePair<float, Object>>();
		internal static readonly List<MonoBehaviour.Invocation> invocations = new List<MonoBehaviour.Invocation>();

		public static IList<GameObject> Roots { get { return roots.Where(r => !r.destroyed).ToList(); } }

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) { roots.Add(go); } }

		/// <summary>Every live object of the scene, depth first.</summary>
		public static IEnumerable<GameObject> All()
		{
			foreach (GameObject root in roots.ToArray())
			{
				foreach (GameObject go in root.SelfAndDescendants()) { yield return go; }
			}
		}
		internal static IEnumerable<GameObject> AllActive() { return All().Where(g => g.activeInHierarchy); }

		/// <summary>Activates inactive roots together, as loading a scene does: all are active before the first Awake.</summary>
		public static void Activate(IList<GameObject> gos)
		{
			foreach (GameObject go in gos) { go.SetActiveQuiet(true); }
			foreach (GameObject go in gos) { go.RefreshActive(); }
		}

		/// <summary>Whether an Invoke or a delayed Destroy is still to run.</summary>
		public static bool HasPendingWork { get { return invocations.Count > 0 || pendingDestroy.Count > 0; } }

		/// <summary>Clears the scene, the time and the input, as loading an empty scene would; objects made while the old
		/// scene is torn down (a singleton asked for in OnDisable) are cleaned up too.</summary>
		public static void Reset()
		{
			while (roots.Count > 0) { foreach (GameObject root in roots.ToArray()) { DestroyNow(root); roots.Remove(root); } }
			pendingDestroy.Clear();
			invocations.Clear();
			Time.Reset();
			Input.keysDown.Clear();
		}

		/// <summary>Runs one frame: time advances by a fixed step, Start runs before a behaviour's first Update,
		/// then Update, due Invokes and due Destroys.</summary>
		public static void Frame()
		{
			Time.Advance();
			var behaviours = AllActive().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && b.isActiveAndEnabled) { b.started = true; b.SendMessageSafe("Start"); }
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.isActiveAndEnabled) { b.SendMessageSafe("Update"); }
			}
			foreach (MonoBehaviour.Invocation call in invocations.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				invocations.Remove(call);
				if (call.target != null) { call.target.SendMessageSafe(call.method); }
			}
			foreach (var pair in pendingDestroy.Where(p => p.Key <= Time.time).ToList())
			{
				pendingDestroy.Remove(pair);
				DestroyNow(pair.Value);
			}
			Input.keysDown.Clear();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) { return; }
			if (obj is GameObject go)
			{
				go.transform.SetParentQuiet(null);
				roots.Remove(go);
				foreach (GameObject g in go.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in g.components.Skip(1).Reverse().ToArray()) { g.RemoveComponent(c); }
					g.destroyed = true;
					g.transform.destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				c.gameObject.RemoveComponent(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}
	}

	/// <summary>Unity's serializer: public and [SerializeField] fields, copied for Instantiate.</summary>
	internal static class Serialization
	{
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly) { yield return f; }
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) { return value; }
			if (value is Object o) { return map.TryGetValue(o, out object mapped) ? mapped : o; }
			if (value is Events.UnityEventBase) { return Activator.CreateInstance(value.GetType()); }
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) { copy.SetValue(CopyValue(array.GetValue(i), map), i); }
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) { copy.Add(CopyValue(item, map)); }
				return copy;
			}
			if (value.GetType().IsValueType || !value.GetType().IsSerializable) { return value; }
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
