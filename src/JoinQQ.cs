using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Button that joins a QQ group through Util.JionQQ.
/// </summary>
public class JoinQQ : MonoBehaviour {


	//Button
    public Button btn;

    // Use this for initialization
	void Start () {
        BtnEvent();
	}

    /// <summary>
    /// 按钮事件
    /// </summary>
    private void BtnEvent()
    {
        btn.onClick.AddListener(() =>
        {
            Util.JionQQ();
        });
    }
}
