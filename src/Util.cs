using UnityEngine;

/// <summary>
/// Links out of the game: store pages and the players' QQ group.
/// </summary>
public static class Util
{
	/// <summary>
	/// Store page address; the app id is appended.
	/// </summary>
	public static string MarketUrl = "market://details?id=";

	/// <summary>
	/// Placeholder address of the players' QQ group.
	/// </summary>
	public static string QQGroupUrl = "http://qq.example/join-group";

	public static void OpenOnMarket(string appId)
	{
		Application.OpenURL(MarketUrl + appId);
	}

	public static void JionQQ()
	{
		Application.OpenURL(QQGroupUrl);
	}
}
