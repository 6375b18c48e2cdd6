using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the panels UIManager hands out. The panel's own GameObject is what Show and OnClose
/// switch on and off. BtnEvent wires the buttons once, before the panel is first used.
/// </summary>
public class BasePanelUI : MonoBehaviour
{
	/// <summary>
	/// Optional; when set, it closes the panel.
	/// </summary>
	public Button closeButton;

	private bool btnEventDone;

	/// <summary>
	/// Protected rather than private so the engine finds it on subclasses too.
	/// </summary>
	protected void Awake()
	{
		InitOnce();
	}

	/// <summary>
	/// Runs BtnEvent the first time only. UIManager.GetPanel calls it too, so a panel whose object
	/// starts hidden (and so has not woken yet) is ready when it is handed out.
	/// </summary>
	public void InitOnce()
	{
		if (btnEventDone)
		{
			return;
		}
		btnEventDone = true;
		BtnEvent();
	}

	/// <summary>
	/// Subclasses add their own listeners after calling the base.
	/// </summary>
	public virtual void BtnEvent()
	{
		if (closeButton != null)
		{
			closeButton.onClick.AddListener(OnClose);
		}
	}

	/// <summary>
	/// Shows the panel above its siblings.
	/// </summary>
	public virtual void Show()
	{
		gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}

	public virtual void OnClose()
	{
		gameObject.SetActive(false);
	}
}
