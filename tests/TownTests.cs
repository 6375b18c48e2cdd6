/*
 * Plays whole sessions through the Play helper. Each test starts a new game, opens places, and
 * seeds items or player data straight on GameManager. It then clicks through panels and checks the
 * rendered screen text, the log's tip and ad lines, and game state. Tests that save, quit and call
 * Start again check what survives a reload of the same save file. Q, D and T shorten the quest,
 * dungeon and trade panel paths used in click commands.
 */
using System.Linq;
using System.Reflection;
using Host;
using Xunit;

/// <summary>Dungeon, merchants, wanderer, towns, priest, smith, stones, thieves, game over, settings, debug.</summary>
public class TownTests
{
	const string Q = "UICtrl/uiRoot/quest/uiQuestRoot/", D = "UICtrl/uiRoot/dungeon/uiDungeonRoot/", T = "UICtrl/uiRoot/trade/uiTradeRoot/";
	const string Home = "placeText \"Home\"";

	/// <summary>
	/// A property rather than a field, so each access reads GameManager.Instance as it is at that
	/// moment, including after Play.Start has rebuilt the scene.
	/// </summary>
	static GameManager Game { get { return GameManager.Instance; } }

	/// <summary>The merchants the road mission brings: its event, the first offers and the trade button.</summary>
	static void Merchants()
	{
		// The event and the default offers are put in place first, and UpdateTrade runs last so
		// the building panel is redrawn with them.
		Game.PlayerData.eventList.Add("trade");
		Game.InitDefaultTradeData();
		UICtrl.Instance.building.UpdateTrade();
	}

	[Fact]
	public void DungeonStairsRopeAndBothWaysOutLandAtHome()
	{
		var play = Play.NewGame("dunguen");
		// Each of these is spent once below: the key by the stairs, the rope by the rope jump, and
		// the scroll from an empty room.
		Game.AddItem("dungeonKey", 1);
		Game.AddItem("dungeonRope", 1);
		Game.AddItem("scroll", 1);
		play.GoTo("Dungeon");
		string screen = play.Click("Sky Dungeon", "dungeonBtn");
		Assert.Contains("stairCountText \"Floor 1\"", screen);
		Assert.Contains("placeText \"Sky Dungeon", screen);

		// Going down with the key reaches floor 2 and records deepest 2. It also spends the key,
		// and with no key left the stairs button is gone.
		screen = play.Do("click " + D + "downStairBtn");
		Assert.Contains("stairCountText \"Floor 2\"", screen);
		Assert.Contains("deepsetText \"Deepest: 2\"", screen);
		Assert.DoesNotContain("downStairBtn [button]", screen);
		Assert.Equal(0, Game.GetItemCount("dungeonKey"));

		// ShowHome forces the room that leads home, so its act button should close the dungeon
		// panel and set curPlaceId back to home.
		UICtrl.Instance.dungeon.ShowHome();
		screen = play.Do("click " + D + "actBtn");
		Assert.DoesNotContain(D, screen);
		Assert.Contains(Home, screen);
		Assert.Equal("home", Game.curPlaceId);

		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		// With deepest floor 2, the rope slider is fixed at 2 in the range 2..2, and going uses up
		// the rope and lands on floor 2.
		Assert.Contains("[slider 2 of 2..2]", play.Do("click " + D + "ropeBtn"));
		screen = play.Do("click " + D + "ropeGoBtn");
		Assert.Contains("stairCountText \"Floor 2\"", screen);
		Assert.Equal(0, Game.GetItemCount("dungeonRope"));

		// ShowEmpty forces a room where the return scroll can be used from its detail panel's use
		// button.
		UICtrl.Instance.dungeon.ShowEmpty();
		play.Tap("Return scroll");
		screen = play.Do("click UICtrl/uiRoot/detial/useBtn");
		Assert.DoesNotContain(D, screen);
		Assert.Contains(Home, screen);
		Assert.Equal("home", Game.curPlaceId);

		// Save and quit, then reload: the deepest Sky floor must still read 2 from the save file.
		play.Do("click UICtrl/uiRoot/building/settingBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/saveBtn", "quit");
		play.Start();
		Assert.Equal(2, Game.GetDungeonDeepset(DungeonType.Sky));
	}

