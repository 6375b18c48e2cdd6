/*
 * Drives the base screen: one pooled UIBuildingItem per owned building, plus buttons for going
 * out, trading, equipment, skills, settings and debug. UpdateBuildingUI rebuilds the list from
 * PlayerData.buildingUpdateDic, then SortItem orders it and UpdateWellName fills the well's tip.
 * The rebuild also reruns whenever Event_BuildingAdd fires while the component is enabled. The
 * other public methods update button labels and red-point markers from player data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBuilding : MonoBehaviour
{

    public Transform gridTsf;

    public Button goBtn;
    public Text goBtnText;
    public Button tradeBtn;
    public Text tradeBtnText;
    public Button debugBtn;
    public Button equipBtn;
    public Text equipBtnText;
    public Button skillBtn;
    public Text skillBtnText;
    public Button settingBtn;
    public Text settingBtnText;

    private List<UIBuildingItem> itemList = new List<UIBuildingItem>();


    // Use this for initialization
    void Start()
    {
        BtnEvent();

        goBtnText.text = Localization.Instance.GetString("goOut");
        equipBtnText.text = Localization.Instance.GetString("equip");
        skillBtnText.text = Localization.Instance.GetString("skill_title");
        settingBtnText.text = Localization.Instance.GetString("setting_btn");
    }

    void BtnEvent()
    {
        goBtn.onClick.AddListener(() =>
        {
            if(GameManager.Instance.GoOutSave)
            {
                GameManager.Instance.SavePlayerData();
            }

            UICtrl.Instance.OpenPlaceList();
            // Alongside opening the place list, a random tip is sent with Event_ShowDetial.
            EventManager.Instance.PushEvent("Event_ShowDetial", null, "tip", DBManager.Instance.GetRandomTipData().Tip);
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });

        tradeBtn.onClick.AddListener(() =>
        {
            UICtrl.Instance.OpenTradeList();
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });

        debugBtn.onClick.AddListener(() =>
        {
            UICtrl.Instance.debug.Show();
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });

        equipBtn.onClick.AddListener(() =>
        {
            UICtrl.Instance.equip.Show();
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });

        skillBtn.onClick.AddListener(() =>
        {
            UICtrl.Instance.skill.Show();
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });

        settingBtn.onClick.AddListener(() =>
        {
            UICtrl.Instance.setting.Show();
            SoundManager.Instance.PlayAudio("pick", false, 1);
        });
    }


    public void Init()
    {
        UpdateBuildingUI();
        UpdateTrade();

        // The debug button is visible only when GameManager.Mode is exactly "DEBUG".
        debugBtn.gameObject.SetActive(GameManager.Instance.Mode == "DEBUG");
    }

    void OnDisable()
    {
        EventManager.Instance.UnRegister("Event_BuildingAdd", BuildingAdd);
    }

    /// <summary>
    /// Registration follows the enabled state, so a disabled screen does not rebuild on
    /// Event_BuildingAdd.
    /// </summary>
    void OnEnable()
    {
        EventManager.Instance.Register("Event_BuildingAdd", BuildingAdd);
    }

    public void UpdateBuildingUI()
    {
        int count = 0;
        foreach (KeyValuePair<string, int> data in GameManager.Instance.PlayerData.buildingUpdateDic)
        {
            // Once every building in the table is owned, the build entry is left out; for example,
            // with 13 table entries and 13 owned, build gets no view.
            if (GameManager.Instance.PlayerData.buildingUpdateDic.Count == DBManager.Instance.GetBuildingDataArray().Length
                && data.Key.Equals("build"))
            {
                continue;
            }

            // Views are reused by position; Init renames each one to its building id and activates
            // it.
            if (count < itemList.Count)
            {
                itemList[count].Init(data.Key);
            }
            else
            {

                UIBuildingItem item = UICtrl.Instance.GetBuildingItem();
                item.transform.parent = gridTsf;
                item.transform.localScale = UnityEngine.Vector3.one;
                item.Init(data.Key);
                itemList.Add(item);
            }
            count++;
        }

        if (count < itemList.Count)
        {
            // Leftover views are hidden and renamed to their index, so no stale building-id name
            // stays on them.
            for (int i = count; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
                itemList[i].name = i.ToString();
            }
        }

        SortItem();
        UpdateWellName();
    }

    /// <summary>
    /// Event handler that ignores its arguments and just rebuilds the list.
    /// </summary>
    public void BuildingAdd(object sender, Event sArgs)
    {
        UpdateBuildingUI();
    }

    void SortItem()
    {
        // Keys are GameObject names, which Init set to building ids. Only active views are
        // included, and a duplicate name would make Add throw.
        Dictionary<string, UIBuildingItem> dic = new Dictionary<string, UIBuildingItem>();
        int itemCount = itemList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            if (itemList[i].gameObject.activeSelf)
            {
                dic.Add(itemList[i].name, itemList[i]);
            }
        }

        // Each listed id in turn moves to the end, so the final order is build, sleepPlace, bigBox
        // and so on through toilet, with any unlisted building left ahead of them.
        if (dic.ContainsKey("build"))
            dic["build"].transform.SetAsLastSibling();


        if (dic.ContainsKey("sleepPlace"))
            dic["sleepPlace"].transform.SetAsLastSibling();

        if (dic.ContainsKey("bigBox"))
            dic["bigBox"].transform.SetAsLastSibling();


        if (dic.ContainsKey("makeTable"))
            dic["makeTable"].transform.SetAsLastSibling();

        if (dic.ContainsKey("alchemyTable"))
            dic["alchemyTable"].transform.SetAsLastSibling();

        if (dic.ContainsKey("magicTable"))
            dic["magicTable"].transform.SetAsLastSibling();

        if (dic.ContainsKey("scienceTable"))
            dic["scienceTable"].transform.SetAsLastSibling();

        if (dic.ContainsKey("trap"))
            dic["trap"].transform.SetAsLastSibling();

        if (dic.ContainsKey("farm"))
            dic["farm"].transform.SetAsLastSibling();

        if (dic.ContainsKey("alco"))
            dic["alco"].transform.SetAsLastSibling();

        if (dic.ContainsKey("cooker"))
            dic["cooker"].transform.SetAsLastSibling();

        if (dic.ContainsKey("well"))
            dic["well"].transform.SetAsLastSibling();

		if (dic.ContainsKey("toilet"))
			dic["toilet"].transform.SetAsLastSibling();
    }

    public void UpdateTrade()
    {
        // The trade button appears only once trade is in eventList, and its label is refreshed at
        // that point.
        if (GameManager.Instance.PlayerData.eventList.Contains("trade"))
        {
            ShowTradeRedPoint();
            tradeBtn.gameObject.SetActive(true);
        }
        else
        {
            tradeBtn.gameObject.SetActive(false);
        }          
    }


    public void ShowRedPoint(string buildingId, bool show)
    {
        int itemCount = itemList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            // Every view with the id is updated, hidden ones included.
            if (itemList[i].BuildingId.Equals(buildingId))
            {
                itemList[i].RedPoint(show);
            }
        }
    }

    public void ShowTradeRedPoint()
    {
        if (GameManager.Instance.PlayerData.tradeDic.Count > 0)
        {
            // A red exclamation mark in rich-text color markup flags pending trades.
            tradeBtnText.text = Localization.Instance.GetString("trade_title") + "<color=#FF0000>!</color>";
        }
        else
        {
            tradeBtnText.text = Localization.Instance.GetString("trade_title");
        }

    }

    /// <summary>
    /// Uses the same red-mark scheme as the trade label, but the caller decides whether to show it.
    /// </summary>
    public void ShowSkillRedPoint(bool showRedPoint)
    {

        if (showRedPoint)
        {
            skillBtnText.text = Localization.Instance.GetString("skill_title") + "<color=#FF0000>!</color>";

        }
        else
        {
            skillBtnText.text =  Localization.Instance.GetString("skill_title");
        }

    }

    public void UpdateWellName()
    {
        int itemCount = itemList.Count;
        for (int i = 0; i < itemCount; i++)
        {
            if (itemList[i].BuildingId.Equals("well"))
            {
                // The count is shown only while water remains and the season is not winter;
                // otherwise the tip is blanked.
                if (GameManager.Instance.PlayerData.wellWaterAmount > 0 && !GameManager.Instance.curSeason.Equals(UConst.Season_Winter))
                {
                    itemList[i].tipText.text = GameManager.Instance.PlayerData.wellWaterAmount.ToString();
                }
                else
                {
                    itemList[i].tipText.text =  string.Empty;
                }
            }
        }
    }

}
