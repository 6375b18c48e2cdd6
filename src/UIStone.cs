/*
 * Runs a slot puzzle: the player moves items from the bag into numbered slots, and the action
 * button succeeds only when every slot holds the item id that GetItemIdByIndex gives for its
 * index. Selecting and confirming happen in two steps. UIStone.PutIn or TakeOut stores the chosen
 * id and amount in tempItemId and tempItemAmount and shows the button on each slot that qualifies.
 * Pressing that slot's button then calls DoPutIn or DoTakeOut with the slot's index, which moves
 * the item between the slot and the bag. On success the "stone" event is recorded, and leaving
 * without success returns all slotted items to the bag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the puzzle. An empty itemId marks the slot as empty, and index is both its key in
/// UIStone's dictionary and the position checked against the expected item.
/// </summary>
[Serializable]
public class UIStoneItem
{
    public Transform itemRoot;
    public Button actBtn;
    public Text actBtnText;
    [HideInInspector]
    public int itemAmount = 0;
    /// <summary>
    /// Set in the Inspector. Indexes must be unique, since Dictionary.Add in InitPoint throws on a
    /// duplicate key.
    /// </summary>
    public int index = 0;
    [HideInInspector]
    public UIItem item;
    [HideInInspector]
    public string itemId = string.Empty;

    public void ShowActBtn()
    {
        if (string.IsNullOrEmpty(itemId))
        {
            actBtnText.text = Singleton<Localization>.Instance.GetString("btn_put_in");
        }
        else
        {
            actBtnText.text = Singleton<Localization>.Instance.GetString("btn_take_out");
        }
        actBtn.gameObject.SetActive(true);
    }

    public void Init()
    {
        // Called for each slot from InitPoint when the panel starts, before any press can happen.
        actBtn.onClick.AddListener(ActBtnPress);
    }

    void ActBtnPress()
    {
        if (string.IsNullOrEmpty(itemId))
        {
            // The slot forwards only its index. The item and amount come from what UIStone stored
            // in its last PutIn or TakeOut call.
            Singleton<UICtrl>.Instance.stone.DoPutIn(index);
        }
        else
        {
            Singleton<UICtrl>.Instance.stone.DoTakeOut(index);
        }
    }

    public void TakeOut()
    {
        itemId = string.Empty;
        itemAmount = 0;
        // Shows the slot as empty, with the same call ResetPoint uses.
        item.Init(string.Empty, 0, ItemBelong.Stone, true);
    }

    public void PutIn(string _itemId,int _amount)
    {
        itemId = _itemId;
        itemAmount = _amount;
        item.Init(itemId, itemAmount, ItemBelong.Stone ,false);
    }
}

public class UIStone : MonoBehaviour 
{
    public Text nameText;
    public Text dialogText;
    public Button actBtn;
    public Text actBtnText;
    public Button backBtn;
    public Text backBtnText;
    public UIStoneItem[] items;
    private string tempItemId;
    private int tempItemAmount;
    private Dictionary<int, UIStoneItem> itemDic = new Dictionary<int, UIStoneItem>();
    public GameObject itemsRoot;
    public GameObject uiStoneRoot;
    /// <summary>
    /// Becomes true after a correct action press. While true, BackBtnPress does not refund the
    /// slotted items, which were used up. Each Show resets it.
    /// </summary>
    private bool result;

    public bool IsShow()
    {
        return uiStoneRoot.activeSelf;
    }

    // Use this for initialization
    void Start () 
	{
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        actBtnText.text = Singleton<Localization>.Instance.GetString("btn_stone_action");
        // InitPoint builds itemDic, which DoPutIn and DoTakeOut index into.
        InitPoint();
        BtnEvent();
	}

    void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        actBtn.onClick.AddListener(ActBtnPress);
    }

    public void Show()
    {
        uiStoneRoot.SetActive(true);
        itemsRoot.SetActive(true);
        actBtn.gameObject.SetActive(true);
        dialogText.gameObject.SetActive(false);
        MissionData missionData = Singleton<DBManager>.Instance.GetMissionData("stone");
        nameText.text = missionData.Name;
        // Only the displayed UIItems are cleared here. The slots' itemId and amount are emptied by
        // BackBtnPress.
        ResetPoint();
        this.transform.SetAsLastSibling();
        result = false;
    }

    public void InitPoint()
    {
        itemDic.Clear();
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            if (null == items[i].item)
            {
                items[i].item = Singleton<UICtrl>.Instance.GetUIItem();
            }
            // Assigning transform.parent keeps world placement, so position and scale are then
            // reset to sit centred at scale 1 in the slot root.
            items[i].item.transform.parent = items[i].itemRoot;
            items[i].item.transform.localPosition = Vector3.zero;
            items[i].item.transform.localScale = Vector3.one;
            items[i].Init();
            itemDic.Add(items[i].index, items[i]);
        }
        HideAllActionBtn();
    }

    void ResetPoint()
    {
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            if (null != items[i].item)
            {
                items[i].item.Init(string.Empty, 0, ItemBelong.Stone, true);
            }
        }
    }

    void Hide()
    {
        uiStoneRoot.SetActive(false);
    }

    void HideAllActionBtn()
    {
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            if (items[i].actBtn.gameObject.activeSelf)
            {
                items[i].actBtn.gameObject.SetActive(false);
            }
        }
    }

    public void PutIn(string _itemId,int _itemAmount)
    {
        // Buttons from an earlier selection are hidden first, so only slots that match this
        // selection stay clickable.
        HideAllActionBtn();
        tempItemAmount = _itemAmount;
        tempItemId = _itemId;
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            // Only empty slots offer the put-in button. If every slot is full, no button appears.
            if (items[i].itemId.Equals(string.Empty))
            {
                items[i].ShowActBtn();
            }
        }
    }

    public void DoPutIn(int index)
    {
        itemDic[index].PutIn(tempItemId, tempItemAmount);
        // The item is placed in the slot, then the same id and amount are removed from the bag.
        Singleton<GameManager>.Instance.UseItem(tempItemId, tempItemAmount, ItemUseSource.Bag);
        HideAllActionBtn();
    }

    public void TakeOut(string _itemId, int _itemAmount)
    {
        HideAllActionBtn();
        tempItemAmount = _itemAmount;
        tempItemId = _itemId;
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            // Every slot holding this id shows its take-out button, and the player picks which one
            // to empty.
            if (items[i].itemId.Equals(_itemId))
            {
                items[i].ShowActBtn();
            }
        }
    }

    public void DoTakeOut(int index)
    {
        itemDic[index].TakeOut();
        // The refund uses the amount passed to TakeOut, not the slot's stored itemAmount.
        Singleton<GameManager>.Instance.AddItem(tempItemId, tempItemAmount, true);
        HideAllActionBtn();
    }

    void BackBtnPress()
    {
        Hide();
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            if (!items[i].itemId.Equals(string.Empty))
            {
                // After success the slotted items count as spent, so they are cleared without
                // being given back.
                if (!result)
                {
                    Singleton<GameManager>.Instance.AddItem(items[i].itemId, items[i].itemAmount, true);
                }
                items[i].TakeOut();
            }
        }
    }

    void ActBtnPress()
    {
        result = true;
        int len = this.items.Length;
        for (int i = 0; i < len; i++)
        {
            // Example: the slot with index 3 must hold "stoneDeep", and a slot whose index is
            // outside 1 to 5 expects an empty id, so it must stay empty. The first mismatch ends
            // the check with result false.
            if (!items[i].itemId.Equals(GetItemIdByIndex(items[i].index)))
            {
                result = false;
                break;
            }
        }

        if (result)
        {
            itemsRoot.SetActive(false);
            actBtn.gameObject.SetActive(false);
            dialogText.gameObject.SetActive(true);
            dialogText.text = Singleton<Localization>.Instance.GetString("stone_success_tip");
            // Records completion in the player's event list, then refreshes the place UI.
            Singleton<GameManager>.Instance.PlayerData.eventList.Add("stone");
            Singleton<UICtrl>.Instance.place.UpdateUI();
        }
        else
        {
            Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("stone_action_fail"), 1f);
        }
    }

    string GetItemIdByIndex(int index)
    {
        string id = string.Empty;

        switch (index)
        {
            case 1:
                id = "stoneSky";
                break;
            case 2:
                id = "stoneWater";
                break;
            case 3:
                id = "stoneDeep";
                break;
            case 4:
                id = "stoneSoul";
                break;
            case 5:
                id = "stoneFire";
                break;
            default:
                break;
        }

        return id;
    }
}
