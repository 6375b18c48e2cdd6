/// <summary>
/// Make to Science equal UConst's StudioType_* numbers, which UICtrl.OpenBuilding passes to
/// Studio.Show; Tool, Weapon and Equip are the make table's tabs, stored in MakeTableData rows.
/// </summary>
public enum StudioType
{
	Make = 1,
	Magic = 2,
	Alchemy = 3,
	Science = 4,
	Tool = 5,
	Weapon = 6,
	Equip = 7,
}
