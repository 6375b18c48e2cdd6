/*
 * Runs the dialog for the fire or ice town event. A player without a camp first joins the event's
 * side, is then offered supplies, and finally sees those supplies in an item grid to take. Show
 * stores the event id that every step branches on, and UpdateUI picks the join or give view from
 * PlayerData.camp. Each view switches the same buttons and the grid on or off. Pending items live
 * in itemDic, UpdateItem mirrors them into a pool of UIItem slots, and Hide recycles that pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITownEvent : MonoBehaviour
{
    public Text dialogText;
    /// <summary>
    /// 加入。选一个阵营
    /// </summary>
    public Button joinBtn;
    public Text joinBtnText;
    public Button readyBtn;
    public Text readyBtnText;
    public Button laterBtn;
    public Text laterBtnText;

    public Button getAllBtn;
    public Text getAllBtnText;
    public Transform gridTsf;

    public GameObject uiTownEventRoot;

    public Button backBtn;
    public Text backBtnText;

    /// <summary>
    /// Index of the next pooled slot during an UpdateItem pass. It is reset to 0 at the start of
    /// each pass.
    /// </summary>
    int curItemIndex = 0;
    /// <summary>
    /// True only while both the panel root and the item grid are active.
    /// </summary>
    public bool IsItemGridShow()
    {
        return uiTownEventRoot.gameObject.activeSelf &&
            gridTsf.gameObject.activeSelf;
    }

    /// <summary>
    /// Set by Show. The handlers call Equals on it, so Show must run before any button press.
    /// </summary>
    string curEventId;
    /// <summary>
    /// Items waiting to be taken, keyed by item id with amounts. AddItem and RemoveItem change it
    /// and GetAll empties it of accepted items.
    /// </summary>
    Dictionary<string, int> itemDic = new Dictionary<string, int>();
    /// <summary>
    /// Slot pool in grid order. It grows on demand and is emptied only in Hide.
    /// </summary>
    List<UIItem> itemList = new List<UIItem>();

    void Start()
    {
        readyBtnText.text = Singleton<Localization>.Instance.GetString("town_event_ready");
        laterBtnText.text = Singleton<Localization>.Instance.GetString("town_event_later");
        getAllBtnText.text = Singleton<Localization>.Instance.GetString("getall");
        backBtnText.text = Singleton<Localization>.Instance.GetString("gohome");

        BtnEvent();
    }

    void BtnEvent()
    {
        joinBtn.onClick.AddListener(JoinBtnPress);
        readyBtn.onClick.AddListener(ReadyBtnPress);
        laterBtn.onClick.AddListener(LaterBtnPress);
        getAllBtn.onClick.AddListener(GetAllBtnPress);
        backBtn.onClick.AddListener(BackBtnPress);
    }

    void JoinBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        // Camp codes: "1" for fire and "2" for ice. UpdateUI treats "0" as having no camp.
        if (curEventId.Equals("fireTownEvent"))
        {
            Singleton<GameManager>.Instance.PlayerData.camp = "1";
            Singleton<GameManager>.Instance.AddSkillLevel(UConst.TownEvent_GetSkill_Fire);
        }
        else if (curEventId.Equals("iceTownEvent"))
        {
            Singleton<GameManager>.Instance.PlayerData.camp = "2";
            Singleton<GameManager>.Instance.AddSkillLevel(UConst.TownEvent_GetSkill_Ice);
        }

        // After joining, the dialog moves straight to the give view without another UpdateUI.
        ShowGive();
    }

    void ReadyBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        List<HKeyValue<string,int>> givekv = null;

        if (curEventId.Equals("fireTownEvent"))
        {
            // Fixed supply lists per event, parsed into key and amount pairs.
            givekv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue("smallSanPotion:4,bighpPotion:2,fireBumb:2");
        }
        else if (curEventId.Equals("iceTownEvent"))
        {
            givekv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue("healPotion:4,psPotion:4,iceBumb:20");
        }

        // The dictionary is cleared so the supplies replace any leftover items instead of merging
        // with them.
        itemDic.Clear();
        int count = givekv.Count;
        for (int i = 0; i < count; i++)
        {
            itemDic.Add(givekv[i].hKey, givekv[i].hValue);
        }

        // The event id is recorded only once, even if Ready is pressed again.
        if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventId))
        {
            Singleton<GameManager>.Instance.PlayerData.eventList.Add(curEventId);
        }

        ShowItemList();//展示给予的物品
    }

    void LaterBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        Hide();
    }

    void GetAllBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        GetAll();
    }

    #region 

    /// <param name="eventId">fireTownEvent 或者 iceTownEvent</param>
    public void Show(string eventId)
    {
        // The id must be stored before UpdateUI, since every view branches on it.
        curEventId = eventId;

        UpdateUI();

        uiTownEventRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    void Hide()
    {
        uiTownEventRoot.SetActive(false);
        // Refreshes the place UI behind the dialog once it closes.
        Singleton<UICtrl>.Instance.place.UpdateUI();

        itemDic.Clear();
        int count = itemList.Count;
        for (int i = 0; i < count; i++)
        {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }
        // The list is cleared after recycling, so the next UpdateItem fetches fresh slots from
        // UICtrl.
        itemList.Clear();
    }

    public void UpdateUI()
    {
        // A camp of "0" shows the join choice. Any other camp skips to the supply offer.
        if (Singleton<GameManager>.Instance.PlayerData.camp.Equals("0"))
            ShowJoin();
        else
            ShowGive();
    }

    void ShowJoin()
    {
        if (curEventId.Equals("fireTownEvent"))
        {
            PlaceData joinPlaceData = Singleton<DBManager>.Instance.GetPlaceData("fire");
            PlaceData rivalPlaceData = Singleton<DBManager>.Instance.GetPlaceData("ice");
            // The town_join text takes the joined place's name, and the promote text takes both
            // the joined and the rival place names.
            joinBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("town_join"), joinPlaceData.Name);
            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("town_fire_promote"), joinPlaceData.Name,
                rivalPlaceData.Name);
        }
        else if (curEventId.Equals("iceTownEvent"))
        {
            PlaceData joinPlaceData = Singleton<DBManager>.Instance.GetPlaceData("ice");
            PlaceData rivalPlaceData = Singleton<DBManager>.Instance.GetPlaceData("fire");
            joinBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("town_join"), joinPlaceData.Name);
            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("town_ice_promote"), joinPlaceData.Name,
                rivalPlaceData.Name);
        }

        // Join view: only the join button is visible and the grid is hidden.
        readyBtn.gameObject.SetActive(false);
        laterBtn.gameObject.SetActive(false);
        getAllBtn.gameObject.SetActive(false);
        joinBtn.gameObject.SetActive(true);
        gridTsf.gameObject.SetActive(false);
    }

    void ShowGive()
    {
        SkillData giveSkillData = null;
        if (curEventId.Equals("fireTownEvent"))
        {
            giveSkillData = Singleton<DBManager>.Instance.GetSkillData("absorb");
        }
        else if (curEventId.Equals("iceTownEvent"))
        {
            giveSkillData = Singleton<DBManager>.Instance.GetSkillData("blood");
        }
        // The offer text names the skill tied to the event: absorb for fire, blood for ice.
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("town_give"),giveSkillData.Name);

        readyBtn.gameObject.SetActive(true);
        laterBtn.gameObject.SetActive(true);
        getAllBtn.gameObject.SetActive(false);
        joinBtn.gameObject.SetActive(false);
        gridTsf.gameObject.SetActive(false);
    }

    void ShowItemList()
    {
        if (curEventId.Equals("fireTownEvent"))
        {
            // The fight tip names the opposing town from its mission data.
            string iceTownName = Singleton<DBManager>.Instance.GetMissionData("iceTownEvent").Name;

            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("town_fight_tip"), iceTownName);
        }
        else if(curEventId.Equals("iceTownEvent"))
        {
            string fireTownName = Singleton<DBManager>.Instance.GetMissionData("fireTownEvent").Name;

            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("town_fight_tip"), fireTownName);
        }

        UpdateItem();

        readyBtn.gameObject.SetActive(false);
        laterBtn.gameObject.SetActive(false);
        getAllBtn.gameObject.SetActive(true);
        joinBtn.gameObject.SetActive(false);
        gridTsf.gameObject.SetActive(true);
    }
    #endregion

    public void AddItem(string id,int amount)
    {
        // An empty id only logs an error. The method then goes on to store it.
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("id is null");
        }
        // Amounts merge. Adding 3 to an existing 2 gives 5, and the grid is rebuilt.
        if (itemDic.ContainsKey(id))
        {
            itemDic[id] += amount;
        }
        else
        {
            itemDic.Add(id, amount);
        }

        UpdateItem();
    }

    public void RemoveItem(string id,int amount)
    {
        // The id must already be in the dictionary. An entry that drops below 1 is removed, so
        // removing 3 from 3 deletes it.
        itemDic[id] -= amount;

        if (itemDic[id] < 1)
        {
            itemDic.Remove(id);
        }

        UpdateItem();
    }

    void UpdateItem()
    {
        // Restarting at slot 0 lets each rebuild reuse the pool from the front.
        curItemIndex = 0;
        gridTsf.gameObject.SetActive(true);

        foreach (KeyValuePair<string,int> element in itemDic)
        {
            if (string.IsNullOrEmpty(element.Key))
            {
                Debug.LogError("itemdic 有空key存在" + element.Key + element.Value);
                continue;
            }
            GetUIItem().Init(element.Key, element.Value, ItemBelong.TownEvent, false);
            curItemIndex++;
        }
        // One empty slot always follows the listed items.
        GetUIItem().Init(string.Empty, 0, ItemBelong.TownEvent, true);
        curItemIndex++;
        // Pool slots beyond those used are hidden. With 5 slots and 2 items, slots 0 and 1 are
        // filled, slot 2 is empty and slots 3 and 4 are hidden.
        if (curItemIndex < itemList.Count)
        {
            for (int i = curItemIndex; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    void GetAll()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pickall", false, 1f);

        List<string> idList = new List<string>();
        // Accepted ids are collected first and removed afterwards, because a Dictionary cannot be
        // changed while it is being enumerated.
        foreach (KeyValuePair<string, int> element in itemDic)
        {
            // Only items that GameManager.AddItem reports as added leave the dictionary. The rest
            // stay in the grid.
            if (Singleton<GameManager>.Instance.AddItem(element.Key, element.Value, true))
            {
                idList.Add(element.Key);
            }
        }
        int count = idList.Count;
        for (int i = 0; i < count; i++)
        {
            itemDic.Remove(idList[i]);
        }
        UpdateItem();
    }

    UIItem GetUIItem()
    {
        // Reuses the pooled slot at the current index and reactivates it. The caller advances
        // curItemIndex.
        if (curItemIndex < itemList.Count)
        {
            itemList[curItemIndex].gameObject.SetActive(true);
            return itemList[curItemIndex];
        }

        // When the pool is exhausted, a new slot is fetched, parented to the grid at unit scale
        // and appended.
        UIItem item = Singleton<UICtrl>.Instance.GetUIItem();
        item.transform.SetParent(gridTsf);
        item.transform.localScale = Vector3.one;

        itemList.Add(item);
        return item;
    }

    void BackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        // If items are still pending, a confirm box asks before they are given up. Cancel does
        // nothing.
        if (itemDic.Count > 0)
        {
            Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(Singleton<Localization>.Instance.GetString("tip_give_up_things"),
                Singleton<Localization>.Instance.GetString("btn_ok"), Singleton<Localization>.Instance.GetString("btn_cancel"), () => {
                    // Dropping the pending items before Hide means they are discarded, not carried
                    // into the next show.
                    itemDic.Clear();
                    Hide();
                }, null);
        }
        else
        {
            Hide();
        }

    }
}
