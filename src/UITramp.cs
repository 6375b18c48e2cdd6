/*
 * Runs a begging encounter: the player offers items, and only food and cooked items add value
 * toward a total stored in PlayerData.trampValue. AddItem and RemoveItem change the offer and
 * redraw through UpdateUI, which sets both the dialog and actType; the single button then acts on
 * actType. Giving adds the offer's value to the stored total and sets give, so the next redraw
 * shows a reward. That reward is a new place once the total reaches UConst.TrampMaxFood, and some
 * san otherwise. Hide resets give and actType, recycles the slots and refreshes the place view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITramp : MonoBehaviour
{
    public Text nameText;
    public Text dialogText;
    public Button actBtn;
    public Text actBtnText;
    public Transform itemGridTsf;
    public GameObject uiTrampRoot;

    private int curItemIndex;
    /// <summary>
    /// Stored value of earlier gifts, read again from PlayerData on each redraw.
    /// </summary>
    private int totalValue;
    /// <summary>
    /// Value of the current offer, written by CheckValue through its out parameter.
    /// </summary>
    private int curValue;
    private bool noFood;
    /// <summary>
    /// Set once items are given; it switches UpdateUI from the offer view to the reward view.
    /// </summary>
    private bool give;
    private int getSan;
    /// <summary>
    /// One of the ActType constants, chosen by UpdateUI and read by ActBtnPress; the 0 set by Hide
    /// matches none of them.
    /// </summary>
    private int actType;
    private string eventId;
    private const int ActType_Back = 1;
    private const int ActType_Give = 2;
    private const int ActType_GetMap = 3;
    private const int ActType_GetSan = 4;

    private Dictionary<string, int> itemDic = new Dictionary<string, int>();
    private List<UIItem> itemList = new List<UIItem>();

    private void Start()
    {
        nameText.text = Singleton<Localization>.Instance.GetString("tramp_name");
        actBtn.onClick.AddListener(ActBtnPress);
    }

    public bool IsShow()
    {
        return uiTrampRoot.activeSelf;
    }

    public void Show(string _eventId)
    {
        eventId = _eventId;
        UpdateUI();
        uiTrampRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    private void Hide()
    {
        uiTrampRoot.SetActive(false);
        itemDic.Clear();

        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }

        itemList.Clear();
        actType = 0;
        give = false;
        Singleton<UICtrl>.Instance.place.UpdateUI();
    }

    public void AddItem(string id)
    {
        if (itemDic.ContainsKey(id))
            itemDic[id]++;
        else
            itemDic.Add(id, 1);

        UpdateUI();
    }

    public void RemoveItem(string id)
    {
        itemDic[id]--;

        if (itemDic[id] < 1)
            itemDic.Remove(id);

        UpdateUI();
    }

    private void UpdateUI()
    {
        totalValue = Singleton<GameManager>.Instance.PlayerData.trampValue;

        if (give)
        {
            if (totalValue >= UConst.TrampMaxFood)
            {
                dialogText.text = Singleton<Localization>.Instance.GetString("tramp_return_1");
                actType = ActType_GetMap;
            }
            else
            {
                // The reward is one san per five points given, rounded up: a gift worth 12 gives
                // CeilToInt(2.4f) = 3.
                int tmpSan = Mathf.CeilToInt(curValue / 5f);
                getSan = tmpSan;
                dialogText.text = string.Format(
                    Singleton<Localization>.Instance.GetString("tramp_return_2"),
                    Singleton<GlobalFunction>.Instance.GetPlayerStateName("san"), tmpSan);
                actType = ActType_GetSan;
            }

            itemGridTsf.gameObject.SetActive(false);
        }
        else
        {
            // CheckValue writes the curValue and noFood fields and returns true once the old total
            // plus the offer reaches the limit.
            if (CheckValue(out curValue, out noFood))
            {
                dialogText.text = Singleton<Localization>.Instance.GetString("tramp_dialog_thanks");
                actType = ActType_Give;
            }
            else if (itemDic.Count < 1)
            {
                dialogText.text = Singleton<Localization>.Instance.GetString("tramp_dialog_pleas");
                actType = ActType_Back;
            }
            else if (noFood)
            {
                dialogText.text = Singleton<Localization>.Instance.GetString("tramp_dialog_nofood");
                actType = ActType_Back;
            }
            else
            {
                dialogText.text = Singleton<Localization>.Instance.GetString("tramp_dialog_more");
                actType = ActType_Give;
            }

            UpdateItem();
        }

        if (actType == ActType_Give)
        {
            actBtnText.text = Singleton<Localization>.Instance.GetString("tramp_give");
        }
        else
        {
            actBtnText.text = Singleton<Localization>.Instance.GetString("back");
        }
    }

    private void UpdateItem()
    {
        curItemIndex = 0;

        itemGridTsf.gameObject.SetActive(true);

        foreach (KeyValuePair<string, int> kv in itemDic)
        {
            GetUIItem().Init(kv.Key, kv.Value, ItemBelong.Tramp, false);
            curItemIndex++;
        }

        GetUIItem().Init(string.Empty, 0, ItemBelong.Tramp, true);
        curItemIndex++;

        if (curItemIndex < itemList.Count)
        {
            for (int i = curItemIndex; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void ActBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        switch (actType)
        {
            case ActType_Back:
                Hide();
                break;
            case ActType_GetMap:
                Singleton<GameManager>.Instance.AddNewPlace("town");
                // The event id is recorded together with the new place.
                Singleton<GameManager>.Instance.PlayerData.eventList.Add(eventId);
                Hide();
                break;
            case ActType_GetSan:
                Singleton<GameManager>.Instance.PlayerStateChange("san", getSan, false);
                Hide();
                break;
            case ActType_Give:
                give = true;
                // The new total is stored before UpdateUI reads it again, so the reward view sees
                // it; the offer is cleared because it has been given.
                Singleton<GameManager>.Instance.PlayerData.trampValue = totalValue + curValue;
                itemDic.Clear();
                UpdateUI();
                break;
        }
    }

    /// <summary>
    /// Drinks count half, rounded down per entry: a value of 7 times 3 units gives
    /// FloorToInt(10.5f) = 10. Non-food items add nothing. The method reads the totalValue field,
    /// so UpdateUI sets that field first.
    /// </summary>
    private bool CheckValue(out int curValue, out bool noFood)
    {
        curValue = 0;
        noFood = true;

        foreach (KeyValuePair<string, int> kv in itemDic)
        {
            ItemData itemData = Singleton<DBManager>.Instance.GetItemData(kv.Key);

            if (itemData.Type.Equals("food") || itemData.Type.Equals("cooked"))
            {
                noFood = false;

                if (itemData.Isdrink)
                {
                    curValue += Mathf.FloorToInt(Singleton<GlobalFunction>.Instance.GetValue(kv.Key) * kv.Value * 0.5f);
                }
                else
                {
                    curValue += Singleton<GlobalFunction>.Instance.GetValue(kv.Key) * kv.Value;
                }
            }
        }

        return curValue + totalValue >= UConst.TrampMaxFood;
    }

    private UIItem GetUIItem()
    {
        if (curItemIndex < itemList.Count)
        {
            itemList[curItemIndex].gameObject.SetActive(true);
            return itemList[curItemIndex];
        }

        UIItem ui = Singleton<UICtrl>.Instance.GetUIItem();
        ui.transform.SetParent(itemGridTsf);
        ui.transform.localScale = Vector3.one;
        itemList.Add(ui);
        return ui;
    }
}
