/*
 * Shows the player's storage box as a grid of pooled item slots, plus the upgrade for its next
 * level. Show refreshes the grid from PlayerData.bigBoxItemCountList and the upgrade panel from
 * the next level's data. The sort, all-in and upgrade buttons change player data in place and then
 * redraw through UpdateBigBox. UpdateLevel must run before Upgrade, since it fills conform, kvList
 * and buildingUpdateData, which Upgrade reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBigBox : MonoBehaviour
{
    public Transform gridTsf;
    public Button sortBtn;
    public Button backBtn;
    public Button allInBtn;
    public Text upgradeNameText;
    public Text upgradeRequireText;
    public Text upgradeDescText;
    public Button upgradeBtn;
    public GameObject upgradeRoot;
    /// <summary>
    /// True only when the last UpdateLevel found a next level whose requirements GetRequireItemDesc
    /// reported as met; while it is false, Upgrade only shows noConformStr as a tip.
    /// </summary>
    private bool conform = false;

    public GameObject bigBoxRoot;
    private int bigBoxLevel;
    /// <summary>
    /// Slot views reused across refreshes; the list grows to the box size and is never shrunk here.
    /// </summary>
    private List<UIItem> itemList = new List<UIItem>();
    /// <summary>
    /// Required item ids and counts for the next level, parsed from its Require string; Upgrade
    /// consumes exactly these.
    /// </summary>
    private List<KeyValuePair<string, int>> kvList;
    private BuildingUpdateData buildingUpdateData;
    private string noConformStr = string.Empty;
    private bool isShow;

    public bool IsShow
    {
        get { return isShow; }
    }

    void Start()
    {
        BtnEvent();
    }

    private void BtnEvent()
    {
        sortBtn.onClick.AddListener(SortBigBox);
        backBtn.onClick.AddListener(Back);
        upgradeBtn.onClick.AddListener(Upgrade);
        allInBtn.onClick.AddListener(AllIn);
    }

    public void Show(){
        
        UpdateBigBox();
        UpdateLevel();

        bigBoxRoot.SetActive(true);
        isShow = true;
        // Moving to the last sibling draws this panel above the other children of its parent.
        transform.SetAsLastSibling();
    }

    private void Hide(){
        bigBoxRoot.SetActive(false);
        isShow = false;
    }

    void OnDisable()
    {
    }

    void OnEnable()
    {
    }

    public void UpdateBigBox()
    {
        int bigBoxSize = GameManager.Instance.bigBoxSize;
        if (itemList.Count < bigBoxSize)
        {
            // Fetches only the missing views: with 3 pooled and a size of 5, two more are
            // requested from UICtrl.
            for (int i = itemList.Count; i < bigBoxSize; i++)
            {
                itemList.Add(UICtrl.Instance.GetUIItem());
            }
        }

        int dataCount = GameManager.Instance.PlayerData.bigBoxItemCountList.Count;
        for (int i = 0; i < bigBoxSize; i++)
        { 
            itemList[i].transform.SetParent(gridTsf);
            itemList[i].transform.localScale = UnityEngine.Vector3.one;
            // Slots past the stored entries show as empty: 5 slots with 3 entries leave slots 3
            // and 4 blank.
            if (i < dataCount)
            {   
                itemList[i].Init(GameManager.Instance.PlayerData.bigBoxItemCountList[i].hKey, GameManager.Instance.PlayerData.bigBoxItemCountList[i].hValue, ItemBelong.Box, false);
            }
            else
            {
                itemList[i].Init(string.Empty, 0, ItemBelong.Box, true);
            }
        }
    }

    private void UpdateLevel()
    {
        bigBoxLevel = GameManager.Instance.GetBuindingLevel("bigBox");

        // Looks up the data for the level after the current one; null means there is no further
        // upgrade.
        buildingUpdateData = DBManager.Instance.GetBuildingUpdateData("bigBox", bigBoxLevel+1);
        if (buildingUpdateData != null)
        {
            upgradeNameText.text = buildingUpdateData.Name;
            upgradeDescText.text = buildingUpdateData.Desc;

            kvList = GlobalFunction.Instance.SplitStringKeyValue(buildingUpdateData.Require);
            // Besides returning the display text, this call sets conform and noConformStr through
            // its out parameters.
            upgradeRequireText.text = GlobalFunction.Instance.GetRequireItemDesc(buildingUpdateData.Require, false, false, out conform, out noConformStr, true);
			upgradeRoot.gameObject.SetActive(true);

        }
        else
        {
            // Clearing conform here sends Upgrade to its tip branch when the box has no further
            // level.
            conform = false;
            upgradeRoot.gameObject.SetActive(false);
        }              
    }

    private void SortBigBox()
    {
        SoundManager.Instance.PlayAudio("pick", false, 1);
        // Sorts the stored list itself, not only the view, so the new order persists in player
        // data.
        GameManager.Instance.PlayerData.bigBoxItemCountList.Sort(SortBox);
        UpdateBigBox();
    }

    private void AllIn(){
        SoundManager.Instance.PlayAudio("all_in", false, 1);
        int size = GameManager.Instance.PlayerData.bagItemCountList.Count;
        // Walking from the end lets RemoveAt drop the current bag entry without shifting any entry
        // not yet visited.
        for (int i = size - 1; i >= 0; i--)
        {

            int index = GlobalFunction.Instance.HKeyValueListIndex<int>(GameManager.Instance.PlayerData.bagItemCountList[i].hKey, GameManager.Instance.PlayerData.bigBoxItemCountList);
            // An existing box stack with the same id absorbs the whole bag count; for example, bag
            // 4 plus box 6 leaves one box stack of 10.
            if (index >= 0)
            {
                GameManager.Instance.PlayerData.bigBoxItemCountList[index].hValue += GameManager.Instance.PlayerData.bagItemCountList[i].hValue;
                GameManager.Instance.PlayerData.bagItemCountList.RemoveAt(i);
            }
            else
            {
                // A new stack is made only while GetBigBoxEmptyCount reports a free slot;
                // otherwise the entry stays in the bag.
                if (GameManager.Instance.GetBigBoxEmptyCount() > 0)
                {
                    GameManager.Instance.PlayerData.bigBoxItemCountList.Add(new HKeyValue<string, int>(GameManager.Instance.PlayerData.bagItemCountList[i].hKey, GameManager.Instance.PlayerData.bagItemCountList[i].hValue));
                    GameManager.Instance.PlayerData.bagItemCountList.RemoveAt(i);
                }
            }
        }
        UICtrl.Instance.bigBox.UpdateBigBox();
        EventManager.Instance.PushEvent("Event_UpdateBag", null);
    }

    private void Back()
    {
        SoundManager.Instance.PlayAudio("pick", false, 1);
        Hide();
    }

    private void Upgrade()
    {
        if (conform)
        {
            // Consumes each required item from bag and box combined before the level is raised.
            for (int i = 0, max = kvList.Count; i < max; i++)
            {
                GameManager.Instance.UseItem(kvList[i].Key, kvList[i].Value, ItemUseSource.BagAndBox);
            }
            GameManager.Instance.AddBuildingLevel("bigBox");
            // Box size is recomputed after the level rises, but the grid is rebuilt only in the
            // UseTime callback.
            GameManager.Instance.InitBigBoxSize();
            // The build sound plays only when Timeneed is above 2.
            if (buildingUpdateData.Timeneed > 2)
            {
                SoundManager.Instance.PlayAudio("build", false, 1);
            }
            GameManager.Instance.UseTime(buildingUpdateData.Timeneed, () =>
            {
                UpdateBigBox();
                UpdateLevel();
            }, Localization.Instance.GetString("time_upgrade"));
        }
        else
        {
            if (!string.IsNullOrEmpty(noConformStr))
            {
                GlobalFunction.Instance.ShowTip(noConformStr, 1);       
            }
        }
    }


    /// <summary>
    /// Comparison for List.Sort that puts the lower type index first and, within one type, the
    /// larger count first. For example, a weapon (index 1) sorts before food (6), two food stacks
    /// of 8 and 3 come out as 8 then 3, and equal type and count compare as 0.
    /// </summary>
    public int SortBox(HKeyValue<string, int> a, HKeyValue<string, int> b)
    {
        int value1 = GetItemTypeSortIndex(a.hKey);
        int value2 = GetItemTypeSortIndex(b.hKey);

        if (value1 > value2)
        {
            return 1;
        }
        else
        {
            if (value1 == value2)
            {

                if (a.hValue > b.hValue)
                {
                    return -1;
                }
                else
                {
                    if (a.hValue < b.hValue)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                return -1;
            }
        }
    }


    /// <summary>
    /// Maps an item's Type to a sort rank from 1 to 11. An unknown item id, whose type stays empty,
    /// and any unlisted type both get 100, so they sort last.
    /// </summary>
    private int GetItemTypeSortIndex(string itemId)
    {
        string type = string.Empty;
        ItemData itemData = DBManager.Instance.GetItemData(itemId);
        if(itemData!=null)
        {
            type = itemData.Type;
        }

        int index = 0;
        switch (type)
        {
            case "weapon":
                index = 1;
                break;
            case "equip":
                index = 2;
                break;
            case "bullet":
                index = 3;
                break;
            case "poizon":
                index = 4;
                break;
            case "cooked":
                index = 5;
                break;
            case "food":
                index = 6;
                break;
            case "met":
                index = 7;
                break;
            case "special":
                index = 8;
                break;
            case "tool":
                index = 9;
                break;
            case "art":
                index = 10;
                break;
            case "quest":
                index = 11;
                break;
            default:
                index = 100;
                break;
        }
        return index;
    }
}
