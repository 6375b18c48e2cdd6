/*
 * Drives the game from text commands. Run parses a command and acts on the scene through Click,
 * Set, Input or Wait, then Settle runs frames until the effects have played out. Screen and Find
 * both walk the same active-object paths, so a path for click or set must match one Screen
 * printed. NewLog and ResetLog share the logShown counter, so each log line is printed once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The engine's part at run time: runs frames, shows the screen as lines of object paths and what they show,
	/// and carries out the player's commands (click, set, key, wait).
	/// </summary>
	public static class Shell
	{
		/// <summary>At most this many frames (game seconds / Time.Step) are run after a command.</summary>
		public const int MaxFrames = 20000;
		/// <summary>
		/// Index in Debug.Lines of the first line NewLog has not yet returned.
		/// </summary>
		static int logShown;

		/// <summary>Runs frames until no Invoke, Destroy or one-way tween is waiting: at least one second, at most MaxFrames.</summary>
		public static void Settle()
		{
			// The first 20 frames always run, even with nothing pending. The MaxFrames cap ends
			// the loop even while work remains, so a command cannot run forever.
			for (int i = 0; i < MaxFrames && (i < 20 || Scene.HasPendingWork || Tweening()); i++) { Scene.Frame(); }
		}

		static bool Tweening()
		{
			// Only tweens on objects active in the hierarchy count. Looping tweens are left out
			// because they never finish.
			return Scene.All().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<uTools.uTweener>()).Any(t => t.enabled && t.IsPlaying && t.loopStyle == uTools.LoopStyle.Once);
		}

		public static void Wait(float seconds)
		{
			// The frame count rounds up, so a wait of 2.5 steps runs 3 frames; zero or negative
			// seconds run none.
			for (int i = 0; i < Mathf.CeilToInt(seconds / Time.Step); i++) { Scene.Frame(); }
		}

		/// <summary>Each active object's path; "#n" counts siblings that share a name, from 1.</summary>
		public static IEnumerable<KeyValuePair<string, GameObject>> Paths()
		{
			// Inactive roots are skipped here and inactive children in Named, so a hidden object
			// and everything under it have no path.
			foreach (var pair in Named(Scene.Roots.Where(g => g.activeSelf).ToList(), string.Empty))
			{
				yield return pair;
			}
		}

		static IEnumerable<KeyValuePair<string, GameObject>> Named(IList<GameObject> siblings, string prefix)
		{
			var seen = new Dictionary<string, int>();
			foreach (GameObject go in siblings)
			{
				// Counting happens before the active check, so hidden siblings still use up
				// numbers: if the first of two siblings named Item is hidden, the visible one is
				// Item#2.
				seen[go.name] = seen.TryGetValue(go.name, out int n) ? n + 1 : 1;
				bool shared = siblings.Count(s => s.name == go.name) > 1;
				if (!go.activeSelf) { continue; }
				string path = prefix + go.name + (shared ? "#" + seen[go.name] : string.Empty);
				yield return new KeyValuePair<string, GameObject>(path, go);
				List<GameObject> children = go.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
				foreach (var pair in Named(children, path + "/")) { yield return pair; }
			}
		}

		public static GameObject Find(string path)
		{
			// All paths are rebuilt on every call, and the first exact match wins.
			return Paths().Where(p => p.Key == path).Select(p => p.Value).FirstOrDefault();
		}

		/// <summary>One line for each thing on screen that shows something.</summary>
		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (var pair in Paths())
			{
				foreach (Component c in pair.Value.GetComponents<Component>())
				{
					string shown = Show(c);
					if (shown != null) { sb.Append(pair.Key).Append(' ').Append(shown).Append('\n'); }
				}
			}
			return sb.ToString();
		}

		static string Show(Component c)
		{
			switch (c)
			{
				// Empty texts are left out, and newlines are escaped so each shown item stays on
				// one output line.
				case Text t: return string.IsNullOrEmpty(t.text) ? null : "\"" + t.text.Replace("\n", "\\n") + "\"";
				case Button b: return b.interactable ? "[button]" : "[button, disabled]";
				case Toggle t: return t.isOn ? "[toggle on]" : "[toggle off]";
				case Slider s: return string.Format(CultureInfo.InvariantCulture, "[slider {0} of {1}..{2}]", s.value, s.minValue, s.maxValue);
				case Dropdown d: return "[dropdown " + d.value + ": " + string.Join(" | ", d.options.Select(o => o.text)) + "]";
				case InputField i: return "[input \"" + i.text + "\"]";
				// An Image is shown only when it is Filled or partly filled; plain images give no
				// line.
				case Image img: return img.type == Image.Type.Filled || img.fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, "[fill {0:0.00}]", img.fillAmount) : null;
				default: return null;
			}
		}

		/// <summary>The log lines written since the last call.</summary>
		public static string NewLog()
		{
			var sb = new StringBuilder();
			// logShown moves past each line as it is appended, so the next call starts after them.
			for (; logShown < UnityEngine.Debug.Lines.Count; logShown++) { sb.Append("> ").Append(UnityEngine.Debug.Lines[logShown]).Append('\n'); }
			return sb.ToString();
		}

		/// <summary>
		/// Marks every line written so far as already shown.
		/// </summary>
		public static void ResetLog() { logShown = UnityEngine.Debug.Lines.Count; }

		/// <summary>Carries out one command; returns false for quit, throws with a reason the player can read.</summary>
		public static bool Run(string line)
		{
			// Splitting into at most three parts keeps spaces inside a set value: "set Panel/Name
			// my hero" gives the value "my hero".
			string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) { return true; }
			switch (parts[0])
			{
				case "quit":
					PlayerPrefs.Save();
					return false;
				case "click":
					Click(Need(parts, 2));
					break;
				case "set":
					Set(Need(parts, 2), parts.Length > 2 ? parts[2] : string.Empty);
					break;
				case "key":
					// The key name is matched without regard to case, and one frame runs so the
					// game sees the press.
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Need(parts, 2), true));
					Scene.Frame();
					break;
				case "wait":
					Wait(float.Parse(Need(parts, 2), CultureInfo.InvariantCulture));
					break;
				default:
					throw new ArgumentException("unknown command: " + parts[0] + " (click PATH, set PATH VALUE, key KEY, wait SECONDS, quit)");
			}
			// Every command except quit runs frames afterward, so its effects appear on the next
			// printed screen.
			Settle();
			return true;
		}

		static string Need(string[] parts, int count)
		{
			// count is how many parts are needed, so 2 means the command plus one argument.
			if (parts.Length < count) { throw new ArgumentException(parts[0] + " needs a path or value"); }
			return parts[1];
		}

		public static void Click(string path)
		{
			GameObject go = Find(path) ?? throw new ArgumentException("nothing on screen at " + path);
			Button button = go.GetComponent<Button>();
			Toggle toggle = go.GetComponent<Toggle>();
			// When an object has both, the Button is pressed.
			if (button != null) { button.Press(); }
			else if (toggle != null) { toggle.Press(); }
			else { throw new ArgumentException("no button at " + path); }
		}

		public static void Set(string path, string value)
		{
			GameObject go = Find(path) ?? throw new ArgumentException("nothing on screen at " + path);
			// Any value other than these three switches the toggle off.
			if (go.GetComponent<Toggle>() is Toggle t) { t.isOn = value == "on" || value == "true" || value == "1"; }
			else if (go.GetComponent<Slider>() is Slider s) { s.value = float.Parse(value, CultureInfo.InvariantCulture); }
			else if (go.GetComponent<Dropdown>() is Dropdown d)
			{
				int index = d.options.FindIndex(o => o.text == value);
				// Option text is tried before an index: with options Easy and Hard, "Hard" selects
				// 1 and "0" selects 0.
				d.value = index >= 0 ? index : int.Parse(value);
			}
			else if (go.GetComponent<InputField>() is InputField i) { i.text = value; }
			else { throw new ArgumentException("nothing to set at " + path); }
		}
	}
}
