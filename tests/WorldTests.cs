/*
 * Drives the game's world features end to end through the Play helper, which starts a game, sends
 * click and set commands to named UI paths, and returns the screen as text lines to search. Each
 * test starts from Play.NewGame, or from At, which also travels to a place. Tests reach into
 * GameManager, BattleManager, DBManager and UICtrl singletons to set up stamina, items, monsters
 * or quests directly, then check the result both on screen and in player data. The third argument
 * of PlayerStateChange takes the amount away when true, as the stamina and sanity numbers below
 * show.
 */
using System.Linq;
using Xunit;

/// <summary>Out in the world: going out, places, gathering, picking up, hunting and battle, place missions.</summary>
public class WorldTests
{
	/// <summary>
	/// Path prefixes of the place list, place resource, quest and battle panels; screen lines begin
	/// with these, so assertions can name a child element exactly.
	/// </summary>
	const string PlaceList = "UICtrl/uiRoot/placeList/uiPlaceRoot/gridTsf/";
	const string Res = "UICtrl/uiRoot/placeResource/uiPlaceResourceRoot/";
	const string Quest = "UICtrl/uiRoot/quest/uiQuestRoot/";
	const string Battle = "UICtrl/uiRoot/battle/uiBattleRoot/";

	/// <summary>From a new game to the place of that name.</summary>
	static Play At(string place)
	{
		// Every test that uses this starts its own new game, so values such as stamina 100 hold at
		// arrival.
		var play = Play.NewGame();
		play.GoTo(place);
		return play;
	}

	[Fact]
	public void GoOutListsOpenPlacesMarksNewOnesAndSpendsTravelTime()
	{
		var play = Play.NewGame();
		string list = play.Do("click UICtrl/uiRoot/building/goBtn");
		// A place not yet visited carries the new marker, and its travel time of 1 is shown;
		// Forest stays hidden until a mission opens it.
		Assert.Contains(PlaceList + "placeListItem/nameText \"Camp<color=#00ff00>new</color>\"", list);
		Assert.Contains(PlaceList + "placeListItem/timeText \"1\"", list);
		Assert.DoesNotContain("Forest", list);

		string camp = play.Do("click " + PlaceList + "placeListItem/goBtn");
		Assert.Contains("season/placeText \"Camp\"", camp);
		Assert.DoesNotContain("placeList/uiPlaceRoot", camp);
		// The log line records the one unit of travel time that the list showed.
		Assert.Contains("添加时间： 1", play.Log);

		play.Do(Play.GoHome);
		list = play.Do("click UICtrl/uiRoot/building/goBtn");
		// After one visit the marker is gone and the plain name remains.
		Assert.Contains(PlaceList + "placeListItem/nameText \"Camp\"", list);
	}

	[Fact]
	public void PlaceShowsMissionResourcePickHuntAndDungeonRowsAndGoesHome()
	{
		var play = At("Camp");
		string camp = play.Screen;
		Assert.Contains("nameText \"<color=#9694D8>Merchant road</color>\"", camp);
		Assert.Contains("nameText \"Trees\"", camp);
		Assert.Contains("totalCountText \"20\"", camp);
		Assert.Contains("requireText \"Axe<color=#00FF00>1</color>Stamina<color=#00FF00>5</color>\"", camp);
		Assert.Contains("nameText \"Pick up\"", camp);
		Assert.Contains("previewText \"Rabbit (very few)\\nWolf (very few)\"", camp);
		// Camp has no dungeon rows; those belong only to the dungeon place.
		Assert.DoesNotContain("dungeonBtn", camp);
		Assert.Contains("season/placeText \"Home\"", play.Do(Play.GoHome));

		// The cave mission (Forest, five wood) opens the dungeon; played by hand, shortened here.
		GameManager.Instance.AddNewPlace("dunguen");
		string dungeon = play.GoTo("Dungeon");
		Assert.Contains("season/placeText \"Dungeon\"", dungeon);
		Assert.Contains("dungeonBtn/dungeonBtnText \"Sky Dungeon(1/50)\"", dungeon);
		Assert.Contains("dungeonBtn/dungeonBtnText \"Soul Dungeon(1/50)\"", dungeon);
		Assert.Contains("nameText \"<color=#9694D8>Stone tablet</color>\"", dungeon);
		// The dungeon has its own rows, so Camp's tree row must not carry over.
		Assert.DoesNotContain("Trees", dungeon);
	}

