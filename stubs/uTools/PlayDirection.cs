// Stand-in for the uTools tween library: the direction Play runs a tween in.
namespace uTools
{
	/// <summary>
	/// Forward goes from -> to.
	/// </summary>
	public enum PlayDirection
	{
		Forward = 1,
	}
}
