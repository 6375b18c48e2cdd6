using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// Builds the scene the code implies, as the editor would have saved it: one root object per scene component
	/// (data/Scene.json), every inspector field filled by one routine. A Component or GameObject field gets a child
	/// object named after the field (a panel's widgets go under its root object, which starts hidden); a field whose
	/// type is a scene root points at that root; prefab fields are templates under an inactive holder; a
	/// ScriptableObject field, or a component with a data/TYPE.json, takes its values from that file. Scene.json may put a
	/// field's object under another field's ("parents"), start it hidden ("hidden") or give it a ToggleGroup ("toggleGroups").
	/// </summary>
	public static class SceneBuilder
	{
		static string dataDir;
		static JObject scene;
		static readonly Dictionary<Type, Component> roots = new Dictionary<Type, Component>();
		static readonly Dictionary<string, JObject> dataCache = new Dictionary<string, JObject>();
		static readonly List<Component> filling = new List<Component>();
		static GameObject prefabHolder;

		/// <summary>The data folder: the nearest folder named data above the working directory or the program.</summary>
		public static string FindDataDir()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "data");
					if (File.Exists(Path.Combine(candidate, "Scene.json"))) { return candidate; }
				}
			}
			throw new DirectoryNotFoundException("data/Scene.json not found above " + Directory.GetCurrentDirectory());
		}

		/// <summary>Clears the engine, builds the scene and loads it: Awake and OnEnable run, Start waits for the first frame.</summary>
		public static void Build(string data)
		{
			Scene.Reset();
			roots.Clear();
			dataCache.Clear();
			dataDir = data;
			Application.dataPath = data;
			scene = JObject.Parse(File.ReadAllText(Path.Combine(data, "Scene.json")));
			Assembly game = typeof(GameManager).Assembly;
			var rootObjects = new List<GameObject>();
			foreach (string typeName in scene["roots"].Values<string>())
			{
				var go = new GameObject(typeName);
				go.SetActive(false);
				roots[game.GetType(typeName, true)] = go.AddComponent(game.GetType(typeName, true));
				rootObjects.Add(go);
			}
			prefabHolder = new GameObject("Prefabs");
			prefabHolder.SetActive(false);
			foreach (Component root in roots.Values.ToList())
			{
				Fill(root, root.gameObject, Data(root.GetType().Name));
				if (scene["children"]?[root.GetType().Name] is JObject children)
				{
					foreach (JProperty child in children.Properties())
					{
						var go = new GameObject(child.Name);
						go.transform.SetParent(root.transform, false);
						go.SetActive(false);
						Component c = go.AddComponent(game.GetType((string)child.Value, true));
						Fill(c, go, Data(c.GetType().Name));
					}
				}
			}
			Scene.Activate(rootObjects);
		}

		static JObject Data(string typeName)
		{
			if (!dataCache.TryGetValue(typeName, out JObject json))
			{
				string file = Path.Combine(dataDir, typeName + ".json");
				json = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : null;
				dataCache[typeName] = json;
			}
			return json;
		}

		static bool IsSceneObject(Type t) { return typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t); }

		/// <summary>A GameObject field named ...Root, or a field uiRoot: a part the code shows itself.</summary>
		static bool IsRoot(FieldInfo f) { return f.Name == "uiRoot" || (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Root")); }

		static void Fill(object target, GameObject owner, JObject json)
		{
			if (target is Component c) { filling.Add(c); }
			List<FieldInfo> fields = SerializedFields.Of(target.GetType()).ToList();
			List<FieldInfo> rootFields = fields.Where(IsRoot).ToList();
			FieldInfo main = rootFields.FirstOrDefault(f => f.Name.StartsWith("ui")) ?? rootFields.LastOrDefault();
			GameObject holder = owner;
			if (main != null)
			{
				Object made = Make(main.FieldType, main.Name, owner, json?[main.Name] as JObject, target.GetType().Name);
				main.SetValue(target, made);
				holder = made is Component mc ? mc.gameObject : (GameObject)made;
			}
			Dictionary<string, string> parents = Parents(target.GetType(), fields);
			var under = new HashSet<string>(parents.Values);
			foreach (FieldInfo f in fields.Where(f => f != main).OrderBy(f => under.Contains(f.Name) ? 0 : 1))
			{
				JToken value = json?[f.Name];
				Type t = f.FieldType;
				Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
				if (f.IsDefined(typeof(HideInInspector), true)) { continue; }
				// A toggle joins the ToggleGroup its parent holds (Scene.json "toggleGroups"), else it has none, as in Unity.
				if (t == typeof(UnityEngine.UI.ToggleGroup)) { ((UnityEngine.UI.Toggle)target).group = owner.transform.parent.GetComponent<UnityEngine.UI.ToggleGroup>(); continue; }
				GameObject at = Under(target, fields, parents, f.Name, holder);
				if (IsSceneObject(t) || typeof(ScriptableObject).IsAssignableFrom(t))
				{
					if (f.GetValue(target) as Object == null) { f.SetValue(target, Make(t, f.Name, at, value as JObject, target.GetType().Name)); }
				}
				else if (element != null && IsSceneObject(element))
				{
					var items = (value as JArray ?? new JArray()).Select(v => Make(element, f.Name, at, v as JObject, target.GetType().Name)).ToList();
					IList list = t.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < items.Count; i++) { if (t.IsArray) { list[i] = items[i]; } else { list.Add(items[i]); } }
					f.SetValue(target, list);
				}
				else if (value == null && element != null && f.GetValue(target) == null)
				{
					f.SetValue(target, t.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(t));
				}
				else if (value == null && f.GetValue(target) == null && t.IsClass && t.IsSerializable && !t.IsGenericType && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t))
				{
					// Unity creates a serializable class field itself; its scene objects go under an object named after the field.
					object v = Activator.CreateInstance(t, true);
					f.SetValue(target, v);
					var part = new GameObject(f.Name);
					part.transform.SetParent(at.transform, false);
					FillNested(v, part, new JObject());
				}
				else if (value != null)
				{
					object v = JsonUtility.FromJson(value.ToString(Newtonsoft.Json.Formatting.None), t);
					f.SetValue(target, v);
					FillNested(v, at, value);
				}
			}
			if (target is Component done) { filling.Remove(done); }
		}

		/// <summary>Scene objects inside plain serialized values (say a list of adapter settings) are filled too.</summary>
		static void FillNested(object value, GameObject holder, JToken json)
		{
			if (value is IList list && json is JArray array)
			{
				for (int i = 0; i < list.Count && i < array.Count; i++) { FillNested(list[i], holder, array[i]); }
			}
			else if (value != null && json is JObject obj && !value.GetType().IsPrimitive && !(value is string) && value.GetType().IsClass)
			{
				List<FieldInfo> fields = SerializedFields.Of(value.GetType()).Where(f => IsSceneObject(f.FieldType) && !f.IsDefined(typeof(HideInInspector), true)).ToList();
				Dictionary<string, string> parents = Parents(value.GetType(), fields);
				foreach (FieldInfo f in fields.OrderBy(f => parents.ContainsValue(f.Name) ? 0 : 1))
				{
					if (f.GetValue(value) as Object == null) { f.SetValue(value, Make(f.FieldType, f.Name, Under(value, fields, parents, f.Name, holder), obj[f.Name] as JObject, value.GetType().Name)); }
				}
			}
		}

		/// <summary>
		/// Which field's object each field's object goes under: Scene.json "parents" for the type, and a label (xText or
		/// xBtnText) under its button or toggle (x or xBtn, in any case), as uGUI's hold their text; those are made first.
		/// </summary>
		static Dictionary<string, string> Parents(Type type, List<FieldInfo> fields)
		{
			var parents = (scene["parents"]?[type.Name] as JObject ?? new JObject()).Properties().ToDictionary(p => p.Name, p => (string)p.Value);
			foreach (FieldInfo label in fields.Where(f => f.Name.EndsWith("Text") && !parents.ContainsKey(f.Name)))
			{
				FieldInfo button = fields.FirstOrDefault(b => string.Equals(Stem(b.Name), Stem(label.Name), StringComparison.OrdinalIgnoreCase) && typeof(UnityEngine.UI.Selectable).IsAssignableFrom(b.FieldType));
				if (button != null) { parents[label.Name] = button.Name; }
			}
			return parents;
		}

		static string Stem(string name) { return Regex.Replace(name, "(Btn)?(Text)?$", string.Empty); }

		/// <summary>The object a field's object goes under: the one of the field that Parents names, else the holder.</summary>
		static GameObject Under(object target, List<FieldInfo> fields, Dictionary<string, string> parents, string name, GameObject holder)
		{
			if (!parents.ContainsKey(name)) { return holder; }
			object at = fields.First(p => p.Name == parents[name]).GetValue(target);
			return at as GameObject ?? ((Component)at).gameObject;
		}

		static Object Make(Type t, string name, GameObject parent, JObject json, string ownerType)
		{
			Component root = roots.Values.FirstOrDefault(t.IsInstanceOfType);
			if (root != null) { return root; }
			Component enclosing = filling.LastOrDefault(t.IsInstanceOfType);
			if (enclosing != null) { return enclosing; }
			if (typeof(ScriptableObject).IsAssignableFrom(t))
			{
				ScriptableObject asset = ScriptableObject.CreateInstance(t);
				JObject values = Data(t.Name);
				if (values != null) { JsonUtility.FromJsonOverwrite(values.ToString(), asset); }
				return asset;
			}
			if (!IsSceneObject(t)) { return null; }
			JToken prefabSpec = scene["prefabs"]?[ownerType + "." + name];
			var go = new GameObject(name);
			go.transform.SetParent(prefabSpec != null ? prefabHolder.transform : parent.transform, false);
			Type componentType = t == typeof(GameObject) ? (string.IsNullOrEmpty((string)prefabSpec) ? null : typeof(GameManager).Assembly.GetType((string)prefabSpec, true)) : t;
			if (prefabSpec == null && (name == "uiRoot" || (t == typeof(GameObject) && name.EndsWith("Root")) || Listed("hidden", ownerType + "." + name))) { go.SetActive(false); }
			if (Listed("toggleGroups", ownerType + "." + name)) { go.AddComponent<UnityEngine.UI.ToggleGroup>(); }
			if (componentType == null) { return go; }
			if (typeof(Transform).IsAssignableFrom(componentType)) { return go.transform; }
			Component made = go.GetComponent(componentType) ?? go.AddComponent(componentType);
			JObject data = Data(componentType.Name);
			if (json != null) { data = data == null ? json : Merge(data, json); }
			Fill(made, go, data);
			return t == typeof(GameObject) ? (Object)go : made;
		}

		/// <summary>Scene.json "hidden": objects that start hidden; "toggleGroups": objects holding the ToggleGroup of the toggles under them.</summary>
		static bool Listed(string key, string ownerField) { return scene[key]?.Values<string>().Contains(ownerField) == true; }

		static JObject Merge(JObject a, JObject b)
		{
			var merged = (JObject)a.DeepClone();
			merged.Merge(b);
			return merged;
		}
	}
}
