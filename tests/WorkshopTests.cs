/*
 * Tests the home buildings by playing them. Home starts a new game, adds building materials,
 * builds each named building through the build panel, and refills needs. Sleep passes time in the
 * bed. Tests then click a building's panel and check the screen text, the log's tip lines, bag
 * counts through Count, and PlayerData fields.
 */
using System.Linq;
using Xunit;

/// <summary>The workshop: each building is built from the build cell, then used by clicks on its panel.</summary>
public class WorkshopTests
{
	const string UI = "UICtrl/uiRoot/";

	/// <summary>A new game at home, materials in the bag, and these buildings built through the build cell.</summary>
	static Play Home(params string[] buildings)
	{
		var play = Play.NewGame();
		foreach (string item in "wood:60,stone:40,gem:6,iron:8,leather:8".Split(','))
		{
			// Each "id:amount" pair is split at the colon and added before any building is built,
			// since Build draws on these materials.
			GameManager.Instance.AddItem(item.Split(':')[0], int.Parse(item.Split(':')[1]));
		}
		foreach (string name in buildings) { play.Build(name); }
		Rest();
		return play;
	}

	/// <summary>Fed and watered, so long actions can be taken.</summary>
	static void Rest()
	{
		// Writes straight into the dictionary rather than through PlayerStateChange.
		foreach (string state in new[] { "full", "moist", "ps" }) { GameManager.Instance.PlayerData.playerStateAmountDic[state] = 100; }
	}

	static string Sleep(Play play, int hours)
	{
		Rest();
		// Needs are refilled first. Then the bed is opened, the hour slider set, sleep run and the
		// bed closed; 24 hours is one full day.
		return play.Do("click " + UI + "building/gridTsf/sleepPlace/itemBtn", "set " + UI + "bed/bedRoot/sleepRoot/timeSlider " + hours,
			"click " + UI + "bed/bedRoot/sleepRoot/sleepBtn", "click " + UI + "bed/bedRoot/backBtn");
	}

	static int Count(string id) { return GameManager.Instance.GetItemCount(id, false); }

