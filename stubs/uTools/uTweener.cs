// Stand-in for the uTools tween library: the shared timing of every tween component.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	/// <summary>
	/// Moves a factor from 0 to 1 over duration seconds of Time.deltaTime, one step per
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

		/// <summary>
		/// True from Play until a Once tween ends; a disabled (paused) tween still counts.
		/// </summary>
		public bool IsPlaying
		{
			get { return isPlaying; }
		}

		/// <summary>
		/// Starts from the beginning and shows that value at once.
		/// </summary>
		public void Play(PlayDirection playDirection)
		{
			factor = 0f;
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
			factor += step;
			Sample(factor);
			if (factor < 1f)
			{
				return;
			}
			isPlaying = false;
			enabled = false;
			if (onFinished != null)
			{
				onFinished.Invoke();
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
				case EaseType.easeOutQuad:
					return t * (2f - t);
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
