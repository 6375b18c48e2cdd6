/// <summary>
/// One dungeon reward: up to amount of itemId, each rolled with chance (0 to 1). DungeonManager
/// fills all three fields of an unassigned local, so there are exactly these.
/// </summary>
public struct ParseDungeonThingsData
{
	public string itemId;
	public int amount;
	public float chance;
}
