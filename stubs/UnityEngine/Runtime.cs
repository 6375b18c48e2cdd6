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
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Log("Exception: " + e); }
	}

	/// <summary>Game time: a fixed step a frame and no wall clock, so runs repeat.</summary>
	public static class Time
	{
		public const float Step = 0.05f;
		public static float time { get; private set; }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float unscaledDeltaTime { get { return Step; } }
		public static float realtimeSinceStartup { get { return frameCount * Step; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance() { frameCount++; time += deltaTime; }
		internal static void Reset() { time = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>Keys the host was given: down for the one frame that follows.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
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
						? JObject.Parse(File.ReadAllText(FilePath)).Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>() : p.Value.Type == JTokenType.Float ? (object)p.Value.Value<float>() : p.Value.Value<string>())
						: new Dictionary<string, object>();
				}
				return values;
			}
		}

		/// <summary>Forgets what is in memory, so the next read loads the file again (a new start).</summary>
		public static void Reload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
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
		public Texture2D texture;
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Loads what a game keeps under Resources, from the folder Resources under Application.dataPath.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) { return null; }
			string n = Path.GetFileNameWithoutExtension(file);
			if (type.IsAssignableFrom(typeof(Sprite)) && file.EndsWith(".png"))
			{
				byte[] png = File.ReadAllBytes(file);
				int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
				int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				var tex = new Texture2D { width = w, height = h, name = n };
				return new Sprite { name = n, texture = tex, rect = new Rect(0f, 0f, w, h) };
			}
			if (type.IsAssignableFrom(typeof(TextAsset))) { return new TextAsset(File.ReadAllText(file)) { name = n }; }
			if (typeof(ScriptableObject).IsAssignableFrom(type) && file.EndsWith(".json"))
			{
				ScriptableObject so = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
				so.name = n;
				return so;
			}
			return null;
		}
	}

	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum RuntimePlatform { WindowsPlayer = 2, LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

	public static class Application
	{
		/// <summary>The folder of the game's data (Resources below it); the host sets it.</summary>
		public static string dataPath = "data";
		public static string persistentDataPath { get { return dataPath; } }
		public static string identifier = "com.survival.game";
		public static string version = "1.0";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { PlayerPrefs.Save(); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
		public static string deviceUniqueIdentifier = "0";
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

		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
		public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, settings); }
		public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; public int order; }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
}
