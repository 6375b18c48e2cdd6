/// <summary>
/// Difficulty column of the ExcelExample sheet. No member is named in code; rows hold it as a
/// number.
/// </summary>
public enum Difficulty
{
}
