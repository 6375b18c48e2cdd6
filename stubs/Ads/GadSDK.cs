// Stand-in for the Google interstitial ad service; no ad network is reached.
using System;
using UnityEngine;

/// <summary>
/// An interstitial ad "shows" at once and reports result. A test sets ready = false (reported as
/// Fail) or result to Fail.
/// </summary>
public class GadSDK : Singleton<GadSDK>
{
	public bool ready = true;
	public EGadState result = EGadState.Success;

	public void ShowInterstitialAD(Action<EGadState> callback = null)
	{
		EGadState shown = ready ? result : EGadState.Fail;
		if (ready)
		{
			Debug.Log("ad: interstitial shown (" + shown + ")");
		}
		else
		{
			Debug.Log("ad: no interstitial ready (" + shown + ")");
		}
		if (callback != null)
		{
			callback(shown);
		}
	}
}