	[Fact]
	public void DungeonChestTakesTheKeyItOpensWith()
	{
		var play = Play.NewGame("dunguen");
		Game.AddItem("dungeonKey", 1);
		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		// ShowUseKey forces a locked-chest room. Acting on it spends the one key and moves the
		// state to DungeonUseKeyAfter without offering stairs.
		UICtrl.Instance.dungeon.ShowUseKey();
		Assert.DoesNotContain("downStairBtn [button]", play.Do("click " + D + "actBtn"));
		Assert.Equal(DungeonUIState.DungeonUseKeyAfter, UICtrl.Instance.dungeon.uiState);
		Assert.Equal(0, Game.GetItemCount("dungeonKey"));
	}

	[Fact]
	public void DungeonRopeTakesHalfAnHourPerFloor()
	{
		var play = Play.NewGame("dunguen");
		Game.AddItem("dungeonRope", 1);
		// Deepest is 4, so the rope goes from floor 1 to 4. That is 3 floors at half an hour each,
		// giving the expected hour + 1.5.
		Game.SetDungeonDeepset(DungeonType.Sky, 4);
		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		float hour = Game.hour;
		Assert.Contains("stairCountText \"Floor 4\"", play.Do("click " + D + "ropeBtn", "click " + D + "ropeGoBtn"));
		Assert.Equal(hour + 1.5f, Game.hour);
	}

	[Fact]
	public void LabelsLeaveWithTheButtonsThatHoldThem()
	{
		var play = Play.NewGame("dunguen");
		// Tapping Water opens its detail. Once the hp button is clicked, the detail's label string
		// must be gone from the screen.
		play.Tap("Water");
		Assert.DoesNotContain("饮用", play.Do("click UICtrl/uiRoot/playerState/hpItem/btn"));
		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		// A seller room shown straight after entering must not carry the Take all text.
		UICtrl.Instance.dungeon.ShowSeller(DBManager.Instance.GetTradeData("dungeon_scroll"));
		Assert.DoesNotContain("Take all", play.Screen);
	}

	[Fact]
	public void DungeonSellerTradesOfferedGoodsForItsWares()
	{
		var play = Play.NewGame("dunguen");
		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		UICtrl.Instance.dungeon.ShowSeller(DBManager.Instance.GetTradeData("dungeon_scroll"));
		Assert.Contains("Lost merchant\\nI have Return scroll.", play.Screen);

		// One Water is worth too little for a Return scroll, while one Bread is enough.
		// Withdrawing puts the offered goods back, so the bag still holds its 2 Water.
		Assert.Contains("That is not enough", play.Tap("Water"));
		Assert.Contains("For that I give you 1 Return scroll.", play.Tap("Bread"));
		play.Do("click " + D + "withDrawBtn");
		Assert.Equal(2, Game.GetItemCount("water"));
		// Both of the bag's Bread are offered, so after the deal and get all there is 1 scroll and
		// no Bread left.
		play.Tap("Bread");
		play.Tap("Bread");
		Assert.Contains("Deal done. Lost merchant leaves.", play.Do("click " + D + "dealBtn"));
		play.Do("click " + D + "getAllBtn");
		Assert.Equal(1, Game.GetItemCount("scroll"));
		Assert.Equal(0, Game.GetItemCount("bread"));

		// Goods taken back into a full bag stay on offer.
		UICtrl.Instance.dungeon.ShowSeller(DBManager.Instance.GetTradeData("dungeon_rope"));
		play.Tap("Water");
		play.Tap("Water");
		// Ten ids fill the cells the two Water left free. Withdraw then finds no room, so the
		// Water remains as entry #2 of the seller grid and the bag holds none.
		foreach (string id in "gem,iron,gold,meat,leather,stone,wheat,shit,wood,arrow".Split(',')) { Game.AddItem(id, 1); }
		Assert.Contains(D + "gridTsf/uiItem#2/rootObj/nameText \"<color=#9694D8>Water</color>\"", play.Do("click " + D + "withDrawBtn"));
		Assert.Equal(0, Game.GetItemCount("water"));
	}

