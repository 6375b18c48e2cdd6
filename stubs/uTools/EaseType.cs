// Stand-in for the uTools tween library: the easing curves this replacement offers.
namespace uTools
{
	/// <summary>
	/// How the tween's progress (0 to 1 in time) maps to progress in value.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeOutQuad,
	}
}
