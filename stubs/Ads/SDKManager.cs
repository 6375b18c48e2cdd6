// Stand-in for the ad SDK switchboard; no ad network is reached.

/// <summary>
/// Gad switches the interstitial ads that UITime shows during long waits on or off.
/// </summary>
public class SDKManager : Singleton<SDKManager>
{
	public bool Gad = true;
}