	[Fact]
	public void MerchantFromTheRoadTradesWoodForFoodUpToItsStock()
	{
		var play = Play.NewGame();
		play.GoTo("Camp");
		// Clicking the Merchant road row in Camp brings the merchants, and the trade button at
		// home then lists them.
		play.Click("Merchant road");
		play.Do("click " + Q + "backBtn", Play.GoHome, "click UICtrl/uiRoot/building/tradeBtn");
		string screen = play.Click("Wood merchant", "tradingBtn");
		Assert.Contains("I have Wood. What will you offer?", screen);
		// Dealing with nothing offered completes no trade, and the greeting stays.
		Assert.Contains("I have Wood.", play.Do("click " + T + "dealBtn"));

		// Water alone buys 15 Wood. Adding Bread would bring the offer to 35, but it is capped at
		// the merchant's whole stock of 20. After the deal, wood is 20 and water is 1 of the 2.
		Assert.Contains("For that I give you 15 Wood.", play.Tap("Water"));
		Assert.Contains("For that I give you 20 Wood. That is all the Wood I have.", play.Tap("Bread"));
		play.Do("click " + T + "dealBtn", "click " + T + "getAllBtn", "click " + T + "backBtn");
		Assert.Equal(20, Game.GetItemCount("wood"));
		Assert.Equal(1, Game.GetItemCount("water"));
		// A merchant whose stock is sold out is no longer listed.
		Assert.DoesNotContain("Wood merchant", play.Do("click UICtrl/uiRoot/building/tradeBtn"));

		// Goods taken back into a full bag stay on offer.
		play.Click("Iron merchant", "tradingBtn");
		play.Tap("Bread");
		// Nine ids fill the bag while Bread is on offer, so withdraw leaves Bread as entry #1 of
		// the offer grid and none in the bag.
		foreach (string id in "gem,iron,gold,meat,leather,stone,wheat,scroll,shit".Split(',')) { Game.AddItem(id, 1); }
		Assert.Contains(T + "itemGridTsf/uiItem#1/rootObj/nameText \"<color=#9694D8>Bread</color>\"", play.Do("click " + T + "withdrawBtn"));
		Assert.Equal(0, Game.GetItemCount("bread"));
	}

	[Fact]
	public void AdCaravanPaysAfterAnAdAndSaysSoWhenNoneIsReady()
	{
		var play = Play.NewGame();
		Merchants();
		play.Do("click UICtrl/uiRoot/building/tradeBtn");
		play.Click("Grain caravan", "tradingBtn");
		// With an ad ready, the ad button logs the rewarded video and closes the deal at once,
		// paying 20 wheat.
		string screen = play.Do("click " + T + "adBtn");
		Assert.Contains("ad: rewarded video shown (Finished)", play.Log);
		Assert.Contains("Deal done. Grain caravan leaves.", screen);
		play.Do("click " + T + "getAllBtn", "click " + T + "backBtn");
		Assert.Equal(20, Game.GetItemCount("wheat"));

		// With ready false, the caravan's greeting and the ad button both report that no ad is
		// ready. No water changes hands, and the bag keeps its 2.
		UnityAdsSDK.Instance.ready = false;
		Assert.Contains("No ad is ready. Come back later.", play.Click("Water caravan", "tradingBtn"));
		play.Do("click " + T + "adBtn");
		Assert.Contains("tip: No ad is ready. Come back later.", play.Log);
		Assert.Equal(2, Game.GetItemCount("water"));
	}

	[Fact]
	public void WandererFedFiftyWorthOfFoodShowsTheWayToTown()
	{
		var play = Play.NewGame();
		play.GoTo("Camp");
		const string W = "UICtrl/uiRoot/tramp/uiTrampRoot/";
		play.Click("Wanderer");
		// Axe is refused as food, and clicking it in the wanderer's grid takes it back, so the axe
		// count ends at 1.
		Assert.Contains("I cannot eat that.", play.Tap("Axe"));
		play.Click(">Axe</color>", "itemBtn", W);
		// One Bread leaves the wanderer hungry, a second Bread goes in, and Water brings the food
		// offered up to enough.
		Assert.Contains("Thank you, but I am still hungry.", play.Tap("Bread"));
		play.Tap("Bread");
		Assert.Contains("That is enough food.", play.Tap("Water"));
		Assert.Contains("Let me show you the way to town.", play.Do("click " + W + "actBtn"));
		play.Do("click " + W + "actBtn", Play.GoHome);
		Assert.Equal(1, Game.GetItemCount("axe"));
		// Once fed, the wanderer's directions add Town to the place list.
		Assert.Contains("nameText \"Town", play.Do("click UICtrl/uiRoot/building/goBtn"));
	}

