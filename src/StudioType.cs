/// <summary>
/// Make to Science equal UConst's StudioType_* numbers, which UICtrl.OpenBuilding passes to
/// Studio.Show; Tool, Weapon and Equip are the make table's tabs, stored in MakeTableData rows.
/// Tool is 0, the value a new Studio's tab starts at, so the make table first lists tools, the tab
/// whose toggle starts on.
/// </summary>
public enum StudioType
{
	Tool = 0,
	Make = 1,
	Magic = 2,
	Alchemy = 3,
	Science = 4,
	Weapon = 6,
	Equip = 7,
}