	[Fact]
	public void GatherSpendsToolAndStaminaRepeatsAndTakesAll()
	{
		var play = At("Camp");
		play.Click("Trees");
		// The asserted 85 stamina and 17 trees equal three chops of five stamina and one tree each
		// from 100 and 20, and the six wood equal three chops of two.
		string res = play.Do("click " + Res + "actionBtn", "click " + Res + "actionBtn");
		Assert.Contains(Res + "itemGridTsf/uiItem#1/rootObj/amountText \"6\"", res);
		Assert.Contains("psItem/amountText \"85\"", res);
		Assert.Contains("totalCountText \"17\"", res);
		// The first bag item's bar drops below full as the tool is used.
		Assert.Contains("bag/gridTsf/uiItem#1/rootObj/barObj/barImage [fill 0.94]", res);

		string bag = play.Do("click " + Res + "getAllBtn");
		// Taking all moves the gathered wood into the bag as a new fourth slot.
		Assert.Contains("bag/gridTsf/uiItem#4/rootObj/nameText \"<color=#ADAD73>Wood</color>\"", bag);
		Assert.Contains("bag/gridTsf/uiItem#4/rootObj/amountText \"6\"", bag);

		// Too tired to chop again: the tip names the missing stamina and nothing is spent.
		GameManager.Instance.PlayerStateChange("ps", 77, true);
		play.Do("click " + Res + "actionBtn");
		Assert.DoesNotContain("tip: Not enough", play.Log);
		res = play.Do("click " + Res + "actionBtn");
		Assert.Contains("tip: Not enough Stamina.", play.Log);
		// The failed chop left stamina at 3 and the trees at 16, so nothing was spent on it.
		Assert.Contains("psItem/amountText \"3\"", res);
		Assert.Contains("totalCountText \"16\"", res);
	}

	[Fact]
	public void PickingUpDrawsLooseItemsForThreeStamina()
	{
		var play = At("Camp");
		string things = play.Click("Pick up");
		// Arriving at Camp leaves stamina at 100, and one pick up costs 3.
		Assert.Contains("psItem/amountText \"97\"", things);
		// Picking up has no repeat button, unlike gathering.
		Assert.DoesNotContain(Res + "actionBtn", things);
		Assert.Contains(Res + "itemGridTsf/uiItem#2/rootObj/nameText", things);

		string bag = play.Do("click " + Res + "getAllBtn");
		Assert.Contains("bag/gridTsf/uiItem#5/rootObj/amountText", bag);
	}

	[Fact]
	public void PickingUpNeedsItsStaminaTakesEachDrawOnceAndTheLastItems()
	{
		var play = At("Camp");
		// 100 minus 98 leaves 2, one short of the 3 a pick up needs.
		GameManager.Instance.PlayerStateChange("ps", 98, true);
		Assert.Contains("psItem/amountText \"2\"", play.Click("Pick up"));
		Assert.Contains("tip: Not enough Stamina.", play.Log);

		// 22 loose items give 4 draws, each taken from the stock once.
		GameManager.Instance.PlayerStateChange("ps", 98, false);
		play.Click("Pick up");
		play.Do("click " + Res + "getAllBtn");
		// Four draws from 22 loose items leave 18, so each draw removes its item from the place's
		// stock.
		Assert.Equal(18, GameManager.Instance.PlayerData.placeDataDic["camp"].thingsList.Sum(t => t.hValue));

		// No more left than draws: all of it is handed out and the row goes.
		GameManager.Instance.PlayerData.placeDataDic["camp"].thingsList = GlobalFunction.Instance.SplitStringHKeyValueFloat("wood:1,water:1");
		string things = play.Click("Pick up");
		Assert.Contains(Res + "itemGridTsf/uiItem#2/rootObj/amountText \"1\"", things);
		Assert.Empty(GameManager.Instance.PlayerData.placeDataDic["camp"].thingsList);
		// With the stock empty the row is dropped from the place screen.
		Assert.DoesNotContain("\"Pick up\"", things);
	}

