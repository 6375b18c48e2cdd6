// Stand-in for the uTools tween library: what a tween does at its end.
namespace uTools
{
	/// <summary>
	/// Once stops at the end and fires onFinished; Loop starts again from the beginning; PingPong
	/// turns round. Loop and PingPong never finish.
	/// </summary>
	public enum LoopStyle
	{
		Once,
		Loop,
		PingPong,
	}
}
