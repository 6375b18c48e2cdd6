// Stand-in for the uTools tween library: what a tween does at its end.
namespace uTools
{
	/// <summary>
	/// Once stops at the end and fires onFinished.
	/// </summary>
	public enum LoopStyle
	{
		Once,
	}
}