	[Fact]
	public void FireTownTakesYouInAndHandsOutSupplies()
	{
		var play = Play.NewGame("fire");
		const string E = "UICtrl/uiRoot/townEvent/uiTownEventRoot/";
		play.GoTo("Fire Town");
		Assert.Contains("Fire Town asks you to join them against Ice Town.", play.Click("Fire Town</color>"));
		// Joining Fire Town teaches Absorb and sets camp to "1". Ready, get all and back then hand
		// out 2 fireBumb, add fireTownEvent and show Hot rocks.
		Assert.Contains("You learn Absorb", play.Do("click " + E + "joinBtn"));
		Assert.Equal("1", Game.PlayerData.camp);
		play.Do("click " + E + "readyBtn", "click " + E + "getAllBtn", "click " + E + "backBtn");
		Assert.Equal(2, Game.GetItemCount("fireBumb"));
		Assert.Contains("fireTownEvent", Game.PlayerData.eventList);
		Assert.Contains("Hot rocks", play.Screen);
	}

	[Fact]
	public void JoiningIceTownLearnsBloodthirstOnce()
	{
		var play = Play.NewGame("ice");
		const string E = "UICtrl/uiRoot/townEvent/uiTownEventRoot/";
		play.GoTo("Ice Town");
		play.Click("Ice Town</color>");
		// Join, then later; opening the town again must not teach Bloodthirst a second time, so
		// blood stays at level 1 and absorb at 0.
		play.Do("click " + E + "joinBtn", "click " + E + "laterBtn");
		play.Click("Ice Town</color>");
		Assert.Equal(1, Game.GetSkillLevel("blood"));
		Assert.Equal(0, Game.GetSkillLevel("absorb"));
	}

	[Fact]
	public void PriestMendsOnlyMagicWeaponsAndHealsForAnAd()
	{
		var play = Play.NewGame("town");
		Game.AddItem("woodStaff", 1);
		// durableDic holds worn weapons by id, and a repair removes the entry, which is what the
		// asserts check.
		Game.PlayerData.durableDic["woodStaff"] = 5;
		// The true flag lowers the state, as the deaths from 200 below show, so hp drops to 40 to
		// be healed back to 100.
		Game.PlayerStateChange("hp", 60, true);
		const string P = "UICtrl/uiRoot/pastor/uiPastorRoot/";
		play.GoTo("Town");
		play.Click("Priest");
		play.Do("click " + P + "weaponBtn");
		// The priest refuses the Axe as not magic and takes the Wooden staff.
		play.Tap("Axe");
		Assert.Contains("tip: I only restore magic weapons.", play.Log);
		play.Tap("Wooden staff");
		play.Do("click " + P + "actionBtn");
		Assert.Contains("tip: The weapon is repaired.", play.Log);
		Assert.False(Game.PlayerData.durableDic.ContainsKey("woodStaff"));

		// The hp service, reached through back, brings hp back to 100.
		play.Do("click " + P + "backBtn", "click " + P + "hpBtn", "click " + P + "actionBtn");
		Assert.Equal(100, Game.GetPlayerStateAmount("hp"));
	}

	[Fact]
	public void BlacksmithMendsOtherWeaponsForAnAd()
	{
		var play = Play.NewGame("town");
		Game.AddItem("spear", 1);
		Game.AddItem("woodStaff", 1);
		Game.PlayerData.durableDic["spear"] = 7;
		const string S = "UICtrl/uiRoot/blacksmith/uiBlacksmithRoot/";
		play.GoTo("Town");
		play.Click("Blacksmith");
		play.Tap("Wooden staff");
		Assert.Contains("tip: I only repair weapons that are not magic.", play.Log);
		// Tapping a weapon puts it in the smith's single uiItem slot, which actionBtn then
		// repairs.
		Assert.Contains("uiItem/rootObj/nameText \"<color=#DD6820>Spear</color>\"", play.Tap("Spear"));
		play.Do("click " + S + "actionBtn");
		Assert.Contains("tip: The weapon is repaired.", play.Log);
		Assert.False(Game.PlayerData.durableDic.ContainsKey("spear"));
	}

	[Fact]
	public void PriestAndSmithRepairOnlyTheWeaponInTheirSlot()
	{
		var play = Play.NewGame("town");
		Game.AddItem("spear", 1);
		Game.PlayerData.durableDic["spear"] = 7;
		Game.PlayerData.durableDic["axe"] = 5;
		const string P = "UICtrl/uiRoot/pastor/uiPastorRoot/", S = "UICtrl/uiRoot/blacksmith/uiBlacksmithRoot/";
		play.GoTo("Town");
		play.Click("Priest");
		play.Do("click " + P + "weaponBtn");
		play.Tap("Axe");
		// The priest refuses the Axe, so its slot stays empty. At the smith, the Spear is put in
		// and clicked out again before acting. Each actionBtn thus acts on an empty slot and logs
		// "needs no repair", so both worn entries stay.
		play.Do("click " + P + "actionBtn", "click " + P + "backBtn", "click " + P + "backBtn");
		play.Click("Blacksmith");
		play.Tap("Spear");
		play.Do("click " + S + "uiItem/itemBtn", "click " + S + "actionBtn");
		Assert.Equal(2, Game.PlayerData.durableDic.Count);
		Assert.Equal(2, play.Log.Split("tip: This weapon needs no repair.").Length - 1);
	}

