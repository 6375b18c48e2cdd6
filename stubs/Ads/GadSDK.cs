// Stand-in for the Google interstitial ad service; no ad network is reached.
using System;

/// <summary>
/// An interstitial ad "shows" at once and reports Success.
/// </summary>
public class GadSDK : Singleton<GadSDK>
{
	public void ShowInterstitialAD(Action<EGadState> callback = null)
	{
		UnityAdsSDK.Report("interstitial shown", EGadState.Success, callback);
	}
}
