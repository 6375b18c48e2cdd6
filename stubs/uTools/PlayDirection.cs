// Stand-in for the uTools tween library: the direction Play runs a tween in.
namespace uTools
{
	/// <summary>
	/// Forward goes from -> to, Reverse goes to -> from.
	/// </summary>
	public enum PlayDirection
	{
		Reverse = -1,
		Forward = 1,
	}
}
