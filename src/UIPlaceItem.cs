/*
 * Drives one row of the place panel, which can show a resource, the pick-things action, the
 * monster hunt, an event or a dungeon entry. Each Init method fills the texts for its kind and
 * blanks the others through the Hide helpers, and ShowBtn picks between the action button and the
 * dungeon button. InitRes, InitThings and InitMst also set actConform and notConformString, which
 * ActBtnPress checks before acting. ActBtnPress dispatches on curItemType to another panel, a
 * timed pick or a battle, and the pick and battle paths change the player's thingsList or mstList
 * for this place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlaceItem : MonoBehaviour
{
    public Text nameText;
    public Text totalCountText;
    public Text growStateText;
    public Text getText;
    public Text requireText;
    public Text dialogText;
    public Text previewText;
    public Button dungeonBtn;
    public Text dungeonBtnText;
    public Button actBtn;
    public Text actBtnText;
    /// <summary>
    /// Whether the row's action may run; when false, notConformString holds the tip shown instead.
    /// Rows are reused, so these keep values from an earlier kind until an Init that sets them
    /// runs.
    /// </summary>
    private bool actConform;
    private string notConformString;
    private string curID;
    private string placeId;
    /// <summary>
    /// One of the four ItemType constants; InitDungeon leaves it as it was because dungeon rows act
    /// through dungeonBtn, not actBtn.
    /// </summary>
    private int curItemType;
    #region type
    const int ItemType_Res = 1;
    const int ItemType_Things = 2;
    const int ItemType_Mst = 3;
    const int ItemType_Event = 4;
    #endregion
    private PlaceData placeData;
    private DungeonType dungeonType;
    // Use this for initialization
    void Start()
    {
        // Both listeners are added once; ShowBtn only changes which button is visible.
        actBtn.onClick.AddListener(ActBtnPress);
        dungeonBtn.onClick.AddListener(DungeonBtnPress);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Dungeon rows have no name text; the dungeon's name goes on the dungeon button instead.
    /// </summary>
    public void InitDungeon(DungeonType _dungeonType)
    {
        dungeonType = _dungeonType;
        HideEvent();
        HideResText();
        HideMstAndThings();
        nameText.text = string.Empty;
        dungeonBtnText.text = Singleton<GlobalFunction>.Instance.GetDungeonName(dungeonType);
        ShowBtn(true);
    }
    public void InitThings(string _placeid)
    {
        placeId = _placeid;
        curItemType = ItemType_Things;
        placeData = Singleton<DBManager>.Instance.GetPlaceData(placeId);
        nameText.text = placeData.Pickdesc;
        previewText.text = Singleton<GlobalFunction>.Instance.GetItemAmountDescAll(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList);
        actBtnText.text = placeData.Pickdesc;
        // The same "ps:3" string is deducted by PlayerStateUse after a pick, so the requirement
        // shown is the cost paid.
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc("ps:3", true, false, out actConform, out notConformString);
        // Passing true keeps requireText, because this row shows the pick cost there.
        HideResText(true);
        HideEvent();
        ShowBtn(false);
    }
    public void InitMst(string _placeid)
    {
        placeId = _placeid;
        curItemType = ItemType_Mst;
        placeData = Singleton<DBManager>.Instance.GetPlaceData(placeId);
        nameText.text = placeData.Huntname;
        actBtnText.text = placeData.Huntdesc;
        string amountDesc = Singleton<GlobalFunction>.Instance.GetMstAmountDescAll(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList);
        previewText.text = amountDesc;
        // An empty description is treated as no monsters left: the preview shows the tip and the
        // hunt is blocked with it.
        if (string.IsNullOrEmpty(amountDesc))
        {
            previewText.text = Singleton<Localization>.Instance.GetString("no_mst_tip");
            notConformString = Singleton<Localization>.Instance.GetString("no_mst_tip");
            actConform = false;
        }
        else
        {
            actConform = true;
        }

        HideResText();
        HideEvent();
        ShowBtn(false);
    }
    public void InitEvent(string eventId, string _placeid)
    {
        curID = eventId;
        placeId = _placeid;
        curItemType = ItemType_Event;
        MissionData md = Singleton<DBManager>.Instance.GetMissionData(curID);
        // Event names are drawn in one fixed colour through rich-text tags.
        nameText.text = string.Format("<color={0}>{1}</color>", "#9694D8", md.Name);
        dialogText.text = md.Desc;
        actBtnText.text = md.Btn;
        HideResText();
        HideMstAndThings();
        ShowBtn(false);
    }

    public void InitRes(string resId, string _placeId)
    {
        curItemType = ItemType_Res;
        curID = resId;
        placeId = _placeId;
        PlaceResourceData data = Singleton<DBManager>.Instance.GetPlaceResourceData(resId);
        nameText.text = data.Name;
        // Stays 0 when the player's resList has no entry for this resource, which later blocks the
        // action.
        float curSurCount = 0;
        int length = Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList.Count;
        for (int i = 0; i < length; i++)
        {
            if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList[i].hKey.Equals(curID))
            {
                curSurCount = Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].resList[i].hValue;
                break;
            }
        }
        int decreLevel = Singleton<GameManager>.Instance.GetScienceLevel("collectDec");
        // Each level of the "collectDec" science multiplies requirements by 0.8; at level 2 the
        // rate is 0.64, so a requirement of 10 becomes 6.4 before HKeyValueListMul turns it back
        // into an int.
        float decreRate = Mathf.Pow(0.8f, decreLevel);
        List<HKeyValue<string, int>> requireList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(data.Require);
        requireList = Singleton<GlobalFunction>.Instance.HKeyValueListMul(requireList, decreRate);
        // The out values set here can be overridden just below when nothing is left to gather.
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(requireList, true, false, out actConform, out notConformString);
        totalCountText.text = Mathf.FloorToInt(curSurCount).ToString();
        float updateSpeedTime = Singleton<GlobalFunction>.Instance.GetResCircle(curSurCount, data.Initamount, data.Circle);
        growStateText.text = Singleton<GlobalFunction>.Instance.GetSpeedDesc(updateSpeedTime);
        // The check uses the floored amount, so 0.7 remaining counts as empty and blocks the
        // action with the empty tip even when the requirements are met.
        if (Mathf.FloorToInt(curSurCount) <= 0)
        {
            actConform = false;
            notConformString = Singleton<Localization>.Instance.GetString("tip_total_count_not");
            totalCountText.color = Color.red;
        }
        else
        {
            totalCountText.color = Color.black;
        }
        getText.text = Singleton<GlobalFunction>.Instance.GetGetDesc(data.Things);

        actBtnText.text = data.Action;
        HideEvent();
        HideMstAndThings();
        ShowBtn(false);
    }
    /// <summary>
    /// needRequire true keeps requireText for callers that show their own requirement there.
    /// </summary>
    void HideResText(bool needRequire = false)
    {
        totalCountText.text = string.Empty;
        growStateText.text = string.Empty;
        getText.text = string.Empty;
        if (!needRequire)
            requireText.text = string.Empty;
    }
    void HideEvent()
    {
        dialogText.text = string.Empty;
    }
    void HideMstAndThings()
    {
        previewText.text = string.Empty;
    }
    /// <summary>
    /// Exactly one of the two buttons is visible on any row.
    /// </summary>
    void ShowBtn(bool isDungeon)
    {
        actBtn.gameObject.SetActive(!isDungeon);
        dungeonBtn.gameObject.SetActive(isDungeon);
    }
    /// <summary>
    /// The place panel is hidden before entering the dungeon.
    /// </summary>
    void DungeonBtnPress()
    {
        Singleton<UICtrl>.Instance.place.Hide();
        Singleton<DungeonManager>.Instance.ComeDungeon(dungeonType);
        Singleton<SoundManager>.Instance.PlayAudio("pick");
    }
    void ActBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        // Resource, picking and monster rows are blocked by actConform; events always go ahead.
        if ((curItemType == ItemType_Res || curItemType == ItemType_Things) && !actConform)
        {
            Debug.Log("条件不满足");
            if (!string.IsNullOrEmpty(notConformString))
            {
                Singleton<GlobalFunction>.Instance.ShowTip(notConformString);
            }
            return;
        }
        // A few event ids open their own panels; any other id goes to the quest panel with that
        // id.
        if (curItemType == ItemType_Event)//事件
        {
            if (curID.Equals("tramp"))
            {
                Singleton<UICtrl>.Instance.OpenTramp(curID);
            }else if (curID.Equals("fireTownEvent") || curID.Equals("iceTownEvent"))
            {
                Singleton<UICtrl>.Instance.townEvent.Show(curID);
            }else if (curID.Equals("pastor"))
            {
                Singleton<UICtrl>.Instance.pastor.Show();
            }
            else if (curID.Equals("blacksmith"))
            {
                Singleton<UICtrl>.Instance.blacksmith.Show();
            }
            else if (curID.Equals("stoneScroll3"))
            {
                Singleton<UICtrl>.Instance.stoneScroll.Show();
            }
            else if (curID.Equals("stone"))
            {
                Singleton<UICtrl>.Instance.stone.Show();
            }
            else
            {
                Singleton<UICtrl>.Instance.quest.Show(curID);
            }
        }
        else if (curItemType == ItemType_Res)
        {
            Singleton<UICtrl>.Instance.placeResource.Show(placeId, curID);
        }
        else if (curItemType == ItemType_Things)
        {
            // After Pick_Time is spent, the callback draws random things from the place, shows
            // them and deducts the "ps:3" cost.
            Singleton<GameManager>.Instance.UseTime(UConst.Pick_Time, delegate ()
            {
                Singleton<UICtrl>.Instance.placeResource.ShowThings(GetRandomThings());
                List<HKeyValue<string, int>> placeCostList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue("ps:3");
                Singleton<GameManager>.Instance.PlayerStateUse(placeCostList, true);
            },Singleton<Localization>.Instance.GetFormatString("time_normal",placeData.Pickdesc));
        }
        else if (curItemType == ItemType_Mst)
        {
            // Monster rows check actConform here, separately from the resource and things check
            // above.
            if (!actConform)
            {
                Debug.LogError("已经没有怪物了");
                if (!string.IsNullOrEmpty(notConformString))
                {
                    Singleton<GlobalFunction>.Instance.ShowTip(notConformString);
                }
                return;
            }
            // The place panel is hidden for the battle; the callback reopens it with Show() and,
            // on a win, removes one of the monster that was fought.
            Singleton<UICtrl>.Instance.place.Hide();
            MstData md = GetRandomMst();
            Singleton<BattleManager>.Instance.StartBattle(md, delegate (bool isSuccess)
            {
                Singleton<UICtrl>.Instance.place.Show();
                if (isSuccess)
                {

                    RemoveMstData(md.Id);
                }
            });
        }
    }
    /// <summary>
    /// Draws a monster id from the place's mstList through GetRandomThing; an id without MstData is
    /// logged and null is returned.
    /// </summary>
    MstData GetRandomMst()
    {
        string mstId = Singleton<GlobalFunction>.Instance.GetRandomThing(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList);
        MstData md = Singleton<DBManager>.Instance.GetMstData(mstId);
        if (md == null)
        {
            Debug.LogError("怪物信息为空 id：" + mstId);
        }
        return md;
    }
    /// <summary>
    /// Decrements the matching mstList entry and removes it once its count drops below 1, for
    /// example 1 becomes 0 and the entry is removed.
    /// </summary>
    void RemoveMstData(string mstId)
    {
        int length = Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList.Count;
        for (int i = 0; i < length; i++)
        {
            if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList[i].hKey.Equals(mstId))
            {
                Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList[i].hValue--;
                if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList[i].hValue < 1)
                {
                    Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].mstList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// The number drawn is floor(total / 10 + 2): a total of 35 gives floor(5.5) = 5 draws, and an
    /// empty place still gives 2.
    /// </summary>
    Dictionary<string, float> GetRandomThings()
    {
        float thingsTotalCount = Singleton<GlobalFunction>.Instance.GetThingsTotalAmout(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList);
        thingsTotalCount = Mathf.Floor(thingsTotalCount / 10f + 2);
        Dictionary<string, float> randomResult = Singleton<GlobalFunction>.Instance.GetRandomThings(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList, Mathf.FloorToInt(thingsTotalCount));
        // The loop walks randomResult, so removing entries from thingsList does not disturb it.
        foreach (var i in randomResult)
        {
            // GlobalFunction.GetRandomThings has already subtracted the drawn amounts; entries at
            // or below zero are removed.
            int curIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex<float>(i.Key, Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList);
            if (curIndex >= 0)
            {
                if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList[curIndex].hValue <= 0)
                {
                    Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList.RemoveAt(curIndex);
                }
            }
        }
        return randomResult;
    }
}
