/*
 * Runs a uniform scale tween on a RectTransform's GameObject. Play adds a uTweenScale and
 * configures it from the stored start, end and duration plus the inherited ease and loop settings.
 * Its finish event calls Finish. Stop disables the tween. Release destroys the tween and drops the
 * target, so Play must not follow Release.
 */
using UnityEngine;

using uTools;

class UIActScale : UIAct
{
    //RectTransform
    private RectTransform m_rectTransform = null;
    //开始缩放
    private float m_startScale;
    //结束缩放
    private float m_endScale;
    //持续时间
    private float m_duration;
    //缩放组件
    private uTweenScale m_tweenScale = null;

    public UIActScale(RectTransform _rectTransform, float _startScale, float _endScale, float _duration)
    {
        this.m_rectTransform = _rectTransform;
        this.m_startScale = _startScale;
        this.m_endScale = _endScale;
        this.m_duration = _duration;
    }
    public override void Play()
    {
        base.Play();
        if (null != m_tweenScale)
        {
            // Destroy is deferred to the end of the frame, so the old and new components briefly
            // coexist.
            MonoBehaviour.Destroy(m_tweenScale);
        }
        m_tweenScale = m_rectTransform.gameObject.AddComponent<uTweenScale>();
        m_tweenScale.easeType = easeType;
        m_tweenScale.loopStyle = loopStyle;
        // Scalars become uniform scales: a start of 0.5 gives (0.5, 0.5, 0.5).
        m_tweenScale.from = Vector3.one * m_startScale;
        m_tweenScale.to = Vector3.one * m_endScale;
        m_tweenScale.duration = m_duration;
        // A fresh event replaces the component's own, so this action's Finish is its only
        // listener.
        m_tweenScale.onFinished = new UnityEngine.Events.UnityEvent();
        m_tweenScale.onFinished.AddListener(delegate () { Finish(); });
        m_tweenScale.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (null != m_tweenScale)
        {
            // Disabling keeps the component in place for Release to destroy.
            m_tweenScale.enabled = false;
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
        if (null != m_tweenScale)
        {
            MonoBehaviour.Destroy(m_tweenScale);
        }
        m_rectTransform = null;
    }
}
