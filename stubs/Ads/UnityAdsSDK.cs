// Stand-in for the Unity Ads service (rewarded video ads); no ad network is reached.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// A rewarded ad "plays" at once and reports Finished. A test sets ready = false to reach the
/// no-ad branches.
/// </summary>
public class UnityAdsSDK : Singleton<UnityAdsSDK>
{
	public bool ready = true;

	public bool AdsIsReady()
	{
		return ready;
	}

	/// <summary>
	/// When no ad is ready the callback gets Failed, as the real service reports.
	/// </summary>
	public void ShowUnityAds(Action<ShowResult> callback)
	{
		Report(ready ? "rewarded video shown" : "no rewarded video ready", ready ? ShowResult.Finished : ShowResult.Failed, callback);
	}

	public static void Report<T>(string shown, T result, Action<T> callback)
	{
		Debug.Log("ad: " + shown + " (" + result + ")");
		if (callback != null)
		{
			callback(result);
		}
	}
}
