/*
 * Each test builds the game scene through a Play host and drives it with text commands such as
 * "click path", "key U" and "wait 0.1". It then checks one of three things: the screen text that
 * Do returns (one line per node path, with quoted text after it), lines the run wrote to play.Log,
 * or component fields read directly. Shown and AssertBars read widgets back. Entry assembles a
 * list entry from bare GameObjects, so a component can be initialised without its prefab.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using Xunit;

/// <summary>The components that the scene or other code starts.</summary>
public class ComponentTests
{
	[Fact]
	public void PromotionPanelShowsAtStartPagesRoundAndOpensEachLinkThenCloses()
	{
		var play = new Play();
		AdsPanel panel = UIManager.Instance.GetPanel<AdsPanel>(UConst.AdsPanel_PrefabName);
		Assert.Contains("UIManager/AdsPanel/freePlayButton [button]", play.Screen);
		// seen holds the entry on show at start and after each of five page clicks. With three
		// entries, three rights come back to the first and two lefts step back. So when the first
		// three read A, B, C, the last three read A, C, B.
		var seen = new List<string> { Shown(panel) };
		foreach (string page in new[] { "right", "right", "right", "left", "left" })
		{
			play.Do("click UIManager/AdsPanel/" + page + "Button");
			seen.Add(Shown(panel));
		}
		Assert.Equal(3, seen.Distinct().Count());
		Assert.Equal(new[] { seen[0], seen[2], seen[1] }, seen.Skip(3));

		// Free play on each entry, the panel shown again by the same call the game starts it with.
		var opened = new Dictionary<string, string>();
		foreach (string entry in seen.Distinct())
		{
			// In a cycle of three, at most two right clicks are needed. The bound of three stops
			// the loop if the panel never shows the entry.
			for (int i = 0; i < 3 && Shown(panel) != entry; i++) { play.Do("click UIManager/AdsPanel/rightButton"); }
			// A free-play click closes the panel, so no screen line mentions AdsPanel afterwards.
			Assert.DoesNotContain("AdsPanel", play.Do("click UIManager/AdsPanel/freePlayButton"));
			// The newest OpenURL line in the log is the one this click wrote. Keys of opened are
			// sprite name, a space and the label, as Shown builds them.
			opened[entry] = play.Log.Split('\n').Last(l => l.StartsWith("> OpenURL"));
			panel.ShowAds();
		}
		Assert.Equal("> OpenURL: market://details?id=com.example.othergame", opened["ads_game 免费玩"]);
		Assert.Equal("> OpenURL: http://qq.example/join-group", opened["ads_group 加群"]);
		Assert.Equal("> OpenURL: http://games.example/more-games", opened["ads_web 免费玩"]);
		// The close button also takes the panel off the screen.
		Assert.DoesNotContain("AdsPanel", play.Do("click UIManager/AdsPanel/closeButton"));
	}

	[Fact]
	public void GameListEntryShowsItsGameAndOpensItsStorePage()
	{
		var play = new Play();
		BriveBexItem ours = Entry<BriveBexItem>("ours"), other = Entry<BriveBexItem>("other");
		// An entry whose gameType equals the running game's is labelled Rate Us, any other Free
		// Play. Both still open a store page when clicked, and the log lists the URLs in click
		// order.
		ours.Init(new BriveBexData { name = "Survival", introduce = "Stay alive in the wild.", iconName = "survival", gameType = Main.Instance.gameType });
		other.Init(new BriveBexData { name = "Other", introduce = "Another game.", iconName = "survival", gameType = (EGameType)1 });
		string screen = play.Do("wait 0.1", "click ours/btn", "click other/btn");
		Assert.Contains("ours/name \"Survival\"\nours/introduce \"Stay alive in the wild.\"\nours/btnText \"Rate Us\"", screen);
		Assert.Contains("other/btnText \"Free Play\"", screen);
		// The icon sprite is found by iconName, so "survival" gives a sprite of that name.
		Assert.Equal("survival", ours.icon.sprite.name);
		Assert.Contains("> OpenURL: market://details?id=com.survival.game\n> OpenURL: market://details?id=com.example.othergame\n", play.Log);
	}

	[Fact]
	public void GameListEntryLabelsInChineseAndLogsAGameWithoutAStoreId()
	{
		var play = new Play();
		BriveBexItem ours = Entry<BriveBexItem>("ours"), web = Entry<BriveBexItem>("web");
		// The labels are set during Init, so the language only has to hold around the two Init
		// calls. The finally puts English back for later tests even if Init throws.
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		try
		{
			ours.Init(new BriveBexData { name = "Survival", iconName = "none", gameType = Main.Instance.gameType });
			web.Init(new BriveBexData { name = "Web game", iconName = "none", gameType = (EGameType)2 });
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
		Assert.Equal("评价", ours.btnText.text);
		Assert.Equal("免费玩", web.btnText.text);
		// An iconName with no matching sprite leaves the icon's sprite null rather than failing.
		Assert.Null(web.icon.sprite);
		play.Do("wait 0.1", "click web/btn");
		// A game type with no store id logs the game's name instead of opening a URL.
		Assert.Contains("> no store id for Web game", play.Log);
	}

	[Fact]
	public void BarChartDrawsAHundredBarsAndKeyURefreshesThem()
	{
		var play = new Play();
		CuruePanel chart = Object.FindObjectOfType<CuruePanel>();
		Assert.Contains("CuruePanel/grid/itemObj(Clone)#100/indexText \"100\"", play.Screen);
		AssertBars(chart);
		float[] before = chart.valueList.ToArray();
		play.Do("key U");
		Assert.NotEqual(before, chart.valueList);
		// After key U, value i lies between i and i + 1, e.g. bar 10 holds a value from 10 to 11.
		Assert.All(Enumerable.Range(0, 100), i => Assert.InRange(chart.valueList[i], i, i + 1));
		AssertBars(chart);
	}

	[Fact]
	public void DeveloperKeysGrantItemsLogTheTablesAndShowAnAd()
	{
		var play = Play.NewGame();
		EditorGM gm = Object.FindObjectOfType<EditorGM>();
		// The first key G shows 3 wood at bag slot 4.
		Assert.Contains("bag/gridTsf/uiItem#4/rootObj/nameText \"<color=#ADAD73>Wood</color>\"\nUICtrl/uiRoot/bag/gridTsf/uiItem#4/rootObj/amountText \"3\"", play.Do("key G"));
		gm.isBag = false;
		// With isBag off, a second grant goes outside the bag; GetItemCount with false then
		// reports 6 wood after the two grants of 3.
		play.Do("key G");
		Assert.Equal(6, GameManager.Instance.GetItemCount("wood", false));
		gm.itemId = "wod";
		// An item id that matches no item grants nothing: the count stays 6.
		play.Do("key G");
		Assert.Equal(6, GameManager.Instance.GetItemCount("wood", false));

		// As the asserts below read, C logs the recipes, A the monsters of each dungeon floor, and
		// D shows an interstitial ad.
		play.Do("key C", "key A", "key D");
		Assert.Contains("  Raw meat  Water = Meat soup \n  Wheat  Water = Bread \n", play.Log);
		Assert.Contains("1层 : \n Name:Slime Hp:20  damage:4        ID:slime\n Name:Skeleton", play.Log);
		Assert.Contains("> ad: interstitial shown (Success)", play.Log);
	}

	[Fact]
	public void DeveloperDumpsReportUnknownIdsAndGoOn()
	{
		var play = new Play();
		// An unknown monster id in the first dungeon and an unknown item in the first recipe are
		// each logged. The dump still goes on to the next monster and to the recipe lines.
		DBManager.Instance.GetDungeonDataArray()[0].Mst = "nosuch:1,skeleton:1";
		DBManager.Instance.CookDataDic.First().Value.Add("nosuch");
		play.Do("key A", "key C");
		Assert.Contains("> 怪物不存在nosuch\n> 0层 : \n Name:Skeleton", play.Log);
		Assert.Contains("> Error: 食谱需要 id 不存在nosuch\n>   Raw meat  Water = Meat soup", play.Log);
	}

	[Fact]
	public void JoinQQButtonOpensTheGroupLink()
	{
		var play = new Play();
		play.Do("click JoinQQ/btn");
		Assert.Equal("> OpenURL: http://qq.example/join-group\n", play.Log);
	}

	[Fact]
	public void ScreenAdapterFitsItsTargetsAndTheGridFillsTheCanvas()
	{
		new Play();
		ScreenAdapterManager manager = Object.FindObjectOfType<ScreenAdapterManager>();
		// The three ratios are about 1.778, 2.165 and 1.333, and the device Play sets up needs the
		// safe-area fit.
		Assert.Equal(new[] { 1920f / 1080f, 2436f / 1125f, 1024f / 768f }, new[] { manager.GetStandardRatio(), manager.GetLongRatio(), manager.GetWideRatio() });
		Assert.True(manager.IsNeedFitSafeArea());

		// The first target gets the wide-screen values (its 100x100 canvas is squarer than 4:3), the second the
		// full safe-area values (the device's side margin is the largest).
		RectTransform[] targets = Object.FindObjectOfType<ScriptAdapter>().transform.Cast<RectTransform>().ToArray();
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), targets[0].localScale);
		Assert.Equal(new Vector2(2f, -23f), targets[0].anchoredPosition);
		Assert.Equal(new Vector2(86f, 94f), targets[0].sizeDelta);
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), targets[1].localScale);
		Assert.Equal(new Vector2(20f, 0f), targets[1].anchoredPosition);
		Assert.Equal(new Vector2(44f, 100f), targets[1].sizeDelta);

		// The grid's cell width is the 720-wide canvas less 40.
		Assert.Equal(720f - 40f, Object.FindObjectOfType<GridCellSize>().GetComponent<GridLayoutGroup>().cellSize.x);

		// A portrait 500x1100 canvas is 2.2 long side over short side, past the long ratio: no wide offset.
		manager.uiCanvas.sizeDelta = new Vector2(500f, 1100f);
		Assert.Equal(Vector2.zero, manager.GetMatchingDifPosition(Vector2.zero, Vector2.one));
	}

	[Fact]
	public void TweenActionsReachTheirEndAndFinishStopAndReleaseEndThem()
	{
		var play = new Play();
		Image image = new GameObject("target").AddComponent<Image>();
		RectTransform target = image.rectTransform;
		UIActScale grow = new UIActScale(target, 1f, 2f, 0.5f);
		grow.SetEaseType(EaseType.easeOutQuad);
		// All three tweens act on the same target at once (scale, position and colour), each over
		// 0.5 seconds.
		grow.Play();
		var move = new UIActPosition(target, Vector3.zero, new Vector3(0f, 100f, 0f), 0.5f);
		move.Play();
		var tint = new UIActColor(target, Color.white, Color.red, 0.5f);
		tint.Play();
		Assert.True(grow.IsPlaying && move.IsPlaying && tint.IsPlaying);
		play.Do("wait 0.1");
		// Each tween ends at its to value; easeOutQuad gives t * (2 - t), which is 1 at t = 1,
		// just as linear does.
		Assert.Equal(new Vector3(2f, 2f, 2f), target.localScale);
		Assert.Equal(new Vector3(0f, 100f, 0f), target.localPosition);
		Assert.Equal(Color.red, image.color);
		Assert.True(grow.IsFinished && move.IsFinished && tint.IsFinished);

		var shrink = new UIActScale(target, 2f, 0.5f, 0.5f);
		shrink.Play();
		// Stopped at once, shrink leaves the scale at 2, which is both grow's end and shrink's
		// start. It then reports neither playing nor finished.
		shrink.Stop();
		play.Do("wait 1");
		Assert.Equal(new Vector3(2f, 2f, 2f), target.localScale);
		Assert.False(shrink.IsPlaying || shrink.IsFinished);
		shrink.Release();
		grow.Release();
		// The wait runs frames after Release; afterwards the target carries no uTweenScale,
		// neither grow's nor shrink's.
		play.Do("wait 0.1");
		Assert.Empty(target.gameObject.GetComponents<uTweenScale>());
	}

	[Fact]
	public void ExcelExampleRowsLoadLikeTheDesignTables()
	{
		var sheet = ScriptableObject.CreateInstance<ExcelExample>();
		// A new instance starts with an empty dataArray, not null. FromJsonOverwrite then fills it
		// from ExcelExample.json in the data folder.
		Assert.Empty(sheet.dataArray);
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(SceneBuilder.FindDataDir(), "ExcelExample.json")), sheet);
		Assert.Equal(new[] { 1, 2 }, sheet.dataArray.Select(r => r.Id));
		Assert.Equal(new[] { "Slime", "Dragon" }, sheet.dataArray.Select(r => r.Name));
		Assert.Equal(new[] { 1.5f, 9f }, sheet.dataArray.Select(r => r.Strength));
		// DIFFICULTY is an enum, and the two rows hold its values 0 and 2.
		Assert.Equal(new[] { 0, 2 }, sheet.dataArray.Select(r => (int)r.DIFFICULTY));
	}

	/// <summary>The promotion entry on show: its image and the free-play label.</summary>
	static string Shown(AdsPanel panel)
	{
		// Sprite name and label together tell the three entries apart, e.g. "ads_group 加群".
		return panel.background.GetComponent<Image>().sprite.name + " " + panel.freeButtonText.text;
	}

	static void AssertBars(CuruePanel chart)
	{
		CurueItem[] bars = chart.grid.GetComponentsInChildren<CurueItem>();
		Assert.Equal(100, bars.Length);
		// Each bar's height is its value times chart.times, which stays 2; e.g. a value of 30.5
		// gives a bar 61 high.
		Assert.Equal(chart.valueList.Select(v => v * chart.times), bars.Select(b => b.barImage.rectTransform.sizeDelta.y));
		Assert.Equal(2f, chart.times);
	}

	/// <summary>A list entry as its prefab would be: each widget field on a child named after it.</summary>
	static T Entry<T>(string name) where T : Component
	{
		T entry = new GameObject(name).AddComponent<T>();
		// Only serialized fields of a Component type get a widget. For each one, a child named
		// after the field gets a component of the field's type, which is set on the field by
		// reflection, so references the prefab would hold are filled.
		foreach (var f in SerializedFields.Of(typeof(T)).Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
		{
			var widget = new GameObject(f.Name);
			// Passing false keeps the widget's local position, rotation and scale as they are
			// under the new parent.
			widget.transform.SetParent(entry.transform, false);
			f.SetValue(entry, widget.AddComponent(f.FieldType));
		}
		return entry;
	}
}
