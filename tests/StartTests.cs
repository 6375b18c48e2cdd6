/*
 * Walks a new game from the guide quest to home and checks the first home screen. It then saves,
 * quits and restarts on the same save file.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameShowsGuideThenHomeAndReloadsTheSave()
	{
		var play = new Play();
		Assert.Contains("quest/uiQuestRoot/act2Btn [button]", play.Screen);

		string home = play.Home();
		Assert.DoesNotContain("uiQuestRoot", home);
		Assert.Contains("playerState/hpItem/amountText \"100\"", home);
		Assert.Contains("season/timeText", home);
		Assert.Contains("bag/gridTsf/uiItem#12/itemBtn", home);
		Assert.Contains("uiItem#2/rootObj/amountText \"2\"", home);
		Assert.Contains("building/gridTsf/build/itemBtn [button]", home);

		// After Start reloads the save, the whole screen string must equal the one shown before
		// quitting, so every widget and value has to come back.
		home = play.Do("click UICtrl/uiRoot/building/settingBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/saveBtn", "click UICtrl/uiRoot/setting/uiSettingRoot/backBtn", "quit");
		play.Start();
		Assert.Equal(home, play.Screen);
	}
}