	[Fact]
	public void FiveStonesInTheirHollowsOpenTheDarkDungeonAndTheScrollNamesThem()
	{
		var play = Play.NewGame("dunguen", "town");
		string[] stones = { "Sky stone", "Water stone", "Deep stone", "Soul stone", "Fire stone" };
		foreach (string id in new[] { "stoneSky", "stoneWater", "stoneDeep", "stoneSoul", "stoneFire" }) { Game.AddItem(id, 1); }
		const string S = "UICtrl/uiRoot/stone/uiStoneRoot/";
		play.GoTo("Dungeon");
		play.Click("Stone tablet");
		// Pressing act with the hollows empty logs the wrong-stones tip.
		play.Do("click " + S + "actBtn");
		Assert.Contains("tip: Nothing happens. The stones are not right.", play.Log);
		// Each stone is tapped from the bag and put in hollow i + 1, in the order of the stones
		// array.
		for (int i = 0; i < 5; i++)
		{
			play.Tap(stones[i]);
			play.Do("click " + S + "itemsRoot/actBtn#" + (i + 1));
		}
		// With all five in place, the seal opens and the Put in buttons and item row disappear.
		// Dark Dungeon is listed, and the stones are used up.
		string solved = play.Do("click " + S + "actBtn");
		Assert.Contains("The stones glow and the seal opens.", solved);
		Assert.DoesNotContain("Put in", solved);
		Assert.DoesNotContain(S + "itemRoot", solved);
		Assert.Contains("Dark Dungeon", play.Do("click " + S + "backBtn"));
		Assert.Equal(0, Game.GetItemCount("stoneFire"));

		play.Do(Play.GoHome);
		play.GoTo("Town");
		// The Torn scroll in Town names the stone for each point. Point 2 is Water stone, and its
		// button opens that stone's detail.
		play.Click("Torn scroll");
		Assert.Contains("point2Text \"Water stone\"", play.Screen);
		Assert.Contains("detial/line1 \"Water stone", play.Do("click UICtrl/uiRoot/stoneScroll/uiStoneScrollRoot/point2Btn"));
	}

	[Fact]
	public void ThievesChiefBeatenGivesTheNinjasTheirJacket()
	{
		var play = Play.NewGame("forest");
		Game.PlayerData.eventList.Add("thief_1");
		play.GoTo("Forest");
		play.Click("Thieves' hideout");
		Assert.Contains("monster/nameText \"Robber chief\"", play.Do("click " + Q + "actBtn"));
		// thief_1 makes the hideout offer the chief's fight, and hp 1 lets Fight end it in one
		// strike.
		BattleManager.Instance.monsterData.hp = 1;
		play.Fight();
		Assert.Contains("The ninjas want it back.", play.Screen);
		// The jacket is handed over and thief_2 is added to eventList.
		Assert.Contains("The ninjas thank you", play.Do("click " + Q + "actBtn"));
		play.Do("click " + Q + "getAllBtn");
		Assert.Equal(1, Game.GetItemCount("ninjaJacket"));
		Assert.Contains("thief_2", Game.PlayerData.eventList);
	}

	[Fact]
	public void ThievesChiefStaysBeatenAfterLeavingAndReloading()
	{
		var play = Play.NewGame("forest");
		Game.PlayerData.eventList.Add("thief_1");
		play.GoTo("Forest");
		play.Click("Thieves' hideout");
		play.Do("click " + Q + "actBtn");
		BattleManager.Instance.monsterData.hp = 1;
		play.Fight();
		// Back, home, save and quit after the win. After Start, the hideout still offers to return
		// the jacket rather than a new fight.
		play.Do("click " + Q + "backBtn", Play.GoHome, "click UICtrl/uiRoot/building/settingBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/saveBtn", "quit");
		play.Start();
		play.GoTo("Forest");
		Assert.Contains("The ninjas want it back.", play.Click("Thieves' hideout"));
		Assert.Contains("The ninjas thank you", play.Do("click " + Q + "actBtn"));
	}

