/// <summary>
/// Which panel an item cell sits in; UIItem decides what a tap does from it.
/// </summary>
public enum ItemBelong
{
	Bag,
	Box,
	Well,
	Toilet_Shit,
	Toilet_MarshGas,
	Cooker_Material1,
	Cooker_Material2,
	Cooker_Finished,
	Tramp,
	PlaceResource,
	Quest,
	Trade,
	Equip,
	DungeonTrade,
	Dungeon,
	TownEvent,
	Robber,
	Pastor,
	Blacksmith,
	Stone,
	Other,
}
