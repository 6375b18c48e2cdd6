using UnityEngine;

/// <summary>
/// Owns the shared panels (message tip, promotion panel) as child objects named after the panel,
/// the promotion entries, and the game icons.
/// </summary>
public class UIManager : Singleton<UIManager>
{
	public AdsPanelData[] adsDataArray;

	/// <summary>
	/// Returns the T on the child named panelName. The panel is left hidden or shown as it was; its
	/// buttons are wired before it is returned.
	/// </summary>
	public T GetPanel<T>(string panelName) where T : BasePanelUI
	{
		T panel = transform.Find(panelName).GetComponent<T>();
		panel.InitOnce();
		return panel;
	}

	/// <summary>
	/// Icon sprite from the game list's icon folder; null when there is no such image.
	/// </summary>
	public Sprite GetGameIcon(string iconName)
	{
		return Resources.Load<Sprite>(UConst.BriveBexIconPath + iconName);
	}
}
