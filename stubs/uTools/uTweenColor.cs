// Stand-in for the uTools tween library: colour tween.
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	/// <summary>
	/// Tweens the color of the Graphic (Image, Text, ...) on the same object.
	/// </summary>
	public class uTweenColor : uTweener
	{
		public Color from = Color.white;
		public Color to = Color.white;

		protected override void Apply(float t)
		{
			Graphic graphic = GetComponent<Graphic>();
			if (graphic != null)
			{
				graphic.color = Color.Lerp(from, to, t);
			}
		}
	}
}
