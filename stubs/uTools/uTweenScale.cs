// Stand-in for the uTools tween library: scale tween.
using UnityEngine;

namespace uTools
{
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
