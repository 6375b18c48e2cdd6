/// <summary>
/// Mission kinds, in the order UIQuest lists them. MissionData stores the number, so the order must
/// not change.
/// </summary>
public enum QuestType
{
	Dialog,
	Guide,
	Get,
	GetAndPlace,
	Place,
	Skill,
	Special,
	Want2Get,
	Want2GetAndMst,
	Want2Learn,
	Want2Place,
	Want2Quest,
	ThiefEvent,
	Developer,
}
