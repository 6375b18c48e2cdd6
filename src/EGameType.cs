/// <summary>
/// Identifies a game of the maker's list. No member is named in code; values come from data as
/// numbers, and 0 is the default for Main.gameType.
/// </summary>
public enum EGameType
{
}
