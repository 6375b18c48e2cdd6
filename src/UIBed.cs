/*
 * Runs the bed screen, where the player sleeps for a chosen number of hours or upgrades the bed.
 * Show reads the bed level, season and heated bed science, then builds the gains and, in winter,
 * the wood cost for the chosen hours, plus the next upgrade's data. The slider keeps the hours
 * between 1 and maxSleepTime, and Sleep applies the gains, spends wood and time, and refreshes
 * everything. A state change event, subscribed while the object is enabled, recomputes
 * maxSleepTime from food and water.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 床界面
/// </summary>
public class UIBed : MonoBehaviour
{
    //UI信息
    public Text levelText;
    public Text addStateText;
    public Text timeText;
    public Text winterTipText;
    public Text winterWoodTipText;
    public Button sleepBtn;
    public GameObject sleepRoot;
    public Text upgradeNameText;
    public Text upgradeRequireText;
    public Text upgradeDescText;
    public Button upgradeBtn;
    public GameObject upgradeRoot;

    public Slider timeSlider;
    public GameObject bedRoot;
    public Button backBtn;

    /// <summary>
    /// Upper limit of hours; UpdateBedUI sets it from GetMaxTimeCanUse and a state change event
    /// sets it from GetMaxSleepTime, so the last writer wins.
    /// </summary>
    private int maxSleepTime;
    //基础信息
    private bool inWinter;
    /// <summary>
    /// True when the heated bed science is learned; in winter sleep is only possible with it.
    /// </summary>
    private bool heatedBed;
    /// <summary>
    /// Building level of the sleep place, used to choose the gain multiplier and the next upgrade
    /// row.
    /// </summary>
    private int bedLevel;
    //升级信息
    private BuildingUpdateData buildingUpdateData;
    /// <summary>
    /// Upgrade check result written by GetRequireItemDesc in UpdateUpgrade and read by Upgrade.
    /// </summary>
    private bool conform;
    /// <summary>
    /// Parsed upgrade materials, consumed one by one by Upgrade.
    /// </summary>
    private List<KeyValuePair<string, int>> kvList;
    private string noConformStr = string.Empty;
    //睡眠相关
    private List<HKeyValue<string, int>> sleepGetList = new List<HKeyValue<string, int>>();
    /// <summary>
    /// Chosen hours, kept between 1 and maxSleepTime by OnSliderValueChange.
    /// </summary>
    private int sleepTime = 1;
    /// <summary>
    /// Defaults to true and becomes false only when the winter wood cost cannot be paid.
    /// </summary>
    private bool canSleep = true;
    private string cantSleepTip;

    /// <summary>
    /// Unregistering here pairs with OnEnable so the handler does not fire while the bed is
    /// disabled.
    /// </summary>
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegister("Event_StateChange", this.UpdateState);
    }
    void OnEnable()
    {
        Singleton<EventManager>.Instance.Register("Event_StateChange", this.UpdateState);
    }
    void Start()
    {
        // The slider can reach 24 hours, but OnSliderValueChange lowers the hours to maxSleepTime.
        timeSlider.minValue = 1f;
        timeSlider.maxValue = 24f;
        timeSlider.onValueChanged.AddListener(OnSliderValueChange);
        BtnEvent();
    }
    private void BtnEvent()
    {
        upgradeBtn.onClick.AddListener(Upgrade);
        backBtn.onClick.AddListener(Hide);
        sleepBtn.onClick.AddListener(Sleep);
    }
    public void Show()
    {
        // Reset before UpdateBedUI so the displayed hours and gains start at 1.
        sleepTime = 1;
        UpdateBedUI();
        UpdateUpgrade();
        bedRoot.SetActive(true);
        transform.SetAsLastSibling();
    }
    private void Hide()
    {
        bedRoot.SetActive(false);
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
    }
    /// <summary>
    /// 更新床信息
    /// </summary>
    private void UpdateBedUI()
    {
        // Read on every refresh so an upgrade or season change takes effect on the next Show or
        // Sleep.
        bedLevel = Singleton<GameManager>.Instance.GetBuindingLevel(UConst.BuildingType_SleepPlace);
        inWinter = Singleton<GameManager>.Instance.curSeason.Equals("winter");
        heatedBed = Singleton<GameManager>.Instance.PlayerData.scienceList.Contains(UConst.ScienceId_heatedBed);
        levelText.text = string.Format(Singleton<Localization>.Instance.GetString("bed_level"), Singleton<GlobalFunction>.Instance.GetSleepPlaceLevelName(bedLevel));
        // If the slider held another value, Unity fires its change listener here and sleepTime
        // returns to 1.
        timeSlider.value = 1f;
        timeText.text = sleepTime.ToString() + Singleton<Localization>.Instance.GetString("hour");
        winterTipText.text = string.Empty;
        winterWoodTipText.text = string.Empty;

        // Outside winter sleep is always shown; in winter it is shown only with a heated bed.
        if (inWinter)
        {
            if (heatedBed)
            {
                sleepRoot.SetActive(true);
                winterWoodTipText.text = Singleton<Localization>.Instance.GetString("bed_winter_wood_tip");
            }
            else
            {
                // Without the heated bed the tip names the required science, taken from the
                // science table.
                sleepRoot.SetActive(false);
                ScienceTableData scienceData = Singleton<DBManager>.Instance.GetScienceTableData(UConst.ScienceId_heatedBed);
                winterTipText.text = string.Format(Singleton<Localization>.Instance.GetString("bed_winter_tip"), scienceData.Name);
                // Returning early skips the gain and cost refresh and leaves maxSleepTime at its
                // last value.
                return;
            }
        }
        else
        {
            sleepRoot.SetActive(true);
        }
        UpdateGetAndCost();
        // Uses the general time budget here; a later state change event replaces it with the food
        // and water limit.
        maxSleepTime = Singleton<GameManager>.Instance.GetMaxTimeCanUse();
    }
    private void UpdateGetAndCost()
    {
        // The multiplier scales all gains; e.g. level 1 gives 1.5, so 3 hours yields 45, 2 and 2
        // for the three states.
        float mul = SleepGetMul(bedLevel);
        sleepGetList.Clear();
        // Flooring drops fractions, so at level 0 one hour gives 0 for the two smaller states.
        sleepGetList.Add(new HKeyValue<string, int>(UConst.PlayerStateType_Ps, Mathf.FloorToInt(10f * mul * sleepTime)));
        sleepGetList.Add(new HKeyValue<string, int>(UConst.PlayerStateType_Hp, Mathf.FloorToInt(0.5f * mul * sleepTime)));
        sleepGetList.Add(new HKeyValue<string, int>(UConst.PlayerStateType_San, Mathf.FloorToInt(0.5f * mul * sleepTime)));
        string getStr = Singleton<Localization>.Instance.GetString("get");
        string costStr = string.Empty;
        int i, count = sleepGetList.Count;
        for (i = 0; i < count; i++)
        {
            getStr += string.Format(" {0}:{1} ", Singleton<GlobalFunction>.Instance.GetPlayerStateName(sleepGetList[i].hKey), sleepGetList[i].hValue);
        }

        // A heated bed in winter costs one wood per hour, built as a requirement string such as
        // "wood:3".
        if (inWinter && heatedBed)
        {
            // This call also sets canSleep and cantSleepTip, which Sleep then checks.
            string desc = Singleton<GlobalFunction>.Instance.GetRequireItemDesc("wood:" + sleepTime, false, false, out canSleep, out cantSleepTip, false);
            costStr += string.Format("{0}:{1}", Singleton<Localization>.Instance.GetString("cost"), desc);
            addStateText.text = string.Format("{0}\n{1}", getStr, costStr);
        }
        else
        {
            // Without a wood cost nothing can block sleeping here, so the previous winter result
            // is cleared.
            canSleep = true;
            addStateText.text = getStr;
        }
    }
    /// <summary>
    /// Looks up the row for the next level; a missing row hides the upgrade section, e.g. at the
    /// highest level.
    /// </summary>
    private void UpdateUpgrade()
    {
        buildingUpdateData = Singleton<DBManager>.Instance.GetBuildingUpdateData(UConst.BuildingType_SleepPlace, bedLevel + 1);
        if (buildingUpdateData == null)
        {
            upgradeRoot.SetActive(false);
        }
        else
        {
            upgradeRoot.SetActive(true);
            upgradeNameText.text = buildingUpdateData.Name;
            upgradeRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(buildingUpdateData.Require, false, false, out conform, out noConformStr, false);
            upgradeDescText.text = buildingUpdateData.Desc;
            // The same requirement string is parsed so Upgrade can consume each item and amount.
            kvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingUpdateData.Require);
        }
    }
    private void OnSliderValueChange(float curValue)
    {
        // Ceiling makes any partial value count as a full hour, e.g. 2.1 becomes 3.
        sleepTime = Mathf.CeilToInt(curValue);
        // The upper clamp runs before the lower one, so if maxSleepTime is below 1 the result is
        // still 1.
        if (sleepTime > maxSleepTime)
        {
            sleepTime = maxSleepTime;
        }
        if (sleepTime < 1)
        {
            sleepTime = 1;
        }
        // Writing the clamped value back snaps the slider to whole hours within the limit; a
        // change here makes Unity call this handler again with the already clamped value.
        timeSlider.value = sleepTime;
        timeText.text = sleepTime.ToString() + Singleton<Localization>.Instance.GetString("hour");

        UpdateGetAndCost();
    }
    /// <summary>
    /// The click sound plays even if sleeping is then refused.
    /// </summary>
    private void Sleep()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        // Guards against hours above the current limit, which may have dropped after the slider
        // last moved.
        if (sleepTime > maxSleepTime)
        {
            Debug.Log("饱腹，水分不够睡这么长时间");
            return;
        }
        // Shows the no-wood tip when the winter cost cannot be paid.
        if (!canSleep)
        {
            Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_no_more_wood"), 1f);
            return;
        }
        // The sleep section is hidden in winter without the heated bed, so reaching here in winter
        // means wood is due.
        if (inWinter)
        {
            Singleton<GameManager>.Instance.UseItem("wood", sleepTime, ItemUseSource.BagAndBox);
        }
        // Gains are applied before time passes, using the list computed for the current hours.
        Singleton<GameManager>.Instance.PlayerStateChange(sleepGetList, false);
        Singleton<GameManager>.Instance.UseTime(sleepTime, null, Singleton<Localization>.Instance.GetString("time_sleep"));
        // Re-clamps and recomputes gains for the same hours before the full refresh below.
        OnSliderValueChange(sleepTime);
        UpdateBedUI();
        UpdateUpgrade();
    }
    /// <summary>
    /// The upgrade is blocked unless the requirement check made in UpdateUpgrade passed.
    /// </summary>
    private void Upgrade()
    {
        
        // Materials are consumed and the level raised first; the screen is refreshed only when
        // UseTime runs the callback.
        if (conform)
        {
            for (int i = 0, count = kvList.Count; i < count; i++)
            {
                Singleton<GameManager>.Instance.UseItem(kvList[i].Key, kvList[i].Value, ItemUseSource.BagAndBox);
            }
            Singleton<GameManager>.Instance.AddBuildingLevel(UConst.BuildingType_SleepPlace);
            // The build sound plays only for upgrades longer than two hours.
            if (buildingUpdateData.Timeneed > 2f)
            {
                Singleton<SoundManager>.Instance.PlayAudio("build", false, 1f);
            }
            // The callback reloads the bed UI and the next upgrade row, which now uses the raised
            // level.
            Singleton<GameManager>.Instance.UseTime(buildingUpdateData.Timeneed, () =>
            {
                UpdateBedUI();
                UpdateUpgrade();
            }, Singleton<Localization>.Instance.GetString("time_upgrade"));
        }
        else
        {
            if (!string.IsNullOrEmpty(noConformStr))
            {
                Singleton<GlobalFunction>.Instance.ShowTip(noConformStr, 1f);
            }
        }
    }
    //睡眠获取属性 根据级别改变
    private float SleepGetMul(int level)
    {
        // Levels outside 0 to 4 keep the default multiplier of 1.
        float mul = 1f;
        // Each level adds 0.5: level 0 gives 1, level 4 gives 3.
        switch (level)
        {
            case 0:
                mul = 1f;
                break;
            case 1:
                mul = 1.5f;
                break;
            case 2:
                mul = 2f;
                break;
            case 3:
                mul = 2.5f;
                break;
            case 4:
                mul = 3f;
                break;
        }
        return mul;
    }

    /// <summary>
    /// The lower of food and water sets the limit, minus one hour; e.g. food 8 and water 5 give 4.
    /// </summary>
    private int GetMaxSleepTime()
    {
        // Amounts are floored to whole hours before comparing.
        int fullTime = Mathf.FloorToInt(Singleton<GameManager>.Instance.GetPlayerStateAmount(UConst.PlayerStateType_Full));
        int moistTime = Mathf.FloorToInt(Singleton<GameManager>.Instance.GetPlayerStateAmount(UConst.PlayerStateType_Moist));
        if (fullTime > moistTime)
        {
            maxSleepTime = moistTime;
        }
        else
        {
            maxSleepTime = fullTime;
        }
        // Subtracting one leaves a margin, so the result can reach 0 or go negative when both
        // states are low.
        maxSleepTime--;
        return maxSleepTime;
    }
    /// <summary>
    /// Recomputes only the limit; the displayed hours and gains wait until the slider or Sleep next
    /// runs.
    /// </summary>
    private void UpdateState(object sender, Event eArgs)
    {
        GetMaxSleepTime();
    }
}
