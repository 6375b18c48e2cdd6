/*
 * Runs the wait-make panel for either the alco building or the farm, chosen by the string passed
 * to Show. The top slots list batches already started, read from the player's alcoDataList or
 * cropDataList. The lower grid lists every recipe from DBManager so a new batch can be started.
 * UpdateUI rebuilds the tip, the titles, the slots and the recipe rows. The item classes call it
 * again after they change the lists. Slot and row objects come from UICtrl and are pooled in
 * topItemList and itemList; closing the panel only hides them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIWaitMake : MonoBehaviour {

    public Text  topTipText;
    public Transform topGrid;
    public Button backBtn;
    public Text typeText;
    public Text requireText;
    public Text timeText;
    public Text getText;
    public Transform gridTsf;
    public GameObject waitMakeRoot;
    string buildingType;


    List<UIWaitMakeItem> itemList = new List<UIWaitMakeItem>();
    List<UIWaitMakeTopItem> topItemList = new List<UIWaitMakeTopItem>();

    /// <summary>
    /// Number of free slots, set in SetTopItem. UIWaitMakeItem reads it through EmptyCount before
    /// it starts a batch.
    /// </summary>
    int emptyCount;
    public int EmptyCount {
        get {
            return emptyCount;
        }
    }

    void Start () {
        backBtn.onClick.AddListener(Hide);
    }

    public void Show(string building) {
        buildingType = building;
        UpdateUI();
        waitMakeRoot.SetActive(true);
        // The content is rebuilt before the root is shown. SetAsLastSibling then draws the panel
        // above its sibling UI.
        transform.SetAsLastSibling();
    }

    public void UpdateUI() {
        SetTopTip();
        SetTitleText();
        SetTopItem();
        SetItem();
    }

    void Hide() {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1);
        waitMakeRoot.SetActive(false);
        int size = itemList.Count;
        for (int i = 0; i < size; i++) {
            itemList[i].gameObject.SetActive(false);
        }
        size = topItemList.Count;
        for (int i = 0; i < size; i++) {
            topItemList[i].gameObject.SetActive(false);
        }
        // Passes the redPoint worked out by the last SetTopItem, which tells the building screen
        // whether any slot here was ready to collect.
        Singleton<UICtrl>.Instance.building.ShowRedPoint(buildingType, redPoint);
    }

    void SetTopTip() {
        string tip = string.Empty;
        // Farm tips add the seasonal text after the base tip. Alco tips instead replace the base
        // text with the winter text in winter.
        if (buildingType.Equals("farm")) {
            tip += Singleton<Localization>.Instance.GetString("farm_tip");
            if (Singleton<GameManager>.Instance.curSeason.Equals("spring")) {
                tip += Singleton<Localization>.Instance.GetString("farm_tip_spring");
            }
            else if (Singleton<GameManager>.Instance.curSeason.Equals("winter")) {
                tip += Singleton<Localization>.Instance.GetString("farm_tip_winter");
            }
        }
        else if (buildingType.Equals("alco")) {
            tip = Singleton<Localization>.Instance.GetString("alco_tip");
            if (Singleton<GameManager>.Instance.curSeason.Equals("winter")) {
                tip = Singleton<Localization>.Instance.GetString("alco_tip_winter");
            }
        }
        topTipText.text = tip;
    }

    /// <summary>
    /// True when at least one started batch is ready, as reported by UIWaitMakeTopItem.Init during
    /// SetTopItem.
    /// </summary>
    bool redPoint;
    void SetTopItem() {
        redPoint = false;
        List<HKeyValue<string, int>> datalist = null;
        if (buildingType.Equals("alco")) {
            datalist = Singleton<GameManager>.Instance.PlayerData.alcoDataList;
        }
        else if (buildingType.Equals("farm")) {
            datalist = Singleton<GameManager>.Instance.PlayerData.cropDataList;
        }

        // The slot count is the base size plus the science bonus. For example, with 4 slots and 3
        // started batches, emptyCount is 1.
        int size = GetSize();
        emptyCount = size - datalist.Count;
        // The pool only grows, so reopening the panel reuses the slot objects it already fetched.
        if (size > topItemList.Count) {
            int count = size - topItemList.Count;
            for (int i = 0; i < count; i++) {
                topItemList.Add(GetWaitMakeTopItem());
            }
        }
        // Slots below datalist.Count show a started batch with its progress value. The remaining
        // slots get an empty id, which hides their content.
        for (int i = 0; i < size; i++) {
            if (i < datalist.Count) {
                if (topItemList[i].Init(datalist[i].hKey, datalist[i].hValue, buildingType, i)) {
                    redPoint = true;
                }
            }
            else {
                topItemList[i].Init(string.Empty, 0, buildingType, i);
            }
            topItemList[i].gameObject.SetActive(true);
        }
    }

    void SetTitleText() {
        if (buildingType.Equals("alco")) {
            timeText.text = Singleton<Localization>.Instance.GetString("timeDesc_alco");
        }
        else if (buildingType.Equals("farm")) {
            timeText.text = Singleton<Localization>.Instance.GetString("timeDesc_farm");
        }
        typeText.text = Singleton<Localization>.Instance.GetString("type");
        requireText.text = Singleton<Localization>.Instance.GetString("require");
        getText.text = Singleton<Localization>.Instance.GetString("get");
    }

    /// <summary>
    /// Returns 0 for any building type other than alco or farm.
    /// </summary>
    int GetSize() {
        int total = 0;
        if (buildingType.Equals("alco")) {
            total = UConst.WAIT_MAKE_BASE_SIZE + Singleton<GameManager>.Instance.GetScienceLevel("alcoSizeBonus");
        }
        else if (buildingType.Equals("farm")) {
            total = UConst.WAIT_MAKE_BASE_SIZE + Singleton<GameManager>.Instance.GetScienceLevel("farmSizeBonus");
        }
        return total;
    }

    void SetItem() {
        if (buildingType.Equals("alco")) {
            SetAlcoItem();
        }
        else if (buildingType.Equals("farm")) {
            SetFarmItem();
        }
    }

    /// <summary>
    /// itemList is shared by both building types. Switching between alco and farm reuses the same
    /// rows and adds more only when this array is longer.
    /// </summary>
    void SetFarmItem() {
        CropData[] cropArray = Singleton<DBManager>.Instance.GetCropDataArray();
        int size = cropArray.Length;
        if (size > itemList.Count) {
            int count = size - itemList.Count;
            for (int i = 0; i < count; i++) {
                itemList.Add(GetWaitMakeItem());
            }
        }
        for (int i = 0; i < size; i++) {
            itemList[i].Init(cropArray[i].Id, buildingType);
            itemList[i].gameObject.SetActive(true);
        }
    }

    void SetAlcoItem() {
        AlcoData[] alcoArray = Singleton<DBManager>.Instance.GetAlcoDataArray();
        int size = alcoArray.Length;
        if (size > itemList.Count) {
            int count = size - itemList.Count;
            for (int i = 0; i < count; i++) {
                itemList.Add(GetWaitMakeItem());
            }
        }
        for (int i = 0; i < size; i++) {
            itemList[i].Init(alcoArray[i].Id, buildingType);
            itemList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Re-parents the pooled item under topGrid, then resets its local scale and position after the
    /// parent change.
    /// </summary>
    UIWaitMakeTopItem GetWaitMakeTopItem() {
        UIWaitMakeTopItem item = Singleton<UICtrl>.Instance.GetWaitMakeTopItem();
        item.transform.parent = topGrid;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    UIWaitMakeItem GetWaitMakeItem() {
        UIWaitMakeItem item = Singleton<UICtrl>.Instance.GetWaitMakeItem();
        item.transform.parent = gridTsf;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

}
