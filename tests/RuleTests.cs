/*
 * Checks two shared helpers right after a fresh Play start. An event pushed by enum must reach a
 * listener registered under its name string. The id:amount list parser is checked on good and bad
 * input.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class RuleTests
{
	[Fact]
	public void EventPushedByEnumReachesStringListener()
	{
		new Play();
		var got = new List<object>();
		EventManager.Instance.Register("Event_UpdateBag", (sender, e) => got.Add(e.eventArgs.args[0]));
		EventManager.Instance.PushEvent(GameEvent_Type.Event_UpdateBag, null, "axe");
		Assert.Equal(new object[] { "axe" }, got);
	}

	[Fact]
	public void IdAmountListsParseAndSkipEntriesWithoutAColon()
	{
		new Play();
		// Two entries are kept, with spaces trimmed. The trailing "0" has no colon and is skipped,
		// and a non-numeric amount such as "x" throws FormatException.
		var parsed = GlobalFunction.Instance.SplitStringHKeyValue("wood:3, stone : 2,0");
		Assert.Equal(2, parsed.Count);
		Assert.Equal("stone", parsed[1].hKey);
		Assert.Equal(2, parsed[1].hValue);
		Assert.Throws<FormatException>(() => GlobalFunction.Instance.SplitStringHKeyValue("wood:x"));
	}
}