	[Fact]
	public void HuntStartsABattleWonByAttacksWithLootToTake()
	{
		var play = At("Camp");
		string battle = play.Click("Hunting ground");
		Assert.Contains(Battle + "monster/nameText \"Rabbit\"", battle);
		Assert.Contains(Battle + "weapon1/selectWeaponDropDown [dropdown 0: Fists]", battle);
		// Fists show 3 damage against the rabbit's 1.
		Assert.Contains(Battle + "weapon2/damageVSText \"3vs1\"", battle);
		Assert.Contains(Battle + "run/rangeChanceText \"Escape chance: 90%\"", battle);

		play.Do("click " + Battle + "weapon2/actionBtn");
		// One fist hit of 3 takes the rabbit from 10 to 7.
		Assert.Contains("monster/hpText \"7/10\"", play.Screen);
		string won = play.Fight();
		// After the win the battle panel is gone and the loot shows on the resource panel.
		Assert.DoesNotContain(Battle, won);
		Assert.Contains(Res + "itemGridTsf/uiItem#1/rootObj/nameText \"<color=#74AB6A>Raw meat</color>\"", won);

		string bag = play.Do("click " + Res + "getAllBtn");
		Assert.Contains("bag/gridTsf/uiItem#4/rootObj/nameText \"<color=#74AB6A>Raw meat</color>\"", bag);
		// The first monster entry of Camp is counted down after the kill and stands at 4.
		Assert.Equal(4, GameManager.Instance.PlayerData.placeDataDic["camp"].mstList[0].hValue);

		// Once every monster is gone the row says so, and hunting only shows that tip.
		GameManager.Instance.PlayerData.placeDataDic["camp"].mstList.Clear();
		// Going back rebuilds the hunt row, which now shows the empty text.
		Assert.Contains("previewText \"There is nothing left to hunt here.\"", play.Do("click " + Res + "backBtn"));
		// With no monsters the hunt click opens no battle and only raises the tip.
		Assert.DoesNotContain(Battle, play.Click("Hunting ground"));
		Assert.Contains("tip: There is nothing left to hunt here.", play.Log);
	}

	[Fact]
	public void AbsorbRestoresSanityAfterAWinOnlyOnceLearned()
	{
		var play = Play.NewGame();
		// Sanity goes from 100 to 80.
		GameManager.Instance.PlayerStateChange("san", 20, true);
		BattleManager.Instance.StartBattle(DBManager.Instance.GetMstData("rabbit"));
		play.Fight();
		// Without the absorb skill a win leaves sanity at 80.
		Assert.Equal(80, GameManager.Instance.GetPlayerStateAmount("san"));
		GameManager.Instance.AddSkillLevel("absorb");
		BattleManager.Instance.StartBattle(DBManager.Instance.GetMstData("rabbit"));
		play.Fight();
		// With absorb learned the same win adds 5, giving 85.
		Assert.Equal(85, GameManager.Instance.GetPlayerStateAmount("san"));
	}