	[Fact]
	public void MakeTableStartsOnToolsAndMakesTheSliderCountFromATab()
	{
		var play = Home("Workbench");
		string screen = play.Do("click " + UI + "building/gridTsf/makeTable/itemBtn");
		// The make table opens on the first tab with Axe listed and no count handle until a row is
		// chosen.
		Assert.Contains("toggleRoot/toggle1 [toggle on]", screen);
		Assert.Contains("gridTsf/studioItem/nameText \"Axe\"", screen);
		Assert.DoesNotContain("studioHandle", screen);

		screen = play.Do("click " + UI + "studio/uiRoot/toggleRoot/toggle2");
		Assert.Contains("toggleRoot/toggle1 [toggle off]", screen);
		Assert.Contains("gridTsf/studioItem#1/nameText \"Spear\"", screen);
		int wood = Count("wood");
		screen = play.Do("click " + UI + "studio/uiRoot/gridTsf/studioItem#1/btn", "set " + UI + "studio/uiRoot/studioHandle/countSlider 3",
			"click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		Assert.Equal(3, Count("spear"));
		// Three spears cost 12 wood, so 4 wood each.
		Assert.Equal(wood - 12, Count("wood"));
		Assert.Contains(">Spear</color>\"", screen);

		// Food and water for 10 hours are enough for five spears of 2 hours each.
		GameManager.Instance.PlayerData.playerStateAmountDic["full"] = GameManager.Instance.PlayerData.playerStateAmountDic["moist"] = 11;
		Assert.Contains("studioHandle/countSlider [slider 1 of 1..5]", play.Do("click " + UI + "studio/uiRoot/gridTsf/studioItem#1/btn"));
	}

	[Fact]
	public void SmithingLessonAddsTheMetalRowsToTheWorkbench()
	{
		var play = Home("Workbench");
		string tools = "click " + UI + "studio/uiRoot/toggleRoot/toggle1", weapons = "click " + UI + "studio/uiRoot/toggleRoot/toggle2";
		// Before the lesson, neither tab lists the metal rows.
		Assert.DoesNotContain("Repair ball", play.Do("click " + UI + "building/gridTsf/makeTable/itemBtn", tools));
		Assert.DoesNotContain("Throwing knife", play.Do(weapons, "click " + UI + "studio/uiRoot/backBtn"));
		GameManager.Instance.AddItem("gold", 2);
		// The learnSmith quest, accepted with 2 gold in the bag, adds Repair ball and Throwing
		// knife, and one knife is made as flyKnife.
		UICtrl.Instance.quest.Show("learnSmith");
		play.Do("click " + UI + "quest/uiQuestRoot/actBtn", "click " + UI + "quest/uiQuestRoot/backBtn", "click " + UI + "building/gridTsf/makeTable/itemBtn");
		Assert.Contains("Repair ball", play.Do(tools));
		Assert.Contains("Throwing knife", play.Do(weapons));
		play.Do("click " + play.Row("\"Throwing knife\"", UI + "studio/uiRoot/gridTsf/") + "/btn", "click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		Assert.Equal(1, Count("flyKnife"));
	}

	[Theory]
	[InlineData("Magic table", "magicTable", "Wooden staff", "woodStaff")]
	[InlineData("Alchemy table", "alchemyTable", "Heal potion", "healPotion")]
	public void MagicAndAlchemyTablesMakeTheirOwnRowsWithoutTabs(string building, string id, string row, string product)
	{
		var play = Home("Workbench", building);
		GameManager.Instance.AddItem("meat", 4);
		string screen = play.Do("click " + UI + "building/gridTsf/" + id + "/itemBtn");
		// These tables show no tab toggles, and each makes 2 of its product with the slider at 2,
		// using the meat added for the recipes.
		Assert.DoesNotContain("toggle1", screen);
		play.Do("click " + play.Row("\"" + row + "\"", UI + "studio/uiRoot/gridTsf/") + "/btn", "set " + UI + "studio/uiRoot/studioHandle/countSlider 2",
			"click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		Assert.Equal(2, Count(product));
	}

	[Fact]
	public void CraftingMistakesShowTheirTips()
	{
		var play = Home("Workbench");
		play.Do("click " + UI + "building/gridTsf/makeTable/itemBtn", "click " + UI + "studio/uiRoot/toggleRoot/toggle3");
		// Amulet with no gold gets the tip, and the count handle never opens.
		play.Click("\"Amulet\"", "btn", UI + "studio/uiRoot/gridTsf/");
		Assert.Contains("tip: Not enough Gold.", play.Log);
		Assert.DoesNotContain("studioHandle", play.Screen);

		// Gold and three other ids fill the bag. Making Amulet then fails with the bag-full tip,
		// and the gold is kept.
		foreach (string filler in new[] { "gold", "shit", "meat", "wheat" }) { GameManager.Instance.AddItem(filler, 1); }
		play.Do("click " + UI + "studio/uiRoot/toggleRoot/toggle1", "click " + UI + "studio/uiRoot/toggleRoot/toggle3");
		play.Do("click " + play.Row("\"Amulet\"", UI + "studio/uiRoot/gridTsf/") + "/btn", "click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		Assert.Contains("tip: Your bag is full.", play.Log);
		Assert.Equal(0, Count("amulet"));
		Assert.Equal(1, Count("gold"));
	}

	[Fact]
	public void ResearchLearnsAScienceOnceAndABiggerBagAddsACell()
	{
		var play = Home("Workbench", "Research desk");
		play.Do("click " + UI + "building/gridTsf/scienceTable/itemBtn");
		string screen = play.Do("click " + play.Row("\"Bigger bag\"", UI + "studio/uiRoot/gridTsf/") + "/btn", "click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		// The bag gains a 13th cell, Bigger bag gives way to Even bigger bag, and bagSizeBonus_1
		// is recorded.
		Assert.Contains("bag/gridTsf/uiItem#13/itemBtn", screen);
		Assert.DoesNotContain("\"Bigger bag\"", screen);
		Assert.Contains("\"Even bigger bag\"", screen);
		Assert.Contains("bagSizeBonus_1", GameManager.Instance.PlayerData.scienceList);
	}

	[Fact]
	public void FarmAndBreweryGrowWhileYouSleepThenHarvest()
	{
		var play = Home("Workbench", "Farm", "Brewery", "Bed");
		GameManager.Instance.AddItem("wheat", 5);
		GameManager.Instance.AddItem("water", 2);
		// Farm and brewery are each set with their first recipe, and together they take 4 of the 5
		// wheat.
		play.Do("click " + UI + "building/gridTsf/farm/itemBtn", "click " + UI + "waitMake/waitMakeRoot/gridTsf/waitMakeItem#1/setBtn",
			"click " + UI + "waitMake/waitMakeRoot/backBtn");
		play.Do("click " + UI + "building/gridTsf/alco/itemBtn", "click " + UI + "waitMake/waitMakeRoot/gridTsf/waitMakeItem#1/setBtn");
		Assert.Equal(1, Count("wheat"));
		// Collecting the brew before any sleep gives no beer.
		play.Do("click " + UI + "waitMake/waitMakeRoot/topGrid/waitMakeTopItem#1/getBtn", "click " + UI + "waitMake/waitMakeRoot/backBtn");
		Assert.Equal(0, Count("beer"));

		// After two days of sleep, both are harvested: wheat is back to 5 and there are 3 beer.
		Sleep(play, 24);
		Sleep(play, 24);
		string screen = play.Do("click " + UI + "building/gridTsf/farm/itemBtn");
		Assert.Contains("waitMakeTopItem#1/rootObj/getText \"Harvest\"", screen);
		play.Do("click " + UI + "waitMake/waitMakeRoot/topGrid/waitMakeTopItem#1/getBtn", "click " + UI + "waitMake/waitMakeRoot/backBtn",
			"click " + UI + "building/gridTsf/alco/itemBtn", "click " + UI + "waitMake/waitMakeRoot/topGrid/waitMakeTopItem#1/getBtn");
		Assert.Equal(5, Count("wheat"));
		Assert.Equal(3, Count("beer"));
	}

	[Fact]
	public void SleepGivesStaminaForTheChosenHours()
	{
		var play = Home("Bed");
		// Stamina starts at 10, and 3 hours show +30 and leave it at 40. The hour is compared as a
		// string to see that time moved.
		GameManager.Instance.PlayerData.playerStateAmountDic["ps"] = 10;
		string screen = play.Do("click " + UI + "building/gridTsf/sleepPlace/itemBtn", "set " + UI + "bed/bedRoot/sleepRoot/timeSlider 3");
		Assert.Contains("addStateText \"Get Stamina:30 ", screen);
		string time = GameManager.Instance.hour.ToString();
		play.Do("click " + UI + "bed/bedRoot/sleepRoot/sleepBtn");
		Assert.Equal(40, GameManager.Instance.GetPlayerStateAmount("ps"));
		Assert.NotEqual(time, GameManager.Instance.hour.ToString());
	}

	[Fact]
	public void WellFillsEachDayAndATapTakesItsWater()
	{
		var play = Home("Well", "Bed");
		int water = GameManager.Instance.PlayerData.wellWaterAmount;
		Sleep(play, 24);
		// One day adds 3 water to the well. Tapping the well's item moves all of it to the bag and
		// empties the well.
		Assert.Equal(water + 3, GameManager.Instance.PlayerData.wellWaterAmount);
		string screen = play.Do("click " + UI + "building/gridTsf/well/itemBtn");
		Assert.Contains("wellRoot/itemRoot/uiItem/rootObj/amountText \"" + (water + 3) + "\"", screen);
		int bag = Count("water");
		play.Do("click " + UI + "well/uiWellRoot/wellRoot/itemRoot/uiItem/itemBtn", "click " + UI + "well/uiWellRoot/backBtn");
		Assert.Equal(bag + water + 3, Count("water"));
		Assert.Equal(0, GameManager.Instance.PlayerData.wellWaterAmount);
	}

	[Fact]
	public void WinterHidesTheWellCountAndNeedsAHeatedBedFedWithWood()
	{
		var play = Home("Well", "Bed");
		GameManager.Instance.curSeason = "winter";
		string screen = play.Do("click " + UI + "building/gridTsf/well/itemBtn", "click " + UI + "well/uiWellRoot/backBtn");
		// In winter the well panel shows no tip text, and the bed refuses sleep until heatedBed is
		// researched.
		Assert.DoesNotContain("well/tipText", screen);

		screen = play.Do("click " + UI + "building/gridTsf/sleepPlace/itemBtn");
		Assert.Contains("winterTipText \"It is too cold to sleep in winter. Research Heated bed first.\"", screen);
		Assert.DoesNotContain("sleepBtn", screen);

		GameManager.Instance.AddScience("heatedBed");
		// Wood is cut to 2. Three hours of heated sleep fail for lack of wood, while 2 hours use
		// both.
		GameManager.Instance.UseItem("wood", Count("wood") - 2);
		play.Do("click " + UI + "bed/bedRoot/backBtn", "click " + UI + "building/gridTsf/sleepPlace/itemBtn",
			"set " + UI + "bed/bedRoot/sleepRoot/timeSlider 3", "click " + UI + "bed/bedRoot/sleepRoot/sleepBtn");
		Assert.Contains("tip: Not enough wood to keep warm.", play.Log);
		play.Do("set " + UI + "bed/bedRoot/sleepRoot/timeSlider 2", "click " + UI + "bed/bedRoot/sleepRoot/sleepBtn");
		Assert.Equal(0, Count("wood"));
	}

	[Fact]
	public void ToiletGivesDungOnCooldownAShowerAtLevelOneAndFertilizerAtLevelTwo()
	{
		var play = Home("Toilet", "Bed");
		// Two clicks of the dung button store 4, its text shows 23, and there is no shower at
		// level 0.
		string screen = play.Do("click " + UI + "building/gridTsf/toilet/itemBtn", "click " + UI + "toilet/uiToiletRoot/shitBtn",
			"click " + UI + "toilet/uiToiletRoot/shitBtn");
		Assert.Equal(4, GameManager.Instance.PlayerData.toiletShitAmount);
		Assert.Contains("shitBtn/shitBtnText \"23\"", screen);
		Assert.DoesNotContain("showerBtn", screen);
		// Taking the stored item moves all 4 into the bag.
		play.Do("click " + UI + "toilet/uiToiletRoot/shitItemRoot/uiItem/itemBtn");
		Assert.Equal(4, Count("shit"));

		// The first upgrade brings the shower and the second the marsh gas tank, which tapping
		// Dung fills with all 4.
		screen = play.Do("click " + UI + "toilet/uiToiletRoot/upgradeRoot/upgradeBtn");
		Assert.Contains("showerRoot/showerBtn/showerBtnText \"Shower\"", screen);
		play.Do("click " + UI + "toilet/uiToiletRoot/upgradeRoot/upgradeBtn");
		screen = play.Tap("Dung");
		Assert.Contains("marshGasRoot/marshGasGridTsf/uiItem#1/rootObj/amountText \"4\"", screen);
		Assert.Equal(0, Count("shit"));
		play.Do("click " + UI + "toilet/uiToiletRoot/backBtn");
		// After one day, a fertilizer is taken out and the tank holds 3 of the 4.
		Sleep(play, 24);
		play.Do("click " + UI + "building/gridTsf/toilet/itemBtn", "click " + UI + "toilet/uiToiletRoot/marshGasRoot/fertilizerItemRoot/uiItem/itemBtn");
		Assert.Equal(1, Count("fertilizer"));
		Assert.Equal(3, GameManager.Instance.PlayerData.marshGasTank.thingsList[0].hValue);
	}

	[Theory]
	[InlineData("autumn", 0, -10)]
	[InlineData("winter", 2, 20)]
	public void ShowerGivesEachStateOnceAndUsesUpItsSeasonsRequirement(string season, int wood, int temp)
	{
		var play = Home("Toilet");
		GameManager.Instance.AddItem("water", 6);
		play.Do("click " + UI + "building/gridTsf/toilet/itemBtn", "click " + UI + "toilet/uiToiletRoot/upgradeRoot/upgradeBtn");
		// The season is set after the upgrade. san starts at 50 and temp at 0, and both are
		// checked within small ranges: san rises by about 30, and temp ends near -10 in autumn or
		// +20 in winter. Both cases use 4 water, and winter also uses 2 wood.
		GameManager.Instance.curSeason = season;
		GameManager.Instance.PlayerData.playerStateAmountDic["san"] = 50;
		GameManager.Instance.PlayerData.playerStateAmountDic["temp"] = 0;
		int water = Count("water"), woodBefore = Count("wood");
		play.Do("click " + UI + "toilet/uiToiletRoot/showerRoot/showerBtn");
		Assert.InRange(GameManager.Instance.PlayerData.playerStateAmountDic["san"], 79, 81);
		Assert.InRange(GameManager.Instance.PlayerData.playerStateAmountDic["temp"], temp - 2, temp + 2);
		Assert.Equal(water - 4, Count("water"));
		Assert.Equal(woodBefore - wood, Count("wood"));
	}

	[Fact]
	public void CookerCooksTheRecipeOfItsTwoIngredients()
	{
		var play = Home("Kitchen");
		GameManager.Instance.AddItem("meat", 3);
		// No cook button shows until both ingredients are set.
		string screen = play.Do("click " + UI + "building/gridTsf/cooker/itemBtn");
		Assert.DoesNotContain("cookerBtn", screen);
		play.Tap("Raw meat");
		play.Tap("Water");
		// With Raw meat and Water set, the increment raises the batch to 2 soups, after which the
		// slots hold 1 and 0.
		screen = play.Do("click " + UI + "cooker/uiCookerRoot/cookerRoot/incBtn", "click " + UI + "cooker/uiCookerRoot/cookerRoot/cookerBtn",
			"click " + UI + "cooker/uiCookerRoot/finishedRoot/uiItem/itemBtn");
		Assert.Equal(2, Count("meatSoup"));
		Assert.Equal(1, GameManager.Instance.PlayerData.cookerData.material1KV.hValue);
		Assert.Equal(0, GameManager.Instance.PlayerData.cookerData.material2KV.hValue);
		Assert.Contains(">Meat soup</color>\"", screen);
	}

	[Fact]
	public void CookerCooksNothingFromTwoOfOneIngredient()
	{
		var play = Home("Kitchen");
		play.Do("click " + UI + "building/gridTsf/cooker/itemBtn");
		play.Tap("Water");
		GameManager.Instance.AddItem("water", 2);
		// Water tapped twice goes into the second slot as well, but no cook button shows.
		string screen = play.Tap("Water");
		Assert.Equal("water", GameManager.Instance.PlayerData.cookerData.material2KV.hKey);
		Assert.DoesNotContain("cookerBtn", screen);
	}

	[Fact]
	public void TrapsCatchAtDayEndAndTheCatchIsCollected()
	{
		var play = Home("Workbench", "Traps", "Bed");
		play.Do("click " + UI + "building/gridTsf/trap/itemBtn");
		// Bait[Bread] is set twice, once through Click and once through Row, making two traps and
		// using up the bread.
		play.Click("\"Bait[Bread]\"", "setBtn", UI + "trap/uiTrapRoot/gridTsf/");
		play.Do("click " + play.Row("\"Bait[Bread]\"", UI + "trap/uiTrapRoot/gridTsf/") + "/setBtn", "click " + UI + "trap/uiTrapRoot/backBtn");
		Assert.Equal(0, Count("bread"));
		Assert.Equal(2, GameManager.Instance.PlayerData.trapDataList.Count);
		// Whole days are slept, at most six, until some trap's value leaves 2. The harvest then
		// gives 2 meat, and one trap remains.
		for (int day = 0; day < 6 && GameManager.Instance.PlayerData.trapDataList.All(t => t.hValue == 2); day++) { Sleep(play, 24); }
		play.Do("click " + UI + "building/gridTsf/trap/itemBtn");
		play.Click("\"Harvest\"", "getBtn", UI + "trap/uiTrapRoot/topGrid/");
		Assert.Equal(2, Count("meat"));
		Assert.Single(GameManager.Instance.PlayerData.trapDataList);
	}

	[Fact]
	public void PanelsCheckTheBagAgainWhenPressed()
	{
		// Each panel is opened with its materials in the bag; they are used up before its button is pressed.
		var play = Home("Workbench", "Alchemy table", "Brewery", "Toilet", "Traps");
		play.Do("click " + UI + "building/gridTsf/build/itemBtn");
		GameManager.Instance.UseItem("water", 2);
		play.Do("click " + play.Row("\"Farm\"", UI + "build/uiRoot/tsfGrid/") + "/btn", "click " + UI + "build/uiRoot/backBtn",
			"click " + UI + "building/gridTsf/trap/itemBtn");
		GameManager.Instance.UseItem("bread", 2);
		play.Do("click " + play.Row("\"Bait[Bread]\"", UI + "trap/uiTrapRoot/gridTsf/") + "/setBtn", "click " + UI + "trap/uiTrapRoot/backBtn");
		GameManager.Instance.AddItem("wheat", 3);
		GameManager.Instance.AddItem("water", 6);
		play.Do("click " + UI + "building/gridTsf/alco/itemBtn");
		GameManager.Instance.UseItem("wheat", 3);
		play.Do("click " + UI + "waitMake/waitMakeRoot/gridTsf/waitMakeItem#1/setBtn", "click " + UI + "waitMake/waitMakeRoot/backBtn",
			"click " + UI + "building/gridTsf/toilet/itemBtn", "click " + UI + "toilet/uiToiletRoot/upgradeRoot/upgradeBtn");
		GameManager.Instance.UseItem("water", 3);
		play.Do("click " + UI + "toilet/uiToiletRoot/showerRoot/showerBtn", "click " + UI + "toilet/uiToiletRoot/backBtn");
		GameManager.Instance.AddItem("meat", 2);
		play.Do("click " + UI + "building/gridTsf/alchemyTable/itemBtn");
		play.Click("\"Heal potion\"", "btn", UI + "studio/uiRoot/gridTsf/");
		GameManager.Instance.UseItem("meat", 1);
		play.Do("click " + UI + "studio/uiRoot/studioHandle/handleBtn");
		// Five panels hit a shortage tip: the farm build, the bread bait, the brew, the shower and
		// the heal potion, and none of them took effect.
		Assert.Equal(5, play.Log.Split('\n').Count(l => l.StartsWith("> tip: Not enough ")));
		Assert.Equal(0, GameManager.Instance.PlayerData.trapDataList.Count + GameManager.Instance.PlayerData.alcoDataList.Count + Count("healPotion"));
		Assert.False(GameManager.Instance.PlayerData.buildingUpdateDic.ContainsKey("farm"));
		Assert.Equal(3, Count("water"));
	}

	[Fact]
	public void SkillsPanelListsEachSkillWithItsLevel()
	{
		var play = Home();
		// With no skills, the panel shows the no-skill tip.
		Assert.Contains("noSkillTipText \"You have no skills yet.\"", play.Do("click " + UI + "building/skillBtn"));
		play.Do("click " + UI + "skill/uiSkillRoot/backBtn");
		GameManager.Instance.AddSkillLevel("farm");
		GameManager.Instance.AddSkillLevel("farm");
		GameManager.Instance.AddSkillLevel("alco");
		string screen = play.Do("click " + UI + "building/skillBtn");
		// Two farm levels and one alco level are listed as rows 1 and 2 with their levels.
		Assert.Contains("skillItem#1/nameText \"Farming<color=#74AB6A> Lv:2</color>\"", screen);
		Assert.Contains("skillItem#2/nameText \"Brewing<color=#74AB6A> Lv:1</color>\"", screen);
		Assert.DoesNotContain("noSkillTipText", screen);
	}

	[Fact]
	public void SkillBonusesShowTheirPercentRounded()
	{
		var play = Home();
		// Three levels each of magic, melee and shoot are expected to show +60% damage for each
		// kind.
		foreach (string skill in new[] { "magic", "melee", "shoot" }) { for (int i = 0; i < 3; i++) { GameManager.Instance.AddSkillLevel(skill); } }
		string screen = play.Do("click " + UI + "building/skillBtn");
		foreach (string kind in new[] { "Magic", "Melee", "Ranged" }) { Assert.Contains("\\n" + kind + " damage +60%\"", screen); }
	}
}
