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
		ShowResult shown = ready ? ShowResult.Finished : ShowResult.Failed;
		if (ready)
		{
			Debug.Log("ad: rewarded video shown (" + shown + ")");
		}
		else
		{
			Debug.Log("ad: no rewarded video ready (" + shown + ")");
		}
		if (callback != null)
		{
			callback(shown);
		}
	}
}
