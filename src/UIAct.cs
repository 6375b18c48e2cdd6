/*
 * Adds an ease type and a loop style to Act; each tween action copies both onto the tween
 * component it creates.
 */
using UnityEngine;

using uTools;

class UIAct : Act
{
    //缓动类型
    public EaseType easeType;
    //循环类型
    public LoopStyle loopStyle;

    public void SetEaseType(EaseType _easeType)
    {
        this.easeType = _easeType;
    }

    public void SetLoopStyle(LoopStyle _loopStyle)
    {
        this.loopStyle = _loopStyle;
    }

}
