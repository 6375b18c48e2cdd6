/// <summary>
/// Outcome of an interstitial ad. Callers test only for Fail; Success is what a shown ad reports.
/// </summary>
public enum EGadState
{
	Fail,
	Success,
}
