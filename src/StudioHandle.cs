/*
 * Drives a dialog for producing one studio entry or learning one science. Open must be called
 * first: it loads name, requirement string and base time for the id and type. It then parses the
 * requirement into per-unit pairs and, for non-science types, sets the slider range from stock and
 * time. UpdateUI scales those pairs and the time by the chosen count and records whether the
 * player meets them. Handle relies on that result, then grants the product, spends time and
 * materials, and either reopens the dialog or hides the studio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 制作处理item
/// </summary>
public class StudioHandle : MonoBehaviour
{
    public Text nameTitleText;
    public Text requireTitleText;
    public Text countTitleText;
    public Text timeTitleText;
    public Text handleText;

    public Text nameText;
    public Text requireText;
    public Text countText;
    public Text timeText;


    public Button handleBtn;
    public Slider countSlider;

    /// <summary>
    /// Upper bound for the count slider, recomputed by GetMaxCount on every Open.
    /// </summary>
    private int maxCount;
    //基础信息
    private string id;
    /// <summary>
    /// Holds a StudioType value as an int; it selects the data table in InitData and the branches
    /// in Open, Handle and GetTimeNeed.
    /// </summary>
    private int studioType;
    /// <summary>
    /// Written by GetRequireItemDesc in UpdateUI and read by Handle, so it reflects the last
    /// UpdateUI call.
    /// </summary>
    private bool conform;
    private string notConformString;

    private string itemName;
    private float needTime;
    private string require;

    /// <summary>
    /// Number of units to produce; Open resets it to 1 and science entries never change it.
    /// </summary>
    private int count =1;
    /// <summary>
    /// Requirements for a single unit, parsed from the table string; amounts are multiplied by
    /// count wherever they are used.
    /// </summary>
    private List<KeyValuePair<string, int>> requireKVList = new List<KeyValuePair<string, int>>();
    /// <summary>
    /// Scaled copy of requireKVList, rebuilt on each UpdateUI and passed to the description call.
    /// </summary>
    private List<HKeyValue<string, int>> finalRequireKVList = new List<HKeyValue<string, int>>();

    /// <summary>
    /// Listeners are added once here, so repeated Open calls do not stack handlers.
    /// </summary>
    void Start()
    {
        InitUI();
        BtnEvent();
    }
    private void BtnEvent()
    {
        handleBtn.onClick.AddListener(Handle);
        countSlider.onValueChanged.AddListener(OnSliderValueChange);
    }
    private void OnSliderValueChange(float curValue)
    {
        // Rounds the slider's float to a whole count, e.g. 2.6 becomes 3, before scaling time and
        // materials.
        count = Mathf.RoundToInt(curValue);
        UpdateUI();
    }
    /// <summary>
    /// 打开制作弹窗分发
    /// </summary>
    /// <param name="_studioType"></param>
    /// <param name="_id"></param>
    public void Open(int _studioType, string _id)
    {
        // InitData must run before the requirement string is split, because it is what fills
        // require for this id.
        this.gameObject.SetActive(true);
        id = _id;
        studioType = _studioType;
        InitData();
        count = 1;
        requireKVList.Clear();
        requireKVList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(require);
        // Science is learned once, so its slider is hidden and count stays at 1.
        if (!studioType.Equals((int)StudioType.Science))
        {
            // The range is set before the value so a value of 1 is not clamped by the previous
            // entry's range.
            GetMaxCount();
            countSlider.minValue = 1f;
            countSlider.maxValue = maxCount ;
            countSlider.value = count ;
            countSlider.gameObject.SetActive(true);
        }
        else
        {
            countSlider.gameObject.SetActive(false);
        }
        
        UpdateUI();
    }
    /// <summary>
    /// Per-unit amounts are multiplied by count: a pair ("wood", 3) with count 4 becomes ("wood",
    /// 12); a 0.4 hour time with count 3 gives 1.2, displayed as 1.
    /// </summary>
    private void UpdateUI()
    {
        nameText.text = itemName;
        timeText.text = Mathf.RoundToInt(GetTimeNeed(needTime) * count).ToString();
        int i;
        int requireCount = requireKVList.Count;
        finalRequireKVList.Clear();
        for (i = 0; i < requireCount; i++)
        {
            finalRequireKVList.Add(new HKeyValue<string, int>(requireKVList[i].Key, requireKVList[i].Value * count));
        }
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(finalRequireKVList, false, true, out conform, out notConformString, true);
        countText.text = count.ToString();
    }
    /// <summary>
    /// 初始化text多语言
    /// </summary>
    private void InitUI()
    {
        // Fills the fixed caption texts from the localization table once at Start.
        nameTitleText.text = Singleton<Localization>.Instance.GetString("finished_item");
        requireTitleText.text = Singleton<Localization>.Instance.GetString("require");
        countTitleText.text = Singleton<Localization>.Instance.GetString("count");
        timeTitleText.text = Singleton<Localization>.Instance.GetString("requiretime");
        handleText.text = Singleton<Localization>.Instance.GetString("handle");
    }
    /// <summary>
    /// 根据不同制作种类，查询数据表获取信息
    /// </summary>
    private void InitData()
    {
        // Alchemy, Magic and Make take their name from the item table and require and time from
        // their own table; Science keeps all three in its own row. Other values leave the previous
        // data in place.
        switch (studioType)
        {
            case (int)StudioType.Alchemy:
                itemName = Singleton<DBManager>.Instance.GetItemData(id).Name;
                require = Singleton<DBManager>.Instance.GetAlchemyTableData(id).Require;
                needTime = Singleton<DBManager>.Instance.GetAlchemyTableData(id).Timeneed;
                break;
            case (int)StudioType.Magic:
                itemName = Singleton<DBManager>.Instance.GetItemData(id).Name;
                require = Singleton<DBManager>.Instance.GetMagicTableData(id).Require;
                needTime = Singleton<DBManager>.Instance.GetMagicTableData(id).Timeneed;
                break;
            case (int)StudioType.Make:
                itemName = Singleton<DBManager>.Instance.GetItemData(id).Name;
                require = Singleton<DBManager>.Instance.GetMakeTableData(id).Require;
                needTime = Singleton<DBManager>.Instance.GetMakeTableData(id).Timeneed;
                break;
            case (int)StudioType.Science:
                ScienceTableData scienceData = Singleton<DBManager>.Instance.GetScienceTableData(id);
                itemName = scienceData.Name;
                require = scienceData.Require;
                needTime = scienceData.Timeneed;
                break;
        }
    }
    /// <summary>
    /// 点击制作/学习 按钮响应
    /// </summary>
    private void Handle()
    {
        // Checked again, as the bag may have changed since the last slider move.
        UpdateUI();
        // Stops before anything is granted or spent and shows the reason produced by
        // GetRequireItemDesc.
        if (!conform)
        {
            Debug.Log("条件不满足");
            Singleton<GlobalFunction>.Instance.ShowTip(notConformString, 2f);
            return;
        }
        // Science learning only records the id; no item is added and no bag space is checked.
        if (studioType.Equals((int)StudioType.Science))
        {
            Singleton<GameManager>.Instance.AddScience(id);
            Debug.Log("学会了科技 ：" + id);
        }
        else
        {
            // Aborts only when CheckItem with true returns false and the bag has no empty slot.
            if (!Singleton<GameManager>.Instance.CheckItem(id, 1, true) && Singleton<GameManager>.Instance.GetBagEmptyCount() < 1)
            {
                Debug.Log("背包空间不足，请先整理");
                Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_bag_full"), 2f);
                return;
            }
            // The whole count is added in one call, after the bag check above.
            Singleton<GameManager>.Instance.AddItem(id, count, true);
        }

        // Uses the same reduced time as the display, so count 3 of a 1.5 hour recipe spends 4.5
        // hours.
        float changeTime = GetTimeNeed(needTime) * count;
        Singleton<GameManager>.Instance.UseTime(changeTime, null, string.Empty);
        // The build sound plays only for jobs of two hours or more.
        if (changeTime >= 2f)
        {
            Singleton<SoundManager>.Instance.PlayAudio("build", false, 1f);
        }
        // Materials are consumed per unit times count from both bag and box.
        int iMax = requireKVList.Count;
        for (int i = 0; i < iMax; i++)
        {
            Singleton<GameManager>.Instance.UseItem(requireKVList[i].Key, requireKVList[i].Value * count, ItemUseSource.BagAndBox);
        }
        if (!studioType.Equals((int)StudioType.Science))
        {
            
            // Reopening reloads data, resets count to 1 and recomputes the slider maximum from the
            // reduced stock.
            Open(studioType, id);
        }
        else
        {
            Singleton<UICtrl>.Instance.studio.Hide();
        }
    }
    /// <summary>
    /// 计算当前仓库能制作的最大数量
    /// </summary>
    /// <returns></returns>
    private int GetMaxCount()
    {
        // Starts at zero so an entry without requirements yields zero before the time cap.
        maxCount = 0;
        int i, count = requireKVList.Count;
        for(i=0;i< count; i++)
        {
            // Integer division floors: 10 wood with 3 needed per unit gives 3 units.
            int amount = Singleton<GameManager>.Instance.GetItemCount(requireKVList[i].Key, false) / requireKVList[i].Value;
            // The first requirement seeds the value and later ones only lower it, so with 3 from
            // wood and 2 from stone the result is 2.
            if (i == 0 || maxCount > amount)
            {
                maxCount = amount;
            }
        }
        // The maximum is capped by materials and by how many units fit in GetMaxTimeCanUse hours.
        int timeCanUse = Mathf.FloorToInt(Singleton<GameManager>.Instance.GetMaxTimeCanUse() / GetTimeNeed(needTime));
        if (maxCount > timeCanUse)
        {
            maxCount = timeCanUse;
        }
        return maxCount;
    }

    /// <summary>
    /// 获取需要时间 计算科技的减免
    /// </summary>
    /// <param name="timeNeed"></param>
    /// <returns></returns>
    private float GetTimeNeed(float timeNeed)
    {
        // Only Make recipes are reduced by science; the other types use the table time unchanged.
        if (studioType != (int)StudioType.Make)
        {
            return timeNeed;
        }
        // The reduction factor is MAKE_SPEED_MUL raised to the science level, so level 0 leaves
        // the time unchanged.
        int lv = Singleton<GameManager>.Instance.GetScienceLevel("makeSpeed");
        return (Mathf.Pow(UConst.MAKE_SPEED_MUL, lv) * timeNeed);
    }
}
