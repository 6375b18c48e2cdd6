/// <summary>
/// What the dungeon panel is showing; each state has its own set of visible controls.
/// </summary>
public enum DungeonUIState
{
	DungeonCome,
	DungeonEmpty,
	DungeonHome,
	DungeonTrap,
	DungeonTrapAfter,
	DungeonSeller,
	DungeonSellerDeal,
	DungeonReward,
	DungeonGetKey,
	DungeonUseKey,
	DungeonUseKeyAfter,
	DungeonRope,
}