	[Fact]
	public void PlaceMissionsGiveOpenAndLinkOut()
	{
		var play = At("Camp");
		string man = play.Click("Thirsty old man");
		Assert.Contains(Quest + "actBtn/actBtnText \"Give Water<color=#00FF00>1</color>\"", man);
		man = play.Do("click " + Quest + "actBtn");
		Assert.Contains(Quest + "dialogText \"Thank you. Beware of the thieves in the forest.\"", man);
		Assert.Contains("bag/gridTsf/uiItem#2/rootObj/amountText \"1\"", man);
		Assert.DoesNotContain("Thirsty old man", play.Do("click " + Quest + "backBtn"));

		play.Click("Tracks");
		Assert.Contains(Quest + "dialogText \"You follow the tracks and find a forest.\"", play.Screen);
		play.Do("click " + Quest + "backBtn");
		Assert.Contains("forest", GameManager.Instance.PlayerData.placeList);

		play.Click("Developer");
		play.Do("click " + Quest + "actBtn", "click " + Quest + "act2Btn");
		Assert.Contains("OpenURL: http://qq.example/join-group", play.Log);
		Assert.Contains("OpenURL: market://", play.Log);
	}

	[Fact]
	public void PrefixesWeakenOnlyTheirWeapontypeAndRunDependsOnTheChase()
	{
		var play = Play.NewGame();
		GameManager.Instance.AddItem("woodStaff", 1, true);
		// A copy of the wolf data gets the prefixes, so the database entry is left as it was.
		var wolf = new MonsterData(DBManager.Instance.GetMstData("wolf"));
		wolf.prefixList.Add("def");
		wolf.prefixList.Add("atk");
		BattleManager.Instance.StartBattle(wolf);
		string battle = play.Do();
		// Fists do 3 against the rabbit but 2 here, so the def prefix weakens the fist attack.
		Assert.Contains(Battle + "weapon1/damageVSText \"2vs9\"", battle);
		// The wooden staff keeps its full 10 under def.
		Assert.Contains(Battle + "weapon2/damageVSText \"10vs9\"", play.Do("set " + Battle + "weapon2/selectWeaponDropDown Wooden staff"));
		GameManager.Instance.PlayerData.playerStateAmountDic["san"] = 10;
		// With sanity at 10 the staff shows 6; picking Fists first forces the dropdown to fire its
		// change again when the staff is chosen.
		Assert.Contains(Battle + "weapon2/damageVSText \"6vs9\"", play.Do("set " + Battle + "weapon2/selectWeaponDropDown Fists", "set " + Battle + "weapon2/selectWeaponDropDown Wooden staff"));
		GameManager.Instance.PlayerData.playerStateAmountDic["san"] = 100;

		wolf.prefixList[0] = "magic";
		// Under the magic prefix the fists are back to 3 while the staff falls from 10 to 5, so
		// each prefix weakens only its own weapon type.
		Assert.Contains(Battle + "weapon2/damageVSText \"3vs9\"", play.Do("set " + Battle + "weapon2/selectWeaponDropDown Fists"));
		Assert.Contains(Battle + "weapon2/damageVSText \"5vs9\"", play.Do("set " + Battle + "weapon2/selectWeaponDropDown Wooden staff"));

		// No way out from a monster that always gives chase: each try costs a hit.
		wolf.chasechance = 1;
		string stuck = play.Do("click " + Battle + "run/actionBtn", "click " + Battle + "run/actionBtn");
		// Two failed escapes at 9 damage each take hp from 100 to 82.
		Assert.Contains(Battle + "self/hpText \"82/100\"", stuck);
		Assert.Contains("battleLog \"You fail to escape. You take 9 damage. \\nYou fail to escape.", stuck);

		// A ninja jacket halves the chase; a monster that never chases lets you go.
		wolf.chasechance = 0.6f;
		GameManager.Instance.PlayerData.equipDic.Add("body", new HKeyValue<string, int>("ninjaJacket", 1));
		// A chase chance of 0.6 halved by the jacket is 0.3, shown as 70% escape; the attack click
		// makes the panel redraw.
		Assert.Contains(Battle + "run/rangeChanceText \"Escape chance: 70%\"", play.Do("click " + Battle + "weapon1/actionBtn"));
		wolf.chasechance = 0;
		// With a chase chance of 0 one run attempt ends the battle.
		Assert.DoesNotContain(Battle, play.Do("click " + Battle + "run/actionBtn"));
	}

