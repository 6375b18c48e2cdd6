/*
 * Runs the panel for gathering from a place resource. Show looks up the resource record and the
 * player's remaining count for it, gathers once straight away, and lists what was gathered. The
 * action button gathers again while the requirements hold. Gathered items build up in itemDic
 * until GetAll moves them to the player or Back throws them away after a confirmation. ShowThings
 * reuses the same panel to list a given item set with the action button hidden. UpdateItem fills a
 * reusable pool of UIItem widgets, and Hide returns to the dungeon or place view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class UIPlaceResource : MonoBehaviour
{
    public Button backBtn;
    public Text backBtnText;
    public Button getAllBtn;
    public Text getAllBtnText;
    public Button actionBtn;
    public Text actionBtnText;
    public GameObject uiPlaceResourceRoot;
    public Transform itemGridTsf;

    /// <summary>
    /// Widget pool built up over time; entries past the current fill count are hidden rather than
    /// destroyed.
    /// </summary>
    List<UIItem> itemList = new List<UIItem>();

    /// <summary>
    /// Next pool slot to fill during UpdateItem, read by GetUIItem.
    /// </summary>
    int curItemIndex = 0;

    string placeId;
    string placeResourceId;
    PlaceResourceData placeResourceData;
    /// <summary>
    /// Position of this resource in the place's resList; only non-negative values are used, so a
    /// negative one turns off the count checks in DoAction and CheckBtnState.
    /// </summary>
    int resListIndex;
    /// <summary>
    /// Pending items, as id to whole amount, that were gathered but not yet taken.
    /// </summary>
    private Dictionary<string, int> itemDic = new Dictionary<string, int>();

    /// <summary>
    /// True while the panel lists a set from ShowThings; UpdateUI then skips CheckBtnState.
    /// </summary>
    bool isShowThings = false;
    /// <summary>
    /// Set by CheckBtnState; if false, ActionBtnPress shows notConformStr instead of gathering.
    /// </summary>
    bool actConform = false;
    string notConformStr = string.Empty;

    public bool IsShow()
    {
        return uiPlaceResourceRoot.activeSelf;
    }

    void Start()
    {
        BtnEvent();

        getAllBtnText.text = Singleton<Localization>.Instance.GetString("getall");
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
    }

    void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        actionBtn.onClick.AddListener(ActionBtnPress);
        getAllBtn.onClick.AddListener(GetAll);
    }

    public void Show(string _placeId, string _placeResourceId)
    {
        placeId = _placeId;
        placeResourceId = _placeResourceId;
        // itemDic is not cleared here, so any pending items stay and this gathering adds to them.
        isShowThings = false;

        placeResourceData = Singleton<DBManager>.Instance.GetPlaceResourceData(placeResourceId);
        actionBtnText.text = placeResourceData.Action;
        // Must be set before DoAction, which indexes resList with it.
        resListIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(placeResourceId, Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList);

        actionBtn.gameObject.SetActive(true);
        uiPlaceResourceRoot.SetActive(true);
        transform.SetAsLastSibling();

        // Opening the panel counts as one gathering.
        DoAction();
        UpdateUI();
    }

    public void ShowThings(Dictionary<string, float> dic)
    {
        itemDic.Clear();
        foreach (KeyValuePair<string, float> kvp in dic)
        {
            // Amounts are floored, so 2.9 becomes 2.
            itemDic.Add(kvp.Key, Mathf.FloorToInt(kvp.Value));
        }

        actionBtn.gameObject.SetActive(false);
        isShowThings = true;

        UpdateItem();

        uiPlaceResourceRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void UpdateUI()
    {
        if (!isShowThings)
        {
            CheckBtnState();
        }

        UpdateItem();
    }

    void UpdateItem()
    {
        // Refilling starts at slot 0, and widgets are reused in dictionary order.
        curItemIndex = 0;
        itemGridTsf.gameObject.SetActive(true);

        foreach (KeyValuePair<string, int> kvp in itemDic)
        {
            if (string.IsNullOrEmpty(kvp.Key))
            {
                Debug.LogError("itemdic 有空key存在" + kvp.Key + kvp.Value);
                continue;
            }
            GetUIItem().Init(kvp.Key, kvp.Value, ItemBelong.PlaceResource);
            curItemIndex++;
        }

        // One more widget, set up with an empty id, zero and the extra flag, always follows the
        // real items.
        GetUIItem().Init(string.Empty, 0, ItemBelong.PlaceResource, true);
        curItemIndex++;

        // Hides unused pool widgets; for example, with a pool of 5 and 3 items plus the trailing
        // entry, slot 4 is hidden.
        if (curItemIndex < itemList.Count)
        {
            for (int i = curItemIndex; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    public void AddItem(string id, int amount)
    {
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("id is null");
        }
        if (itemDic.ContainsKey(id))
        {
            // Adding to an existing id merges the amounts instead of making a second entry.
            itemDic[id] += amount;
        }
        else
        {
            itemDic.Add(id, amount);
        }

        UpdateUI();
    }

    public void RemoveItem(string id, int amount)
    {
        // The dictionary indexer throws if the id is absent, and an amount that falls below 1
        // removes the entry.
        itemDic[id] -= amount;
        if (itemDic[id] < 1)
        {
            itemDic.Remove(id);
        }

        UpdateUI();
    }

    void Hide()
    {
        uiPlaceResourceRoot.SetActive(false);

        // In a dungeon, closing the panel moves on to a new "sneak" room; otherwise it refreshes
        // the place panel.
        if (Singleton<DungeonManager>.Instance.InDungeon)
        {
            Singleton<UICtrl>.Instance.dungeon.Show();
            Singleton<DungeonManager>.Instance.GetNewRoom("sneak");
        }
        else
        {
            Singleton<UICtrl>.Instance.place.UpdateUI();
        }
    }

    void BackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        // Asks for confirmation only when items are pending; confirming throws them away.
        if (itemDic.Count > 0)
        {
            Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(Singleton<Localization>.Instance.GetString("tip_give_up_things"), Singleton<Localization>.Instance.GetString("btn_ok"), Singleton<Localization>.Instance.GetString("btn_cancel"), () =>
            {
                itemDic.Clear();
                Hide();
            });
        }
        else
        {
            Hide();
        }
    }

    void ActionBtnPress()
    {
        if (actConform)
        {
            Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
            DoAction();
            UpdateUI();
        }
        else
        {
            Singleton<GlobalFunction>.Instance.ShowTip(notConformStr);
        }
    }

    void DoAction()
    {
        // Gathers only while at least one unit remains, and uses up one unit each time.
        if (resListIndex >= 0 && Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList[resListIndex].hValue >= 1f)
        {
            Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList[resListIndex].hValue--;

            int level = Singleton<GameManager>.Instance.GetScienceLevel("collectDec");
            // The cost multiplier shrinks with science level; for example, level 2 gives 0.8^2 =
            // 0.64.
            float rate = Mathf.Pow(0.8f, level);
            List<HKeyValue<string, int>> tmph = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(placeResourceData.Require);
            tmph = Singleton<GlobalFunction>.Instance.HKeyValueListMul(tmph, rate);
            Singleton<GameManager>.Instance.PlayerStateUse(tmph);

            // tmph is reused for the gathered yield, which is merged into itemDic by id.
            tmph = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(placeResourceData.Things);

            int len = tmph.Count;
            for (int i = 0; i < len; i++)
            {
                if (itemDic.ContainsKey(tmph[i].hKey))
                {
                    itemDic[tmph[i].hKey] += tmph[i].hValue;
                }
                else
                {
                    itemDic.Add(tmph[i].hKey, tmph[i].hValue);
                }
            }

            List<ItemData> itemDataList = Singleton<GameManager>.Instance.PlayerData.GetEquipList();
            len = itemDataList.Count;
            float time = placeResourceData.Timeneed;

            for (int i = 0; i < len; i++)
            {
                // Each equipped item scales the time by (1 - Collectspeed); for example, 60 with
                // two items at 0.1 gives 48.6.
                time *= (1f - itemDataList[i].Collectspeed);
            }

            Singleton<GameManager>.Instance.UseTime(time, null, Singleton<Localization>.Instance.GetFormatString("time_normal", placeResourceData.Action));
        }
    }

    UIItem GetUIItem()
    {
        if (curItemIndex < itemList.Count)
        {
            itemList[curItemIndex].gameObject.SetActive(true);
            return itemList[curItemIndex];
        }
        else
        {
            // A new widget from UICtrl is put under the grid with its scale reset and is kept in
            // the pool for later reuse.
            UIItem item = Singleton<UICtrl>.Instance.GetUIItem();
            item.transform.SetParent(itemGridTsf);
            item.transform.localScale = Vector3.one;
            itemList.Add(item);
            return item;
        }
    }

    void GetAll()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pickall", false, 1f);

        List<string> removeList = new List<string>();

        // Keys are collected first and removed after the loop, because removing inside the foreach
        // would break the enumeration; items that AddItem rejects stay pending.
        foreach (KeyValuePair<string, int> kvp in itemDic)
        {
            if (Singleton<GameManager>.Instance.AddItem(kvp.Key, kvp.Value))
            {
                removeList.Add(kvp.Key);
            }
        }

        int len = removeList.Count;
        for (int i = 0; i < len; i++)
        {
            itemDic.Remove(removeList[i]);
        }

        UpdateUI();
    }

    void CheckBtnState()
    {
        // Starts as allowed; GetRequireItemDesc can clear it and fill in the message, and the
        // remaining-count check below can override both.
        actConform = true;
        if (!string.IsNullOrEmpty(placeResourceData.Require))
        {
            Singleton<GlobalFunction>.Instance.GetRequireItemDesc(placeResourceData.Require, true, false, out actConform, out notConformStr);
        }

        if (actConform && resListIndex >= 0)
        {
            if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList[resListIndex].hValue < 1)
            {
                notConformStr = Singleton<Localization>.Instance.GetString("tip_total_count_not");
                actConform = false;
            }
        }
    }
}
