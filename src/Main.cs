using UnityEngine;

/// <summary>
/// Knows which game this is, and opens other games of the list in the store.
/// </summary>
public class Main : Singleton<Main>
{
	public EGameType gameType;

	/// <summary>
	/// This game opens its own store page, for a rating. Another game's store id is taken from the
	/// first UIManager.adsDataArray entry of the same game type that has one; without it only a
	/// log line is written.
	/// </summary>
	public void OpenGameOnMarket(BriveBexData data)
	{
		if (data.gameType == gameType)
		{
			Util.OpenOnMarket(Application.identifier);
			return;
		}
		AdsPanelData[] adsDataArray = UIManager.Instance.adsDataArray;
		for (int i = 0; i < adsDataArray.Length; i++)
		{
			if (adsDataArray[i].gameType == data.gameType && !string.IsNullOrEmpty(adsDataArray[i].appID))
			{
				Util.OpenOnMarket(adsDataArray[i].appID);
				return;
			}
		}
		Debug.Log("no store id for " + data.name);
	}
}