	[Fact]
	public void ThievesFindKeptMeansAFightThatAwaitsYourReturn()
	{
		var play = Play.NewGame("forest");
		// With the first entry of thiefBoolList set, act2 starts a Thief fight, and chasechance 0
		// lets the run button escape.
		Game.PlayerData.thiefBoolList[0] = true;
		Game.PlayerData.eventList.Add("thief_1");
		play.GoTo("Forest");
		play.Click("Thieves' hideout");
		Assert.Contains("monster/nameText \"Thief\"", play.Do("click " + Q + "act2Btn"));
		BattleManager.Instance.monsterData.chasechance = 0;
		play.Do("click UICtrl/uiRoot/battle/uiBattleRoot/run/actionBtn", "click " + Q + "backBtn");
		// On returning, the hideout shows the kept-treasure dialog and act starts the Thief fight
		// again. No jacket is given.
		Assert.Contains(Q + "dialogText \"You kept the treasure. The ninjas attack!\"", play.Click("Thieves' hideout"));
		Assert.Contains("monster/nameText \"Thief\"", play.Do("click " + Q + "actBtn"));
		Assert.Equal(0, Game.GetItemCount("ninjaJacket"));
	}

	[Fact]
	public void RobbedBoxIsReportedOnComingHomeWithTraces()
	{
		var play = Play.NewGame();
		// Bread added with the false flag, the same flag used for the count below.
		Game.AddItem("bread", 30, false);
		// These two values are what make a theft be reported on arriving home from Camp.
		Game.PlayerData.robberData.lastData = -20;
		play.GoTo("Camp");
		Game.hour = 23.5f;
		string screen = play.Do(Play.GoHome);
		Assert.Contains("Thieves came while you were away. They took: Bread:", screen);
		// The count must fall below 32, the 30 added plus the 2 a new game holds, so something was
		// taken.
		Assert.True(Game.GetItemCount("bread", false) < 32);
		// Get all, then take it: one traces item results and the robber panel closes.
		play.Do("click UICtrl/uiRoot/robber/uiRobberRoot/getAllBtn", "click UICtrl/uiRoot/robber/uiRobberRoot/takeItBtn");
		Assert.Equal(1, Game.GetItemCount("traces"));
		Assert.DoesNotContain("uiRobberRoot", play.Screen);
	}

	[Fact]
	public void TracesLeftBehindAddUpOverTheNextTheft()
	{
		var play = Play.NewGame();
		Game.AddItem("bread", 30, false);
		for (int i = 0; i < 2; i++)
		{
			Game.PlayerData.robberData.lastData = -20;
			play.GoTo("Camp");
			Game.hour = 23.5f;
			Assert.Contains("They took: Bread:", play.Do(Play.GoHome));
			// The first theft's traces are left with takeItBtn and the second's are collected with
			// get all. Both are counted, giving 2.
			play.Do("click UICtrl/uiRoot/robber/uiRobberRoot/" + (i == 0 ? "takeItBtn" : "getAllBtn"));
		}
		Assert.Equal(2, Game.GetItemCount("traces"));
	}

	[Fact]
	public void GameOverContinuesFromTheSaveByAdOrFreeAndReplayStartsOver()
	{
		var play = Play.NewGame();
		const string G = "UICtrl/uiRoot/gameOver/uiGameOverRoot/";
		Game.AddItem("gem", 7);
		// The save holds 7 gems, and the gold added afterwards is not in it.
		play.Do("click UICtrl/uiRoot/building/settingBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/saveBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/backBtn");
		Game.AddItem("gold", 1);
		// Damage of 200 kills the player. Continue with an ad loads the save: hp 100, 7 gems and
		// no gold.
		Game.PlayerStateChange("hp", 200, true);
		Assert.Contains("Cause of death: Wounds", play.Screen);
		play.Do("click " + G + "continueBtn", "click UICtrl/uiRoot/box/uiBoxRoot/okBtn");
		Assert.Contains("ad: rewarded video shown", play.Log);
		Assert.DoesNotContain("uiGameOverRoot", play.Screen);
		Assert.Equal(100, Game.GetPlayerStateAmount("hp"));
		Assert.Equal(7, Game.GetItemCount("gem"));
		Assert.Equal(0, Game.GetItemCount("gold"));

		// With no ad ready, Continue after a hunger death still closes game over and keeps the
		// save's gems.
		UnityAdsSDK.Instance.ready = false;
		Game.PlayerStateChange("full", 200, true);
		Assert.Contains("Cause of death: Hunger", play.Screen);
		Assert.DoesNotContain("uiGameOverRoot", play.Do("click " + G + "continueBtn"));
		Assert.Equal(7, Game.GetItemCount("gem"));

		// Replay after another death starts over at the guide quest with no gems.
		Game.PlayerStateChange("hp", 200, true);
		string screen = play.Do("click " + G + "replayBtn");
		Assert.Contains(Q + "act2Btn", screen);
		Assert.Equal(0, Game.GetItemCount("gem"));
	}

