// Stand-in for the Google interstitial ad service; no ad network is reached.
using System;
using UnityEngine;

/// <summary>
/// An interstitial ad "shows" at once and reports Success.
/// </summary>
public class GadSDK : Singleton<GadSDK>
{
	public void ShowInterstitialAD(Action<EGadState> callback = null)
	{
		Debug.Log("ad: interstitial shown (" + EGadState.Success + ")");
		if (callback != null)
		{
			callback(EGadState.Success);
		}
	}
}
