using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂载在Grid上
/// </summary>
[RequireComponent(typeof(GridLayoutGroup))]
public class GridCellSize : MonoBehaviour 
{
	/// <summary>
	/// 偏移x轴的宽度
	/// </summary>
	public float offsetWidthX;

	private GridLayoutGroup glg;
	private RectTransform rectTsf;

	// Use this for initialization
	void Start () 
	{
		glg = GetComponent<GridLayoutGroup>();
		rectTsf = GetComponent<RectTransform>();

		// Cells fill the canvas width minus the offset, e.g. a canvas 720 wide with offset 40
		// gives cells 680 wide; height is kept.
		glg.cellSize = new Vector2(UICtrl.Instance.CanvasWidth() - offsetWidthX,glg.cellSize.y);
	}
}