	[Fact]
	public void AWeaponCostIsPaidOnlyByThatWeaponAndAMissingOneShowsItsTip()
	{
		var play = Play.NewGame();
		GameManager.Instance.AddItem("spear", 1, true);
		GameManager.Instance.AddItem("bow", 1, true);
		BattleManager.Instance.StartBattle(DBManager.Instance.GetMstData("bear"));
		string battle = play.Do("set " + Battle + "weapon1/selectWeaponDropDown Spear");
		// The spear's cost of 2 stamina appears on its row.
		Assert.Contains(Battle + "weapon1/requireText \"Stamina<color=#00FF00>2</color>\"", battle);

		play.Do("set " + Battle + "weapon1/selectWeaponDropDown Fists", "click " + Battle + "weapon1/actionBtn");
		// A fist attack costs nothing, so stamina stays 100.
		Assert.Contains("psItem/amountText \"100\"", play.Screen);
		play.Do("set " + Battle + "weapon1/selectWeaponDropDown Spear", "click " + Battle + "weapon1/actionBtn");
		// The spear attack takes 2, leaving 98.
		Assert.Contains("psItem/amountText \"98\"", play.Screen);

		// Keeps the monster's hp line to prove the failed bow attack dealt no damage.
		string hp = play.Screen.Split('\n').Single(l => l.StartsWith(Battle + "monster/hpText"));
		play.Do("set " + Battle + "weapon2/selectWeaponDropDown Bow", "click " + Battle + "weapon2/actionBtn");
		Assert.Contains("tip: Not enough Arrow.", play.Log);
		Assert.Contains(hp, play.Screen);
	}

	[Fact]
	public void MissionsThatGiveRecordOpenPlacesAndKeepTheirRewardsToTake()
	{
		var play = Play.NewGame();
		UICtrl.Instance.quest.Show("thief_1");
		Assert.Contains(Quest + "dialogText \"Thieves hide in the forest.\\nTheir chief carries something precious.\"", play.Do());
		// A mission that only gives is recorded in the event list as soon as it is shown.
		Assert.Contains("thief_1", GameManager.Instance.PlayerData.eventList);

		UICtrl.Instance.quest.Show("oldChest");
		string chest = play.Do();
		Assert.Contains(Quest + "itemGridTsf/uiItem#1/rootObj/nameText \"<color=#ADAD73>Gold</color>\"", chest);
		Assert.Contains(Quest + "itemGridTsf/uiItem#2/rootObj/nameText \"<color=#9694D8>Bread</color>\"", chest);
		Assert.Contains("oldChest", GameManager.Instance.PlayerData.eventList);
		string bag = play.Do("click " + Quest + "getAllBtn", "click " + Quest + "backBtn");
		// The bread stack reaching 3 shows the chest's bread went on top of what a new game
		// already holds.
		Assert.Contains("bag/gridTsf/uiItem#3/rootObj/amountText \"3\"", bag);
		Assert.Contains("bag/gridTsf/uiItem#4/rootObj/nameText \"<color=#ADAD73>Gold</color>\"", bag);

		UICtrl.Instance.quest.Show("warMap");
		string map = play.Do();
		Assert.Contains(Quest + "getAllBtn [button]", map);
		// Showing the war map opens both places at once, before any reward is taken.
		Assert.Contains("fire", GameManager.Instance.PlayerData.placeList);
		Assert.Contains("ice", GameManager.Instance.PlayerData.placeList);
		// Leaving with rewards still on the table asks for confirmation first.
		Assert.Contains("uiBoxRoot/contentText \"Leave the remaining items behind?\"", play.Do("click " + Quest + "backBtn"));
		play.Do("click UICtrl/uiRoot/box/uiBoxRoot/okBtn");
		Assert.DoesNotContain("uiQuestRoot", play.Screen);
		// Bread is still 3, so the war map rewards left behind were not added.
		Assert.Equal(3, GameManager.Instance.GetItemCount("bread"));
	}

