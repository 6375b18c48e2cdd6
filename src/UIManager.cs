using UnityEngine;

/// <summary>
/// Owns the shared panels (message tip, promotion panel) as child objects named after the panel,
/// the promotion entries, and the game icons.
/// </summary>
public class UIManager : Singleton<UIManager>
{
	public AdsPanelData[] adsDataArray;

	/// <summary>
	/// Returns the child named panelName with a T on it. A missing panel is made as a new child of
	/// that name with a T added, so the call never returns null. The panel is left hidden or shown
	/// as it was; its buttons are wired before it is returned.
	/// </summary>
	public T GetPanel<T>(string panelName) where T : BasePanelUI
	{
		T panel = null;
		Transform child = transform.Find(panelName);
		if (child != null)
		{
			panel = child.GetComponent<T>();
			if (panel == null)
			{
				panel = child.gameObject.AddComponent<T>();
			}
		}
		else
		{
			GameObject panelObj = new GameObject(panelName);
			panelObj.transform.SetParent(transform);
			panel = panelObj.AddComponent<T>();
		}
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
