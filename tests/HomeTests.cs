/*
 * Plays the home game end to end, starting from Play.NewGame or from Saved. Saved writes save
 * parts into PlayerPrefs under "save:TestSave" plus the part name and starts the game so it loads
 * them. Each test then drives the game with clicks, slider sets and quits, and checks the screen
 * text, the tips in the log or GameManager's player data. The string constants build node paths
 * under the home UI root. Part cuts the screen down to chosen panels for comparing before and
 * after a reload, and Gather runs a whole trip to the camp and back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Saving, time, death and the home base, played through the host's scene from a new game or a saved one.</summary>
public class HomeTests
{
	/// <summary>
	/// Prefixes of the node paths the screen text lists; every one starts under the home UI root.
	/// </summary>
	const string Ui = "UICtrl/uiRoot/", Bag = Ui + "bag/gridTsf/", Detial = Ui + "detial/", Menu = Ui + "building/";
	const string Place = Ui + "place/uiPlaceRoot/", Res = Ui + "placeResource/uiPlaceResourceRoot/";
	const string Box = Ui + "bigBox/bigBoxRoot/", Bed = Ui + "bed/bedRoot/", Equip = Ui + "equip/uiEquipRoot/";

	/// <summary>The screen lines under the given parts of the home screen.</summary>
	static string Part(string screen, params string[] parts)
	{
		// Keeps only lines that start with the root plus one of the parts, in screen order. E.g.
		// "season/" keeps every UICtrl/uiRoot/season/... line.
		return string.Join("\n", screen.Split('\n').Where(l => parts.Any(p => l.StartsWith(Ui + p))));
	}

	/// <summary>Goes to the camp, works one resource row the given number of times, takes all and comes home.</summary>
	static void Gather(Play play, string resource, int times)
	{
		// Leaves home and picks the first place in the list, which is the camp.
		play.Do("click " + Menu + "goBtn", "click " + Ui + "placeList/uiPlaceRoot/gridTsf/placeListItem/goBtn");
		// The first work click is the act button on the row whose quoted name matches, found by
		// play.Row under the place panel. The remaining times - 1 clicks repeat the action button,
		// e.g. times 3 gives one actBtn and two actionBtn clicks. times must be at least 1, since
		// Enumerable.Repeat throws on a negative count.
		var commands = Enumerable.Repeat("click " + Res + "actionBtn", times - 1).Prepend("click " + play.Row("\"" + resource + "\"", Place) + "/actBtn");
		// Takes everything gathered, closes the resource view and walks home.
		play.Do(commands.Concat(new[] { "click " + Res + "getAllBtn", "click " + Res + "backBtn", "click " + Place + "goHomeBtn" }).ToArray());
	}

	/// <summary>A saved game holding the given save parts (e.g. "bag", "axe:1,"), loaded as the game loads it.</summary>
	static Play Saved(params string[] parts)
	{
		var play = new Play();
		// The event list is written first, so an "event" pair in parts replaces this default.
		PlayerPrefs.SetString("save:TestSaveevent", "guide,");
		// parts come as name, value pairs; an odd count throws IndexOutOfRangeException on the
		// missing value.
		for (int i = 0; i < parts.Length; i += 2) { PlayerPrefs.SetString("save:TestSave" + parts[i], parts[i + 1]); }
		PlayerPrefs.Save();
		// Start runs after the save is written, so the game loads these parts the way it loads any
		// save.
		play.Start();
		return play;
	}

	[Fact]
	public void SaveOnGoingOutAndLoadTheSameGame()
	{
		var play = Play.NewGame();
		// Seven trips' worth of wood is enough for both the workbench and the big box.
		Gather(play, "Trees", 7);
		play.Build("Workbench");
		play.Build("Big box");
		play.Do("click " + Menu + "gridTsf/bigBox/itemBtn", "click " + Bag + "uiItem#4/itemBtn", "click " + Box + "backBtn");
		// Going out saves the game, as the tip shows. The snapshot is taken after coming back
		// through the place list's back button.
		string home = Part(play.Do("click " + Menu + "goBtn", "click " + Ui + "placeList/uiPlaceRoot/backBtn"), "playerState/", "season/", "building/gridTsf/");
		Assert.Contains("tip: Game saved.", play.Log);

		play.Do("quit");
		play.Start();
		// After quit and a fresh Start, the state, season and building panels read exactly as
		// before.
		Assert.Equal(home, Part(play.Screen, "playerState/", "season/", "building/gridTsf/"));
		Assert.Contains("gridTsf/bigBox/nameText \"Big box\"", home);
		Assert.Contains("timeText \"Day 1, Evening\"", home);
		// The wood put into the box before the save is still its first stack.
		Assert.Contains(Box + "gridTsf/uiItem#1/rootObj/nameText \"<color=#ADAD73>Wood</color>\"", play.Do("click " + Menu + "gridTsf/bigBox/itemBtn"));
		Assert.Contains("workshopNews", GameManager.Instance.PlayerData.eventList);
	}

	[Fact]
	public void ASaveUnderADecimalCommaLocaleLoadsTheSameHourAndStates()
	{
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma while these save strings use a point. The hour and
		// the states must still read 12.5 and 60.5, both on the first load and after a save and
		// reload under that culture.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			// In "time" the first field is the day and the second the hour; here that is day 1,
			// hour 12.5.
			var play = Saved("time", "1,12.5,0", "playrestate", "temp:0,full:60.5,moist:100,hp:100,ps:100,san:100,");
			Assert.Equal(12.5f, GameManager.Instance.hour);
			play.Do("click " + Menu + "settingBtn", "click " + Ui + "setting/uiSettingRoot/saveBtn", "quit");
			play.Start();
			Assert.Equal("spring", GameManager.Instance.curSeason);
			Assert.Equal(12.5f, GameManager.Instance.hour);
			Assert.Equal(60.5f, GameManager.Instance.PlayerData.playerStateAmountDic["full"]);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TimedActionsPassTimeAndSpendFoodAndWater()
	{
		var play = Play.NewGame();
		Gather(play, "Trees", 3);
		string screen = play.Screen;
		// Three actions at the camp leave food and water at 95 and stamina at 85, and bring the
		// clock to noon.
		Assert.Contains("fullItem/amountText \"95\"", screen);
		Assert.Contains("moistItem/amountText \"95\"", screen);
		Assert.Contains("psItem/amountText \"85\"", screen);
		Assert.Contains("timeText \"Day 1, Noon\"", screen);

		// Building also takes time: the clock moves to afternoon and food drops from 95 to 93.
		screen = play.Build("Bed");
		Assert.Contains("--------------------show time", play.Log);
		Assert.Contains("fullItem/amountText \"93\"", screen);
		Assert.Contains("timeText \"Day 1, Afternoon\"", screen);
	}

	[Fact]
	public void SleepCoolsOnlyToTheTargetAndAnHourOfNightAwayCostsThreeSanity()
	{
		// The saved body temperature is 4, and sleeping 10 hours from hour 12.5 ends at 22.5, a
		// night hour.
		var play = Saved("building", "build:0,sleepPlace:0,", "time", "1,12.5,0", "playrestate", "temp:4,full:60,moist:60,hp:50,ps:100,san:50,");
		play.Do("click " + Menu + "gridTsf/sleepPlace/itemBtn", "set " + Bed + "sleepRoot/timeSlider 10", "click " + Bed + "sleepRoot/sleepBtn", "click " + Bed + "backBtn");
		var states = GameManager.Instance.PlayerData.playerStateAmountDic;
		// Sleep lowers the temperature only to 3, not further.
		Assert.Equal(3, states["temp"]);
		float san = states["san"];
		play.Do("click " + Menu + "goBtn", "click " + Ui + "placeList/uiPlaceRoot/gridTsf/placeListItem/goBtn");
		// The trip out at night costs about 3 sanity; the range allows for float rounding.
		Assert.InRange(san - states["san"], 2.9f, 3.1f);
	}

	[Fact]
	public void WinterDaysAreColdAndSummerDaysWarm()
	{
		Saved("time", "52,12,0");
		Assert.Equal("winter", GameManager.Instance.curSeason);
		// GetEnviromentTempp takes a day number: day 52 is between -50 and -40, day 22 between 40
		// and 50.
		Assert.InRange(GameManager.Instance.GetEnviromentTempp(52), -50, -40);
		Assert.InRange(GameManager.Instance.GetEnviromentTempp(22), 40, 50);
	}

	[Fact]
	public void DayEndRegrowsTheCampAndBringsTradeOffers()
	{
		var play = Saved("building", "build:0,sleepPlace:0,", "placecamp", "camp_tree:10,camp_pond:15,camp_quarry:10,-rabbit:5,wolf:2,-wood:10,-old");
		// Sleeping 24 hours from the saved game's start ends the first day.
		play.Do("click " + Menu + "gridTsf/sleepPlace/itemBtn", "set " + Bed + "sleepRoot/timeSlider 24", "click " + Bed + "sleepRoot/sleepBtn");
		Assert.Contains("timeText \"Day 2, Morning\"", play.Screen);
		// The camp's first resource row regrows past the 10 it was saved with.
		Assert.True(GameManager.Instance.PlayerData.placeDataDic["camp"].resList[0].hValue > 10);
		// No trade offers arrive on the first day end; they appear after the second.
		Assert.Empty(GameManager.Instance.PlayerData.tradeDic);

		play.Do("set " + Bed + "sleepRoot/timeSlider 24", "click " + Bed + "sleepRoot/sleepBtn");
		Assert.Contains("timeText \"Day 3, Morning\"", play.Screen);
		Assert.NotEmpty(GameManager.Instance.PlayerData.tradeDic);
	}

	[Fact]
	public void TheNewDaysSeasonShowsWhenTheDayEnds()
	{
		var play = Saved("building", "build:0,sleepPlace:0,", "time", "14,20,0");
		// Day 14 at hour 20 plus 10 hours gives day 15 at hour 6, in the morning.
		string screen = play.Do("click " + Menu + "gridTsf/sleepPlace/itemBtn", "set " + Bed + "sleepRoot/timeSlider 10", "click " + Bed + "sleepRoot/sleepBtn");
		Assert.Contains("timeText \"Day 15, Morning\"", screen);
		// The season label follows the new day, so day 15 shows Summer.
		Assert.Contains("seasonText \"Summer\"", screen);
	}

	[Fact]
	public void ThirstKillsAndShowsTheGameOverReason()
	{
		// Water is saved at 1, so the next trip kills the player.
		var play = Saved("playrestate", "temp:0,full:5,moist:1,hp:100,ps:100,san:100,");
		Assert.DoesNotContain("gameOver", play.Screen);
		string screen = play.Do("click " + Menu + "goBtn", "click " + Ui + "placeList/uiPlaceRoot/gridTsf/placeListItem/goBtn");
		Assert.Contains("gameOver/uiGameOverRoot/reasonText \"Cause of death: Thirst\"", screen);
	}

	[Fact]
	public void DetailsOfItemsAndStates()
	{
		var play = Play.NewGame();
		// A new game's bag holds the axe at slot 1, water at 2, bread at 3 and wood at 4.
		string screen = play.Do("click " + Bag + "uiItem#1/itemBtn");
		Assert.Contains("detial/line1 \"Axe Tool 50/50\"", screen);
		// Tools and player states get no use button.
		Assert.DoesNotContain("detial/useBtn", screen);

		screen = play.Do("click " + Bag + "uiItem#3/itemBtn");
		Assert.Contains("detial/line1 \"Bread Food \"", screen);
		Assert.Contains("detial/line2 \"A loaf of bread.\\nFood+20\"", screen);
		// Food is labelled 食用 and drink 饮用 on the use button.
		Assert.Contains("detial/useBtn/btnText \"食用\"", screen);
		Assert.Contains("detial/useBtn/btnText \"饮用\"", play.Do("click " + Bag + "uiItem#2/itemBtn"));

		screen = play.Do("click " + Ui + "playerState/hpItem/btn");
		Assert.Contains("detial/line1 \"Health\"", screen);
		Assert.DoesNotContain("detial/useBtn", screen);
	}

	[Fact]
	public void UsingItemsChangesStatesRepairsWeaponsAndRaisesSkills()
	{
		var play = Saved("bag", "meatSoup:1,healPotion:1,energyBall:1,farmBook:1,woodStaff:1,", "durable", "woodStaff:20,",
			"playrestate", "temp:0,full:50,moist:50,hp:50,ps:50,san:50,");
		// A staff saved with 20 durability shows a half-full bar at slot 5.
		Assert.Contains("uiItem#5/rootObj/barObj/barImage [fill 0.50]", play.Screen);

		string screen = play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn");
		// Meat soup raises food from 50 to 80 and health from 50 to 55. Once it is used up, the
		// items behind it move up, so slot 1 is the heal potion next.
		Assert.Contains("fullItem/amountText \"80\"", screen);
		Assert.Contains("hpItem/amountText \"55\"", screen);
		Assert.Contains("detial/line2 \"Meat soup is used up.\"", screen);
		// The heal potion raises health by 30, from 55 to 85.
		Assert.Contains("hpItem/amountText \"85\"", play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn"));

		screen = play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn");
		Assert.Contains("detial/line2 \"Energy ball is used up.\"", screen);
		// After the energy ball, the staff (now at slot 2) shows no durability bar.
		Assert.DoesNotContain(Bag + "uiItem#2/rootObj/barObj/barImage", screen);
		screen = play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn");
		Assert.Contains("detial/line2 \"Farming notes is used up.\"", screen);
		// A new skill level marks the skills button with a red "!".
		Assert.Contains("skillBtn/skillBtnText \"Skills<color=#FF0000>!</color>\"", screen);
		Assert.Contains("skillItem/nameText \"Farming<color=#74AB6A> Lv:1</color>\"", play.Do("click " + Menu + "skillBtn"));
	}

	[Fact]
	public void EquipAndUnequipThroughTheEquipPanel()
	{
		// Twelve items fill the bag; the gloves are equipped with a count of 2.
		var play = Saved("bag", "furCoat:1,ninjaJacket:1,wood:1,stone:1,leather:1,gem:1,gold:1,shit:1,fertilizer:1,meat:1,iron:1,wheat:1,",
			"equip", "hand:gloves:2,");
		string screen = play.Do("click " + Menu + "equipBtn", "click " + Equip + "handRoot/uiItem/itemBtn");
		Assert.Contains("detial/useBtn/btnText \"卸下\"", screen);
		play.Do("click " + Detial + "useBtn");
		// Unequipping with a full bag is refused, and the gloves stay on.
		Assert.Contains("tip: Your bag is full.", play.Log);
		Assert.Equal("gloves", GameManager.Instance.PlayerData.equipDic["hand"].hKey);

		// Equipping the fur coat fills the body slot and frees a bag slot.
		screen = play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn");
		Assert.Contains("bodyRoot/uiItem/rootObj/nameText \"<color=#7E3558>Fur coat</color>\"", screen);
		play.Do("click " + Bag + "uiItem#1/itemBtn", "click " + Detial + "useBtn");
		// The item now at slot 1 is refused while the body slot is taken, with a message to
		// unequip first.
		Assert.Contains("请先卸下装备", play.Log);

		screen = play.Do("click " + Equip + "handRoot/uiItem/itemBtn", "click " + Detial + "useBtn");
		// With the coat out of the bag, the 2 gloves land in the twelfth slot.
		Assert.Contains(Bag + "uiItem#12/rootObj/nameText \"<color=#7E3558>Work gloves</color>\"", screen);
		Assert.Contains(Bag + "uiItem#12/rootObj/amountText \"2\"", screen);
		Assert.False(GameManager.Instance.PlayerData.equipDic.ContainsKey("hand"));
		Assert.Equal("furCoat", GameManager.Instance.PlayerData.equipDic["body"].hKey);
	}

	[Fact]
	public void BigBoxStoresTakesBackAllInAndSorts()
	{
		var play = Play.NewGame();
		Gather(play, "Trees", 6);
		play.Build("Big box");
		play.Do("click " + Menu + "gridTsf/bigBox/itemBtn");
		string screen = play.Do("click " + Bag + "uiItem#4/itemBtn", "click " + Bag + "uiItem#2/itemBtn");
		// Moving wood and then water puts them in the box's first two slots, the wood as a stack
		// of 4.
		Assert.Contains(Box + "gridTsf/uiItem#1/rootObj/amountText \"4\"", screen);
		Assert.Contains(Box + "gridTsf/uiItem#2/rootObj/nameText \"<color=#9694D8>Water</color>\"", screen);

		screen = play.Do("click " + Box + "gridTsf/uiItem#1/itemBtn");
		// Taking the wood back puts it at bag slot 3.
		Assert.Contains(Bag + "uiItem#3/rootObj/nameText \"<color=#ADAD73>Wood</color>\"", screen);
		screen = play.Do("click " + Box + "allInBtn", "click " + Box + "sortBtn");
		// All-in empties the bag into the box.
		Assert.Empty(GameManager.Instance.PlayerData.bagItemCountList);
		// After sorting, wood sits at box slot 3 and the axe at slot 4.
		Assert.Contains(Box + "gridTsf/uiItem#3/rootObj/nameText \"<color=#ADAD73>Wood</color>\"", screen);
		Assert.Contains(Box + "gridTsf/uiItem#4/rootObj/nameText \"<color=#222222>Axe</color>\"", screen);
	}

	[Fact]
	public void UpgradeTheBigBoxOnceTheStoneIsThere()
	{
		var play = Saved("bag", "axe:1,wood:10,stone:4,", "building", "build:0,makeTable:0,bigBox:0,", "event", "guide,workshopNews,");
		play.Do("click " + Menu + "gridTsf/bigBox/itemBtn", "click " + Box + "upgradeRoot/upgradeBtn", "click " + Box + "backBtn");
		// Four stone is not enough for the upgrade, and the box stays under 17 slots.
		Assert.Contains("tip: Not enough Stone.", play.Log);
		Assert.DoesNotContain(Box + "gridTsf/uiItem#17", play.Screen);

		Gather(play, "Quarry", 1);
		string screen = play.Do("click " + Menu + "gridTsf/bigBox/itemBtn", "click " + Box + "upgradeRoot/upgradeBtn");
		// After one quarry trip the upgrade goes through: the box reaches 20 slots and level 1.
		Assert.Contains(Box + "gridTsf/uiItem#20/itemBtn", screen);
		Assert.Equal(1, GameManager.Instance.GetBuindingLevel("bigBox"));
		Assert.Contains(Bag + "uiItem#2/rootObj/amountText \"1\"", screen);
	}

	[Fact]
	public void BuildUsesWoodAndTimeAndStartsTheQuarryMission()
	{
		var play = Play.NewGame();
		Gather(play, "Trees", 4);
		play.Build("Well");
		// A well needs stone, which a new game does not have yet.
		Assert.Contains("tip: Not enough Stone.", play.Log);

		string screen = play.Build("Workbench");
		Assert.Contains(Menu + "gridTsf/makeTable/nameText \"Workbench\"", screen);
		// The workbench leaves 3 wood at slot 4 and moves the clock to afternoon. It also closes
		// the build panel and adds Magic table to its list.
		Assert.Contains(Bag + "uiItem#4/rootObj/amountText \"3\"", screen);
		Assert.Contains("timeText \"Day 1, Afternoon\"", screen);
		Assert.DoesNotContain(Ui + "build/uiRoot", screen);
		Assert.Contains("Magic table", play.Do("click " + Menu + "gridTsf/build/itemBtn"));

		string camp = play.Do("click " + Ui + "build/uiRoot/backBtn", "click " + Menu + "goBtn", "click " + Ui + "placeList/uiPlaceRoot/gridTsf/placeListItem/goBtn");
		// Once the workbench stands, the camp shows the quarry dialog and lists the quarry.
		Assert.Contains("dialogText \"With a workbench you can cut stone here.\"", camp);
		Assert.Contains("nameText \"Quarry\"", camp);
	}

	[Fact]
	public void BaseMenuOpensEveryBuildingAndMarksWhatIsReady()
	{
		// This save has every building. Its crop, trap and trade parts mark the farm, traps and
		// trade button with a red "!", while the brewery stays unmarked.
		var play = Saved("building", "build:0,makeTable:0,magicTable:0,alchemyTable:0,scienceTable:0,bigBox:0,sleepPlace:0,well:0,alco:0,farm:0,toilet:0,cooker:0,trap:0,",
			"event", "guide,trade,", "trade", "wood:10,", "crop", "1:48,", "trap", "1:0,");
		string screen = play.Screen;
		Assert.DoesNotContain(Menu + "gridTsf/build/", screen);
		Assert.Contains(Menu + "gridTsf/farm/nameText \"Farm<color=#FF0000>!</color>\"", screen);
		Assert.Contains(Menu + "gridTsf/trap/nameText \"Traps<color=#FF0000>!</color>\"", screen);
		Assert.Contains(Menu + "gridTsf/alco/nameText \"Brewery\"", screen);
		Assert.Contains(Menu + "tradeBtn/tradeBtnText \"Trade<color=#FF0000>!</color>\"", screen);

		var panels = new[] { "makeTable studio/uiRoot", "magicTable studio/uiRoot", "alchemyTable studio/uiRoot", "scienceTable studio/uiRoot",
			"bigBox bigBox/bigBoxRoot", "sleepPlace bed/bedRoot", "well well/uiWellRoot", "alco waitMake/waitMakeRoot", "farm waitMake/waitMakeRoot",
			"toilet toilet/uiToiletRoot", "cooker cooker/uiCookerRoot", "trap trap/uiTrapRoot" };
		// Each pair is a building key and the panel root it opens. Every open is also logged with
		// that key.
		foreach (string[] p in panels.Select(p => p.Split(' ')))
		{
			Assert.Contains(Ui + p[1] + "/", play.Do("click " + Menu + "gridTsf/" + p[0] + "/itemBtn"));
			Assert.Contains("打开建筑 ：" + p[0] + "\n", play.Log);
		}
		Assert.Contains(Ui + "tradeList/uiTradeRoot/", play.Do("click " + Menu + "tradeBtn"));
		Assert.Contains(Ui + "setting/uiSettingRoot/saveBtn", play.Do("click " + Menu + "settingBtn"));
		Assert.Contains(Ui + "skill/uiSkillRoot/noSkillTipText", play.Do("click " + Menu + "skillBtn"));
	}

	[Fact]
	public void MovingIntoAFullBoxOrBagLeavesTheStackAndTellsWhy()
	{
		// Twelve bag items and sixteen box items fill both.
		var play = Saved("building", "build:0,bigBox:0,", "bag", "axe:1,water:1,bread:1,wood:1,stone:1,leather:1,gem:1,gold:1,shit:1,fertilizer:1,meat:1,beer:1,",
			"bigbox", "spear:1,bow:1,arrow:1,woodStaff:1,leatherHat:1,amulet:1,furCoat:1,gloves:1,boots:1,iron:1,part:1,wheat:1,healPotion:1,psPotion:1,scroll:1,energyBall:1,");
		play.Do("click " + Menu + "gridTsf/bigBox/itemBtn", "click " + Bag + "uiItem#4/itemBtn");
		Assert.Contains("tip: The big box is full.", play.Log);
		play.Do("click " + Box + "gridTsf/uiItem#1/itemBtn");
		Assert.Contains("tip: Your bag is full.", play.Log);
		// Neither failed move changes either count.
		Assert.Equal(12, GameManager.Instance.PlayerData.bagItemCountList.Count);
		Assert.Equal(16, GameManager.Instance.PlayerData.bigBoxItemCountList.Count);
	}

	[Fact]
	public void RobberTheftIsSavedWithTheGame()
	{
		var play = Play.NewGame();
		// The robber's state is set directly on the player data, then saved from the settings
		// panel and reloaded.
		GameManager.Instance.PlayerData.robberData.lastData = 61;
		GameManager.Instance.PlayerData.robberData.stoledDic["bread"] = 3;
		play.Do("click " + Menu + "settingBtn", "click " + Ui + "setting/uiSettingRoot/saveBtn", "quit");
		play.Start();
		Assert.Equal(61, GameManager.Instance.PlayerData.robberData.lastData);
		Assert.Equal(3, GameManager.Instance.PlayerData.robberData.stoledDic["bread"]);
	}
}