	[Fact]
	public void SettingsToggleAutoSaveAndSoundSaveOpenLinksAndRestartOnConfirm()
	{
		var play = Play.NewGame();
		const string S = "UICtrl/uiRoot/setting/uiSettingRoot/", Box = "UICtrl/uiRoot/box/uiBoxRoot/";
		// saveToggle off clears GoOutSave, and soundToggle turns sound off. Log is then cleared,
		// so the trip out and back can be checked for no save tip and no sound line.
		play.Do("click UICtrl/uiRoot/building/settingBtn", "set " + S + "saveToggle off", "click " + S + "soundToggle");
		Assert.False(Game.GoOutSave);
		Assert.False(SoundManager.Instance.SoundOpen);
		play.Log = string.Empty;
		play.Do("click " + S + "backBtn", "click UICtrl/uiRoot/building/goBtn", "click UICtrl/uiRoot/placeList/uiPlaceRoot/backBtn");
		Assert.DoesNotContain("tip: Game saved.", play.Log);
		Assert.DoesNotContain("sound:", play.Log);

		// Sound goes back on, a manual save logs its tip, and each of the three link buttons logs
		// an OpenURL line.
		play.Do("click UICtrl/uiRoot/building/settingBtn", "click " + S + "soundToggle", "click " + S + "saveBtn", "click " + S + "qqBtn", "click " + S + "rateUsBtn", "click " + S + "moreGameBtn");
		Assert.True(SoundManager.Instance.SoundOpen);
		Assert.Contains("tip: Game saved.", play.Log);
		Assert.Contains("OpenURL: http://qq.example/join-group", play.Log);
		Assert.Contains("OpenURL: market://details?id=", play.Log);
		Assert.Contains("OpenURL: http://moregames.example/post/more-games", play.Log);

		// restartGame asks through the box. Cancel returns to the settings panel, and ok starts
		// over at the guide quest.
		Assert.Contains("Start a new game? Your save will be lost.", play.Do("click " + S + "restartGame"));
		Assert.Contains(S + "saveBtn", play.Do("click " + Box + "cancelBtn"));
		string screen = play.Do("click " + S + "restartGame", "click " + Box + "okBtn");
		Assert.Contains(Q + "act2Btn", screen);
		Assert.DoesNotContain(S, screen);
	}

