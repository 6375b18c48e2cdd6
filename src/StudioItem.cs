/*
 * Shows one recipe or science row in the studio list and decides what a click on it does. Init
 * stores the id and type, loads name, requirement and description from the matching table, and
 * records whether the player meets the requirement. A click opens the production dialog for that
 * row when the requirement was met and otherwise shows the stored reason.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 制作界面显示的一个item条目
/// </summary>
public class StudioItem : MonoBehaviour
{
    public Button btn;
    public Text nameText;
    public Text requireText;
    public Text descText;

    /// <summary>
    /// Holds a StudioType value as an int, passed on to the dialog unchanged.
    /// </summary>
    private int studioType;
    private string id;
    /// <summary>
    /// Set by UpdateItem when Init runs, so the click uses the stock as it was at that moment.
    /// </summary>
    private bool conform;
    private string notConformStr = string.Empty;

    void Start()
    {
        // The click handler is added once at Start and reads the fields that Init wrote.
        btn.onClick.AddListener(() =>
        {
            if (conform)
            {
                Debug.Log("条件满足，打开制作弹窗");
                // Hands the same type and id to the studio, which opens the production dialog for
                // them.
                Singleton<UICtrl>.Instance.studio.ShowStudioHandle(studioType, id);
            }
            else
            {
                Debug.Log("条件不满足，需要给玩家提示");
                // The tip is skipped when the description call gave no reason text.
                if (!string.IsNullOrEmpty(notConformStr))
                {
                    Singleton<GlobalFunction>.Instance.ShowTip(notConformStr, 1f);
                }
            }
        });
    }

    /// <summary>
    /// Must be called with the row's id before the row is clicked, otherwise the click uses unset
    /// fields.
    /// </summary>
    public void Init(string _id, int _studioType)
    {
        id = _id;
        studioType = _studioType;
        // Values outside the four studio types leave the texts unchanged.
        switch (studioType)
        {
            case (int)StudioType.Alchemy:
                InitAlchemy();
                break;
            case (int)StudioType.Magic:
                InitMagic();
                break;
            case (int)StudioType.Make:
                InitMake();
                break;
            case (int)StudioType.Science:
                InitScience();
                break;
        }
    }

    private void UpdateItem(string name, string require, string desc)
    {
        nameText.text = name;
        descText.text = desc;
        // Unlike the production dialog, this passes the raw requirement string, so amounts are for
        // one unit.
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(require, false, false, out conform, out notConformStr, true);
    }

    /// <summary>
    /// 制作分类
    /// </summary>
    private void InitMake()
    {
        // Make rows take name and description from the item table and only the requirement from
        // the make table.
        MakeTableData makeData = Singleton<DBManager>.Instance.GetMakeTableData(id);
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
        UpdateItem(itemData.Name, makeData.Require, itemData.Desc);
    }
    /// <summary>
    /// 魔药
    /// </summary>
    private void InitMagic()
    {
        MagicTableData magicData = Singleton<DBManager>.Instance.GetMagicTableData(id);
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
        UpdateItem(itemData.Name, magicData.Require, itemData.Desc);
    }
    /// <summary>
    /// 炼金
    /// </summary>
    private void InitAlchemy()
    {
        AlchemyTableData alchemyData = Singleton<DBManager>.Instance.GetAlchemyTableData(id);
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
        UpdateItem(itemData.Name, alchemyData.Require, itemData.Desc);
    }
    /// <summary>
    /// 科技
    /// </summary>
    private void InitScience()
    {
        // Science rows read everything from the science table because a science has no item entry.
        ScienceTableData scienceData = Singleton<DBManager>.Instance.GetScienceTableData(id);
        UpdateItem(scienceData.Name, scienceData.Require, scienceData.Desc);
    }
}
