/*
 * Runs a position tween on a RectTransform's GameObject. Play adds a uTweenPosition and configures
 * it from the stored start, end and duration plus the inherited ease and loop settings. The
 * tween's finish event calls Finish. Stop disables the tween. Release destroys the tween and drops
 * the target, so Play must not follow Release.
 */
using UnityEngine;

using uTools;

class UIActPosition : UIAct
{
	//RectTransform
    private RectTransform m_rectTransform = null;
	//开始位置
	private Vector3 m_startPosition;
	//结束位置
	private Vector3 m_endPosition;
	//持续时间
	private float m_duration;
	//偏移组件
	private uTweenPosition m_tweenPosition = null;

    public UIActPosition(RectTransform _rectTransform, Vector3 _startPosition, Vector3 _endPosition, float _duration)
	{
        this.m_rectTransform = _rectTransform;
		this.m_startPosition = _startPosition;
		this.m_endPosition = _endPosition;
		this.m_duration = _duration;
	}
	public override void Play()
	{
		base.Play();
        // Each Play replaces the component of the last Play; only that one is tracked.
        if (null != m_tweenPosition)
        {
            // Destroy is deferred to the end of the frame, so the old and new components briefly
            // coexist.
            MonoBehaviour.Destroy(m_tweenPosition);
        }
        m_tweenPosition = m_rectTransform.gameObject.AddComponent<uTweenPosition>();
        m_tweenPosition.easeType = easeType;
        m_tweenPosition.loopStyle = loopStyle;
        m_tweenPosition.from = m_startPosition;
        m_tweenPosition.to = m_endPosition;
        m_tweenPosition.duration = m_duration;
        // Completion of the tween is routed to this action's Finish.
        m_tweenPosition.onFinished.AddListener(delegate() { Finish(); });
        m_tweenPosition.Play(PlayDirection.Forward);
	}
	
	public override void Stop()
	{
		if(null != m_tweenPosition)
		{
            // Disabling keeps the component in place for Release to destroy.
            m_tweenPosition.enabled = false;
		}
		base.Stop();
	}
	
	public override void Finish()
	{
		base.Finish();
	}

    public override void Release()
    {
        base.Release();
        if (null != m_tweenPosition)
        {
            MonoBehaviour.Destroy(m_tweenPosition);
        }
        m_rectTransform = null;
    }
}
