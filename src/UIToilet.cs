/*
 * Runs the toilet building panel, which has a shit action, a shower action shown from building
 * level 1, a marsh gas tank view shown from level 2, and an upgrade section for the next level.
 * Show and each Event_TimeChange notification call UpdateUI. UpdateUI reads the building level
 * first and then refreshes every section from GameManager player data. The button handlers change
 * player data, set a cooldown of 24 and spend game time through UseTime, so the next refresh shows
 * the new state. Upgrade reads upgradeConform, upgradeKvList and buildingUpdateData, which only a
 * refresh fills, so UpdateUI must run before an upgrade press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIToilet : MonoBehaviour
{
    /// <summary>
    /// Root of the whole panel. Show and Hide toggle it, and IsShow reports its activeSelf.
    /// </summary>
    public GameObject uiToiletRoot;
    public Text shitGetTitleText;
    public Text shitTimeTitleText;

    public Text shitGetText;
    public Text shitTimeText;
    public Button shitBtn;
    public Text shitBtnText;
    public Transform shitItemRoot;

    public GameObject showerRoot;
    public Text showerRequireTitleText;
    public Text showerGetTitleText;
    public Text showerTimeTitleText;

    public Text showerRequireText;
    public Text showerGetText;
    public Text showerTimeText;
    public Button showerBtn;
    public Text showerBtnText;
    public Text showerSeasonTip;
    /// <summary>
    ///  是否够得到
    /// </summary>
    bool showerConform = false;

    public GameObject marshGasRoot;
    public Transform fertilizerItemRoot;
    public Text marshGasTitleText;
    public Transform marshGasGridTsf;

    public Text upgradeNameText;
    public Text upgradeRequireText;
    public Text upgradeDescText;
    public Button upgradeBtn;
    public GameObject upgradeRoot;
    /// <summary>
    /// 是否够得到 
    /// </summary>
    bool upgradeConform = false;
    /// <summary>
    /// Message listing the unmet upgrade requirements, written by GetRequireItemDesc in
    /// UpdateUpgrade and shown as a tip when Upgrade finds upgradeConform false.
    /// </summary>
    string upgradeNotConform = string.Empty;
    /// <summary>
    /// Key and amount pairs of the next level's requirement string, rebuilt in UpdateUpgrade and
    /// spent one by one in Upgrade.
    /// </summary>
    List<KeyValuePair<string, int>> upgradeKvList = new List<KeyValuePair<string, int>>();

    public Button backBtn;

    /// <summary>
    /// Cached by UpdateUI before the section updates run. The shower section needs it above 0,
    /// marsh gas needs it above 1, and the upgrade looks up level toiletLevel + 1.
    /// </summary>
    int toiletLevel;

    /// <summary>
    /// Slots are made on the first refresh that needs them and then reused, so later refreshes only
    /// call Init on them.
    /// </summary>
    UIItem shitItem;
    UIItem fertilizerItem;
    BuildingUpdateData buildingUpdateData;

    /// <summary>
    /// Grid slots for the marsh gas tank contents, filled in the same order as
    /// marshGasTank.thingsList.
    /// </summary>
    List<UIItem> marshGasThingsItemList = new List<UIItem>();

    #region 常数
    /// <summary>
    /// Reward and requirement strings are comma-separated key:amount pairs that GlobalFunction
    /// splits. A key known to the item database counts as an item and any other key as a player
    /// state change.
    /// </summary>
    string shitCanGet = "san:2,shit:4";
    int shitNeedTime = 1;
    string showerCanGet = "san:30,temp:-10";
    /// <summary>
    /// Used instead of showerCanGet when curSeason equals "winter". The winter requirement string
    /// below pairs with it.
    /// </summary>
    string showerCanGetWinter = "san:30,temp:20";
    string showerRequire = "water:4";
    string showerWinterRequire = "water:4,wood:2";
    int showerNeedTime = 1;
    /// <summary>
    /// 不满足的条件
    /// </summary>
    string notConformStr = string.Empty;
    /// <summary>
    /// 大便冷却时间
    /// </summary>
    int shitCoolDown = 24;
    /// <summary>
    /// 洗澡冷却时间
    /// </summary>
    int showerCoolDwon = 24;
    #endregion
    /// <summary>
    /// Listeners are added once in Start. They are not added again when the panel is shown.
    /// </summary>
    void Start()
    {
        BtnEvent();
    }

    /// <summary>
    /// Paired with OnEnable, so the object listens to time changes only while it is enabled, and
    /// repeated enable/disable cycles leave a single registration.
    /// </summary>
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegister("Event_TimeChange", RefreshUI);
    }

    void OnEnable()
    {
        // Each time change refreshes the panel, so cooldown counters and the season-dependent
        // shower cost stay current while it is open.
        Singleton<EventManager>.Instance.Register("Event_TimeChange", RefreshUI);
    }

    void BtnEvent()
    {
        backBtn.onClick.AddListener(Hide);
        shitBtn.onClick.AddListener(ShitBtnPress);
        showerBtn.onClick.AddListener(ShowerBtnPress);
        upgradeBtn.onClick.AddListener(Upgrade);
    }

    public void Show()
    {
        uiToiletRoot.SetActive(true);
        UpdateUI();
        // Moving to the last sibling makes the panel draw above its sibling UI.
        transform.SetAsLastSibling();
    }

    void Hide()
    {
        uiToiletRoot.SetActive(false);
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
    }

    public bool IsShow()
    {
        return uiToiletRoot.activeSelf;
    }

    void UpdateUI()
    {
        // The level must be read before the section updates, because each of them checks
        // toiletLevel.
        toiletLevel = Singleton<GameManager>.Instance.GetBuindingLevel("toilet");
        UpdateToiletUI();
        UpdateShowerUI();
        UpdateMarshGasUI();
        UpdateUpgrade();
    }

    void RefreshUI(object sender, Event eArgs)
    {
        UpdateUI();
    }

    /// <summary>
    /// 更新shit panel
    /// </summary>
    public void UpdateToiletUI()
    {
        shitGetTitleText.text = Singleton<Localization>.Instance.GetString("get");
        shitTimeTitleText.text = Singleton<Localization>.Instance.GetString("requiretime");
        shitBtnText.text = Singleton<Localization>.Instance.GetString("shit_btn");

        shitGetText.text = Singleton<GlobalFunction>.Instance.GetGetDesc(shitCanGet);
        shitTimeText.text = shitNeedTime.ToString();

        // The coolDownDic indexer needs a "shit" entry. A positive remaining value disables the
        // button and shows it rounded up, so 23.2 displays as 24.
        if (Singleton<GameManager>.Instance.PlayerData.coolDownDic["shit"] > 0)
        {
            shitBtnText.text = Mathf.CeilToInt(Singleton<GameManager>.Instance.PlayerData.coolDownDic["shit"]).ToString();
            shitBtn.enabled = false;
        }
        else
        {
            shitBtnText.text = Singleton<Localization>.Instance.GetString("shit_btn");
            shitBtn.enabled = true;
        }

        // The pooled item is fetched only once. It is parented under shitItemRoot and reset to a
        // local zero position and unit scale.
        if (shitItem == null)
        {
            shitItem = Singleton<UICtrl>.Instance.GetUIItem();
            shitItem.transform.parent = shitItemRoot;
            shitItem.transform.localPosition = Vector3.zero;
            shitItem.transform.localScale = Vector3.one;
            shitItem.gameObject.SetActive(true);
        }
        // With no stored shit the slot is initialised as an empty Other item instead of a
        // Toilet_Shit item.
        if (Singleton<GameManager>.Instance.PlayerData.toiletShitAmount > 0)
        {
            shitItem.Init("shit", Singleton<GameManager>.Instance.PlayerData.toiletShitAmount, ItemBelong.Toilet_Shit, false);
        }
        else
        {
            shitItem.Init(string.Empty, 0, ItemBelong.Other, true);
        }
    }

    void UpdateShowerUI()
    {
        // At level 0 the whole shower section is hidden and none of its texts or conform flags are
        // recomputed.
        if (toiletLevel > 0)
        {
            showerRequireTitleText.text = Singleton<Localization>.Instance.GetString("require");
            showerGetTitleText.text = Singleton<Localization>.Instance.GetString("get");
            showerTimeTitleText.text = Singleton<Localization>.Instance.GetString("requiretime");

            showerTimeText.text = showerNeedTime.ToString();
            //冷却时间
            if (Singleton<GameManager>.Instance.PlayerData.coolDownDic["shower"] > 0)
            {
                showerBtnText.text = Mathf.CeilToInt(Singleton<GameManager>.Instance.PlayerData.coolDownDic["shower"]).ToString();
                showerBtn.enabled = false;
            }
            else
            {
                showerBtnText.text = Singleton<Localization>.Instance.GetString("shower_btn");
                showerBtn.enabled = true;
            }
            //是否是冬天
            if (Singleton<GameManager>.Instance.curSeason.Equals("winter"))
            {
                showerSeasonTip.text = Singleton<Localization>.Instance.GetString("toilet_winter_tip");
                // GetRequireItemDesc also writes showerConform and notConformStr through out
                // parameters, and ShowerBtnPress reads both.
                showerRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(showerWinterRequire, false, false,out showerConform,out notConformStr, false);
                showerGetText.text = Singleton<GlobalFunction>.Instance.GetGetDesc(showerCanGetWinter);
            }
            else
            {
                showerSeasonTip.text = string.Empty;
                showerRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(showerRequire, false, false, out showerConform, out notConformStr, false);
                showerGetText.text = Singleton<GlobalFunction>.Instance.GetGetDesc(showerCanGet);
            }

            showerRoot.SetActive(true);
        }
        else
        {
            showerRoot.SetActive(false);
        }
    }

    public void UpdateMarshGasUI()
    {
        if (toiletLevel > 1)
        {
            if (null == fertilizerItem)
            {
                fertilizerItem = Singleton<UICtrl>.Instance.GetUIItem();
                fertilizerItem.transform.SetParent(fertilizerItemRoot);
                fertilizerItem.transform.localPosition = Vector3.zero;
                fertilizerItem.transform.localScale = Vector3.one;
                fertilizerItem.gameObject.SetActive(true);
            }

            // If the list holds fewer slots than the constant, the loop adds the full constant
            // count. Starting from empty, the grid gets exactly Toilet_MarshGasThingsCount slots.
            if (marshGasThingsItemList.Count < UConst.Toilet_MarshGasThingsCount)
            {
                for (int i = 0; i < UConst.Toilet_MarshGasThingsCount; i++)
                {
                    UIItem item = Singleton<UICtrl>.Instance.GetUIItem();
                    item.transform.parent = marshGasGridTsf;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.gameObject.SetActive(true);
                    marshGasThingsItemList.Add(item);
                }
            }

            if (Singleton<GameManager>.Instance.PlayerData.marshGasTank.fertilizerCount > 0)
            {
                fertilizerItem.Init("fertilizer", Singleton<GameManager>.Instance.PlayerData.marshGasTank.fertilizerCount, ItemBelong.Toilet_MarshGas, false);
            }
            else
            {
                fertilizerItem.Init(string.Empty, 0, ItemBelong.Other, true);
            }

            // Slots past the tank's contents are shown empty. With 5 slots and 2 things, slots 0
            // and 1 show the things and slots 2 to 4 are blank.
            int count = marshGasThingsItemList.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList.Count)
                    marshGasThingsItemList[i].Init(Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList[i].hKey,
                        Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList[i].hValue, ItemBelong.Toilet_MarshGas, false);
                else
                    marshGasThingsItemList[i].Init(string.Empty, 0, ItemBelong.Toilet_MarshGas, true);
            }


            marshGasRoot.SetActive(true);
        }
        else
        {
            marshGasRoot.SetActive(false);
        }
    }

    void UpdateUpgrade()
    {
        // A null result means no data exists for the next level. The section is then hidden.
        buildingUpdateData = Singleton<DBManager>.Instance.GetBuildingUpdateData("toilet", toiletLevel + 1);
        if (buildingUpdateData != null)
        {
            upgradeNameText.text = buildingUpdateData.Name;
            upgradeDescText.text = buildingUpdateData.Desc;
            upgradeKvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingUpdateData.Require);
            upgradeRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(buildingUpdateData.Require, false, false, out upgradeConform, out upgradeNotConform, true);
            upgradeRoot.gameObject.SetActive(true);
        }
        else
        {
            // Clearing the flag keeps Upgrade from spending anything when there is no next level.
            upgradeConform = false;
            upgradeRoot.gameObject.SetActive(false);
        }
    }

    #region 按钮事件
    void ShitBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        // The cooldown is set at the press. The next refresh shows the button disabled with the
        // remaining count.
        Singleton<GameManager>.Instance.PlayerData.coolDownDic["shit"] = shitCoolDown;

        List<HKeyValue<string, int>> shitCanGetHKv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(shitCanGet);

        int count = shitCanGetHKv.Count;
        for (int i = 0; i < count; i++)
        {
            // Keys found in the item database add their amount to the toilet's stored shit. For
            // example, if shit is an item and san is not, 4 is added to toiletShitAmount and san
            // goes through PlayerStateChange.
            if (Singleton<DBManager>.Instance.GetItemData(shitCanGetHKv[i].hKey) != null)
            {
                Singleton<GameManager>.Instance.PlayerData.toiletShitAmount += shitCanGetHKv[i].hValue;
            }
            else
            {
                Singleton<GameManager>.Instance.PlayerStateChange(shitCanGetHKv, false);//更新损失
            }
        }

        // Spends shitNeedTime of game time with no callback and no label.
        Singleton<GameManager>.Instance.UseTime(shitNeedTime, null, string.Empty);
    }

    void ShowerBtnPress()
    {
        // The shower panel is refreshed first, so showerConform follows the season and bag now.
        UpdateShowerUI();
        // When the requirement is not met, the reason shows for 2 seconds and the method returns
        // before any cooldown, reward or cost is applied.
        if (!showerConform)
        {
            Singleton<GlobalFunction>.Instance.ShowTip(notConformStr, 2f);
            return;
        }

        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);

        // The shower cooldown is set before the rewards and costs are applied.
        Singleton<GameManager>.Instance.PlayerData.coolDownDic["shower"] = showerCoolDwon;

        //发汗
        List<HKeyValue<string, int>> showerCanGetHKv = null;
        // Gains follow the current season, so winter gives the winter reward string.
        if (Singleton<GameManager>.Instance.curSeason.Equals("winter"))
        {
            showerCanGetHKv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(showerCanGetWinter);
        }
        else
        {
            showerCanGetHKv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(showerCanGet);
        }
        int count = showerCanGetHKv.Count;
        for (int i = 0; i < count; i++)
        {
            if (Singleton<DBManager>.Instance.GetItemData(showerCanGetHKv[i].hKey) != null)
            {
                Singleton<GameManager>.Instance.PlayerData.toiletShitAmount += showerCanGetHKv[i].hValue;
            }
            else
            {
                Singleton<GameManager>.Instance.PlayerStateChange(showerCanGetHKv[i].hKey, showerCanGetHKv[i].hValue, false);//更新损失
            }
        }
        //消耗
        if (Singleton<GameManager>.Instance.curSeason.Equals("winter"))
        {
            showerCanGetHKv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(showerWinterRequire);
        }
        else
        {
            showerCanGetHKv = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(showerRequire);
        }
        // Each required item is taken from the bag and box together. In winter this is water 4 and
        // wood 2, otherwise water 4.
        for (int i = 0; i < showerCanGetHKv.Count; i++)
        {
            Singleton<GameManager>.Instance.UseItem(showerCanGetHKv[i].hKey, showerCanGetHKv[i].hValue, ItemUseSource.BagAndBox);
        }

        Singleton<GameManager>.Instance.UseTime(shitNeedTime, null, string.Empty);
    }

    void Upgrade()
    {
        // Depends on the state that the last UpdateUpgrade cached. If the requirement check
        // failed, only the tip below is shown.
        if (upgradeConform)
        {
            int count = upgradeKvList.Count;
            for (int i = 0; i < count; i++)
            {
                // Requirements are paid before the level is raised.
                Singleton<GameManager>.Instance.UseItem(upgradeKvList[i].Key, upgradeKvList[i].Value, ItemUseSource.BagAndBox);
            }

            // After the level rises the big box size is recalculated, since it may depend on the
            // toilet level.
            Singleton<GameManager>.Instance.AddBuildingLevel("toilet");
            Singleton<GameManager>.Instance.InitBigBoxSize();

            // The build sound plays only for longer jobs. A Timeneed of 3 plays it and 2 does not.
            if (buildingUpdateData.Timeneed > 2)
            {
                Singleton<SoundManager>.Instance.PlayAudio("build", false, 1f);
            }

            // The panel refreshes in the UseTime callback, after the time has passed, so the new
            // level, its sections and the next upgrade appear then.
            Singleton<GameManager>.Instance.UseTime(buildingUpdateData.Timeneed, delegate ()
            {
                UpdateUI();
               
            }, Singleton<Localization>.Instance.GetString("time_upgrade"));
        }
        else
        {
            // Shows the unmet requirements cached by UpdateUpgrade for 1 second.
            Singleton<GlobalFunction>.Instance.ShowTip(upgradeNotConform, 1f);
        }
    }
    #endregion
}
