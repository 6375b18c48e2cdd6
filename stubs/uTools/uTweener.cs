// Stand-in for the uTools tween library: the shared timing of every tween component.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	/// <summary>
	/// Moves a factor from 0 to 1 (or back) over duration seconds of Time.deltaTime, one step per
	/// Update, and hands the eased value to Apply. Nothing moves until Play. A disabled component
	/// pauses; a Once tween disables itself at the end, then fires onFinished.
	/// </summary>
	public abstract class uTweener : MonoBehaviour
	{
		public EaseType easeType = EaseType.linear;
		public LoopStyle loopStyle = LoopStyle.Once;
		public float duration = 1f;
		public UnityEvent onFinished = new UnityEvent();

		private bool isPlaying;
		private float factor;
		private float direction = 1f;

		/// <summary>
		/// True from Play until a Once tween ends; a disabled (paused) tween still counts.
		/// </summary>
		public bool IsPlaying
		{
			get { return isPlaying; }
		}

		/// <summary>
		/// Starts from the beginning of the given direction and shows that value at once.
		/// </summary>
		public void Play(PlayDirection playDirection)
		{
			direction = playDirection == PlayDirection.Reverse ? -1f : 1f;
			factor = direction > 0f ? 0f : 1f;
			isPlaying = true;
			enabled = true;
			Sample(factor);
		}

		protected void Update()
		{
			if (!isPlaying)
			{
				return;
			}
			float step = duration > 0f ? Time.deltaTime / duration : 1f;
			factor += direction * step;
			bool pastEnd = direction > 0f ? factor >= 1f : factor <= 0f;
			if (!pastEnd)
			{
				Sample(factor);
				return;
			}

			if (loopStyle == LoopStyle.Loop)
			{
				// Wraps into 0..1, e.g. 1.2 becomes 0.2 going forward, -0.2 becomes 0.8 in reverse.
				factor -= Mathf.Floor(factor);
				Sample(factor);
			}
			else if (loopStyle == LoopStyle.PingPong)
			{
				if (factor >= 1f)
				{
					factor = 2f - factor;
					direction = -1f;
				}
				else
				{
					factor = -factor;
					direction = 1f;
				}
				Sample(factor);
			}
			else
			{
				factor = direction > 0f ? 1f : 0f;
				Sample(factor);
				isPlaying = false;
				enabled = false;
				if (onFinished != null)
				{
					onFinished.Invoke();
				}
			}
		}

		void Sample(float t)
		{
			Apply(Ease(Mathf.Clamp01(t)));
		}

		float Ease(float t)
		{
			switch (easeType)
			{
				case EaseType.easeInQuad:
					return t * t;
				case EaseType.easeOutQuad:
					return t * (2f - t);
				case EaseType.easeInOutQuad:
					return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				default:
					return t;
			}
		}

		/// <summary>
		/// Sets the target to the value at eased progress t (0 = from, 1 = to).
		/// </summary>
		protected abstract void Apply(float t);
	}
}
