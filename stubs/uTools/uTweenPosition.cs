// Stand-in for the uTools tween library: position tween.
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
}
