// Stand-in for the Unity engine (UnityEngine.dll): only the members the game calls, behaving as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>The console: every line is kept in order, so the host can show what is new.</summary>
	public static class Debug
	{
		public static readonly List<string> Lines = new List<string>();
		public static void Log(object message) { Lines.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Log("Exception: " + e); }
	}

	/// <summary>Game time: a fixed step a frame and no wall clock, so runs repeat.</summary>
	public static class Time
	{
		public const float Step = 0.05f;
		public static float time { get; private set; }
		public static float deltaTime { get { return Step; } }
		internal static void Advance() { time += deltaTime; }
		internal static void Reset() { time = 0f; }
	}

	public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>Keys the host was given: down for the one frame that follows.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	/// <summary>Kept in memory and written to a file on Save, as Unity does on quit; read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		/// <summary>Where the prefs are kept; a setting of the host.</summary>
		public static string FilePath;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = FilePath != null && File.Exists(FilePath)
						? JObject.Parse(File.ReadAllText(FilePath)).Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>() : p.Value.Value<string>())
						: new Dictionary<string, object>();
				}
				return values;
			}
		}

		/// <summary>Forgets what is in memory, so the next read loads the file again (a new start).</summary>
		public static void Reload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			if (FilePath == null) { return; }
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	/// <summary>Loads what a game keeps under Resources, from the folder Resources under Application.dataPath.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) { return null; }
			string n = Path.GetFileNameWithoutExtension(file);
			if (typeof(T).IsAssignableFrom(typeof(Sprite)) && file.EndsWith(".png"))
			{
				byte[] png = File.ReadAllBytes(file);
				int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
				int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				return new Sprite { name = n, rect = new Rect(0f, 0f, w, h) } as T;
			}
			return null;
		}
	}

	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

	public static class Application
	{
		/// <summary>The folder of the game's data (Resources below it); the host sets it.</summary>
		public static string dataPath = "data";
		public static string identifier = "com.survival.game";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, Landscape = 3 }

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
	}

	/// <summary>Unity's JSON: public and [SerializeField] fields (no properties), enums as numbers.</summary>
	public static class JsonUtility
	{
		sealed class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return Serialization.SerializedFields(objectType).Cast<MemberInfo>().ToList();
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				return p;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, settings); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