	[Fact]
	public void MissionsThatWantTakeTheItemsTeachRepeatOrRaiseAMonster()
	{
		var play = Play.NewGame();
		UICtrl.Instance.quest.Show("learnSmith");
		play.Do("click " + Quest + "actBtn");
		// Without gold the give fails with a tip naming the item.
		Assert.Contains("tip: Not enough Gold.", play.Log);
		GameManager.Instance.AddItem("gold", 6, true);
		UICtrl.Instance.quest.Show("learnSmith");
		string learnt = play.Do("click " + Quest + "actBtn");
		Assert.Contains(Quest + "dialogText \"You learned the basics. You can now learn: Smithing\"", learnt);
		// Learning costs 2 of the 6 gold, leaving 4.
		Assert.Equal(4, GameManager.Instance.GetItemCount("gold"));

		// The money changer trades as often as you pay; each trade adds to the rewards on the table.
		play.Do("click " + Quest + "backBtn");
		UICtrl.Instance.quest.Show("exchange");
		string changed = play.Do("click " + Quest + "actBtn", "click " + Quest + "actBtn");
		// Two trades of 2 gold leave 0 gold and put 2 of the reward on the table.
		Assert.Contains(Quest + "itemGridTsf/uiItem#1/rootObj/amountText \"2\"", changed);
		// With no gold left the cost of 2 is now shown in the #FF0000 tag instead of #00FF00.
		Assert.Contains(Quest + "actBtn/actBtnText \"Give Gold<color=#FF0000>2</color>\"", changed);

		GameManager.Instance.AddItem("meat", 2, true);
		UICtrl.Instance.quest.Show("graveEvent");
		string grave = play.Do("click " + Quest + "actBtn");
		Assert.Contains(Quest + "dialogText \"The ground shakes. Something climbs out of the grave!\"", grave);
		Assert.Contains(Quest + "itemGridTsf/uiItem#1/rootObj/nameText \"<color=#222222>Return scroll</color>\"", grave);
		string ghost = play.Do("click " + Quest + "getAllBtn", "click " + Quest + "backBtn");
		// Backing out of the grave mission starts a battle with the ghost.
		Assert.Contains(Battle + "monster/nameText \"Ghost\"", ghost);
		// Both pieces of meat added before were taken by the give.
		Assert.Equal(0, GameManager.Instance.GetItemCount("meat"));
	}

	[Fact]
	public void GiveChecksTheBagAgainWhenPressed()
	{
		var play = Play.NewGame();
		UICtrl.Instance.quest.Show("hunter");
		// Takes away the 2 bread from the new game's bag after the quest panel is already shown.
		GameManager.Instance.UseItem("bread", 2);
		string screen = play.Do("click " + Quest + "actBtn");
		Assert.Contains("tip: Not enough Bread.", play.Log);
		// The button redraws with the unaffordable cost, and the mission is not recorded.
		Assert.Contains(Quest + "actBtn/actBtnText \"Give Bread<color=#FF0000>1</color>\"", screen);
		Assert.DoesNotContain("hunter", GameManager.Instance.PlayerData.eventList);

		// Given once, the reward is taken once: seeing the hunter again rolls no new one.
		GameManager.Instance.AddItem("bread", 1);
		play.Do("click " + Quest + "actBtn", "click " + Quest + "getAllBtn", "click " + Quest + "backBtn");
		// The hunter's reward added one gold to the bag.
		Assert.Equal(1, GameManager.Instance.GetItemCount("gold"));
		UICtrl.Instance.quest.Show("hunter");
		Assert.Contains(Quest + "dialogText \"Thanks! Take this.\"", play.Do("click " + Quest + "getAllBtn"));
		// Showing the hunter again and taking all adds no more gold, since the reward was already
		// taken.
		Assert.Equal(1, GameManager.Instance.GetItemCount("gold"));
	}
}
