/*
 * Runs a color tween on a RectTransform's GameObject. Play adds a uTweenColor and configures it
 * from the stored colors and duration plus the inherited ease and loop settings. The tween's
 * finish event calls Finish. Stop disables the tween. Release destroys the tween and drops the
 * target, so Play must not follow Release.
 */
using UnityEngine;
using uTools;

class UIActColor : UIAct
{
    //RectTransform
    private RectTransform m_rectTransform = null;
    //开始颜色
    private Color m_startColor;
    //结束颜色
    private Color m_endColor;
    //持续时间
    private float m_duration;
    //颜色组件
    private uTweenColor m_tweenColor = null;

    public UIActColor(RectTransform _rectTransform, Color _startColor, Color _endColor, float _duration)
    {
        this.m_rectTransform = _rectTransform;
        this.m_startColor = _startColor;
        this.m_endColor = _endColor;
        this.m_duration = _duration;
    }
    public override void Play()
    {
        base.Play();
        // Every Play replaces the component of the last Play, which is kept for Stop and Release.
        if (null != m_tweenColor)
        {
            // Destroy is deferred to the end of the frame, so the old and new components briefly
            // coexist on the object.
            MonoBehaviour.Destroy(m_tweenColor);
        }
        m_tweenColor = m_rectTransform.gameObject.AddComponent<uTweenColor>();
        m_tweenColor.easeType = easeType;
        m_tweenColor.loopStyle = loopStyle;
        m_tweenColor.from = m_startColor;
        m_tweenColor.to = m_endColor;
        m_tweenColor.duration = m_duration;
        // Completion of the tween is routed to this action's Finish.
        m_tweenColor.onFinished.AddListener(delegate() { Finish(); });
        m_tweenColor.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (null != m_tweenColor)
        {
            // Disabling keeps the component in place for Release to destroy.
            m_tweenColor.enabled = false;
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
        if (null != m_tweenColor)
        {
            MonoBehaviour.Destroy(m_tweenColor);
        }
        m_rectTransform = null;
    }
}