	[Fact]
	public void DebugPanelInADebugBuildAddsItemsByIdOrNameAndADay()
	{
		var play = new Play();
		// A DEBUG build: the scene is built again and GameManager's mode set before its Start runs.
		SceneBuilder.Build(SceneBuilder.FindDataDir());
		typeof(GameManager).GetField("mode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, "DEBUG");
		Shell.Settle();
		play.Home();
		const string G = "UICtrl/uiRoot/debug/uiDebugRoot/";
		// amountInput keeps 3, so Gold, entered by name, also gets 3. The unknown id "nothing" is
		// written to the log.
		play.Do("click UICtrl/uiRoot/building/debugBtn", "set " + G + "itemIdInput gem", "set " + G + "amountInput 3", "click " + G + "addItem");
		play.Do("set " + G + "itemIdInput Gold", "click " + G + "addItem", "set " + G + "itemIdInput nothing", "click " + G + "addItem");
		Assert.Equal(3, Game.GetItemCount("gem"));
		Assert.Equal(3, Game.GetItemCount("gold"));
		Assert.Contains("nothing", play.Log);
		// addDay makes day 2, and back closes the debug panel.
		play.Do("click " + G + "addDay");
		Assert.Equal(2, Game.day);
		Assert.DoesNotContain(G, play.Do("click " + G + "backBtn"));
	}

	[Fact]
	public void DungeonRoomChoiceFollowsKeysRoomCountAndDepth()
	{
		var play = Play.NewGame("dunguen");
		play.GoTo("Dungeon");
		play.Click("Sky Dungeon", "dungeonBtn");
		DungeonManager dm = DungeonManager.Instance;
		// On floor 1 each expected chance is its base value times 44/45: 0.6 for a fight when
		// searching, and 0.1 for a fight and 0.3 for a reward when sneaking.
		Assert.Equal(0.6f * 44 / 45, dm.GetBattleChance("search"), 4);
		Assert.Equal(0.1f * 44 / 45, dm.GetBattleChance("sneak"), 4);
		Assert.Equal(0.3f * 44 / 45, dm.GetRewardChance("sneak"), 4);

		// At floor 45 nothing is rewarded or fought; past 45 rooms a floor forces a key room, or an empty one with a key.
		dm.stairCount = 45;
		Assert.Equal(0f, dm.GetBattleChance("search"));
		dm.roomCount = 45;
		dm.GetNewRoom("search");
		Assert.Equal(DungeonUIState.DungeonGetKey, UICtrl.Instance.dungeon.uiState);
		Game.AddItem("dungeonKey", 1);
		dm.roomCount = 45;
		dm.GetNewRoom("search");
		Assert.Equal(DungeonUIState.DungeonEmpty, UICtrl.Instance.dungeon.uiState);

		// A key room never comes with a key in the bag, a locked chest never without one.
		for (int i = 0; i < 60; i++)
		{
			dm.roomCount = 0;
			dm.GetNewRoom("search");
			Assert.NotEqual(DungeonUIState.DungeonGetKey, UICtrl.Instance.dungeon.uiState);
		}
		Game.UseItem("dungeonKey", 1, ItemUseSource.Bag);
		for (int i = 0; i < 60; i++)
		{
			dm.roomCount = 0;
			dm.GetNewRoom("search");
			Assert.NotEqual(DungeonUIState.DungeonUseKey, UICtrl.Instance.dungeon.uiState);
		}
	}

	[Fact]
	public void TradeValueIsThreeQuartersOfWhatIsOfferedFloorPricedAndCapped()
	{
		var play = Play.NewGame();
		var gf = GlobalFunction.Instance;
		Assert.Equal(20, gf.GetValue("water"));
		Assert.Equal(15, gf.GetValue("psPotion"));
		Assert.Equal(23, gf.GetValue("scroll"));
		// A total is three quarters of the summed value, so one Water worth 20 totals 15.
		Assert.Equal(15, gf.GetTotalValue(new System.Collections.Generic.Dictionary<string, int> { { "water", 1 } }));
		Assert.Equal(32, gf.GetTotalValue(new System.Collections.Generic.Dictionary<string, int> { { "gem", 2 }, { "wood", 3 } }));

		// The iron offer's cap is 10, and it doubles to 20 with one level of seller.
		TradeData iron = DBManager.Instance.GetTradeData("iron");
		Assert.Equal(10, Game.GetTradeMaxAmount(iron));
		Game.AddSkillLevel("seller");
		Assert.Equal(20, Game.GetTradeMaxAmount(iron));

		Merchants();
		Game.AddItem("wood", 1);
		play.Do("click UICtrl/uiRoot/building/tradeBtn");
		play.Click("Iron merchant", "tradingBtn");
		// One Wood is worth too little for Iron, while one Water buys 4 Iron.
		Assert.Contains("That is not enough. Offer more.", play.Tap("Wood"));
		Assert.Contains("For that I give you 4 Iron.", play.Tap("Water"));
	}

	[Fact]
	public void MerchantListHidesRowsLeftOverFromSkippedOffers()
	{
		var play = Play.NewGame();
		Merchants();
		// The list is opened and closed first so the offers exist. Then iron's stock drops to 0
		// and oldCaravan gets 5. Reopening must show exactly 5 trade buttons, no Iron merchant,
		// and Parts merchant once.
		play.Do("click UICtrl/uiRoot/building/tradeBtn", "click UICtrl/uiRoot/tradeList/uiTradeRoot/goHomeBtn");
		Game.PlayerData.tradeDic["iron"] = 0;
		Game.PlayerData.tradeDic["oldCaravan"] = 5;
		string screen = play.Do("click UICtrl/uiRoot/building/tradeBtn");
		Assert.Equal(5, screen.Split('\n').Count(l => l.Contains("tradingBtn [button]")));
		Assert.DoesNotContain("Iron merchant", screen);
		Assert.Equal(1, screen.Split('\n').Count(l => l.Contains("\"Parts merchant\"")));
	}
}
