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

	public const string GoHome = "click UICtrl/uiRoot/place/uiPlaceRoot/goHomeBtn";

	/// <summary>A new game at home, with these places open.</summary>
	public static Play NewGame(params string[] places)
	{
		var play = new Play();
		play.Home();
		foreach (string place in places) { GameManager.Instance.AddNewPlace(place); }
		return play;
	}

	/// <summary>The path of the thing (row, cell) owning the first line on screen under prefix that shows text.</summary>
	public string Row(string text, string prefix = "")
	{
		string line = Screen.Split('\n').First(l => l.StartsWith(prefix) && l.Contains(text));
		string path = line.Substring(0, line.IndexOf(' '));
		return path.Substring(0, path.LastIndexOf('/'));
	}

	/// <summary>Clicks the button of the row (or list entry, cell) under prefix that shows the text.</summary>
	public string Click(string text, string button = "actBtn", string prefix = "")
	{
		return Do(("click " + Row(text, prefix) + "/" + button).Replace("/rootObj/", "/").Replace("/" + button + "/" + button, "/" + button));
	}

	/// <summary>Clicks the bag cell of this item.</summary>
	public string Tap(string item) { return Click(">" + item + "</color>", "itemBtn", "UICtrl/uiRoot/bag/"); }

	/// <summary>Goes out from home to the place of that name.</summary>
	public string GoTo(string place)
	{
		Do("click UICtrl/uiRoot/building/goBtn");
		return Click("nameText \"" + place, "goBtn", "UICtrl/uiRoot/placeList/");
	}

	/// <summary>Strikes with the first weapon until the battle is over.</summary>
	public string Fight()
	{
		for (int i = 0; i < 30 && Screen.Contains("UICtrl/uiRoot/battle/uiBattleRoot/self"); i++) { Do("click UICtrl/uiRoot/battle/uiBattleRoot/weapon1/actionBtn"); }
		return Screen;
	}

	/// <summary>Builds this building from the build cell.</summary>
	public string Build(string building)
	{
		Do("click UICtrl/uiRoot/building/gridTsf/build/itemBtn");
		return Click("\"" + building + "\"", "btn", "UICtrl/uiRoot/build/");
	}
}
