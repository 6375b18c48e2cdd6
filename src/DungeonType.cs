/// <summary>
/// Dungeons in UConst's order; UIPlace casts 0 to 5 to these, and Dark (5) is the one that needs
/// the "stone" event.
/// </summary>
public enum DungeonType
{
	Sky,
	Fire,
	Water,
	Deep,
	Soul,
	Dark,
}
