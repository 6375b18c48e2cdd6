// Stand-in for the uTools tween library: position and scale tweens.
using UnityEngine;

namespace uTools
{
	/// <summary>
	/// Tweens transform.localPosition.
	/// </summary>
	public class uTweenPosition : uTweener
	{
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.zero;

		protected override void Apply(float t)
		{
			transform.localPosition = Vector3.Lerp(from, to, t);
		}
	}

	/// <summary>
	/// Tweens transform.localScale.
	/// </summary>
	public class uTweenScale : uTweener
	{
		public Vector3 from = Vector3.one;
		public Vector3 to = Vector3.one;

		protected override void Apply(float t)
		{
			transform.localScale = Vector3.Lerp(from, to, t);
		}
	}
}
