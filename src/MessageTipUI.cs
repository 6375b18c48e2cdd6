using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short message shown over the other panels, hidden again after the given seconds. Each tip is
/// also written to the log, since it may be gone before the screen is next looked at.
/// </summary>
public class MessageTipUI : BasePanelUI
{
	public Text tipText;

	/// <summary>
	/// A new tip replaces the one on screen and restarts the timer.
	/// </summary>
	public void ShowTip(string tip, float showTime)
	{
		tipText.text = tip;
		Debug.Log("tip: " + tip);
		Show();
		CancelInvoke("HideTip");
		Invoke("HideTip", showTime);
	}

	void HideTip()
	{
		OnClose();
	}
}
