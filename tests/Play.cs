using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh save file, and plays it by the host's commands.</summary>
public class Play
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "survival-tests", Path.GetRandomFileName() + ".json");

	public Play() { Start(); }

	/// <summary>A (re)start: the scene is built anew and PlayerPrefs are read back from the save file.</summary>
	public void Start()
	{
		PlayerPrefs.FilePath = PrefsFile;
		PlayerPrefs.Reload();
		UnityEngine.Random.InitState(1);
		SceneBuilder.Build(SceneBuilder.FindDataDir());
		Shell.Settle();
		Shell.ResetLog();
	}

	/// <summary>Runs host commands; returns the screen after the last, and fails on any exception the game logged.</summary>
	public string Do(params string[] commands)
	{
		foreach (string command in commands) { Shell.Run(command); }
		string log = Shell.NewLog();
		Assert.DoesNotContain("Exception:", log);
		Log += log;
		return Shell.Screen();
	}

	public string Log = string.Empty;
	public string Screen { get { return Shell.Screen(); } }

	/// <summary>The path of the first thing on screen whose path ends with the given tail.</summary>
	public string PathOf(string tail) { return Shell.Paths().Select(p => p.Key).First(p => p.EndsWith(tail)); }

	/// <summary>Skips the guide quest to the home screen, as a new player does.</summary>
	public string Home() { return Do("click UICtrl/uiRoot/quest/uiQuestRoot/act2Btn"); }
}
