using System;

/// <summary>
/// One entry of the game list shown by BriveBexItem; iconName is looked up through
/// UIManager.GetGameIcon.
/// </summary>
[Serializable]
public class BriveBexData
{
	public string name;
	public string introduce;
	public string iconName;
	public EGameType gameType;
}
