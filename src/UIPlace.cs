/*
 * Shows the panel for one place as a grid of rows: its events, gatherable resources, the
 * pick-things action, the monster hunt and, for the dungeon place, dungeon entries. Show(string)
 * looks up the place, marks it as visited in the player data, builds the rows through UpdateUI,
 * switches the game's current place and registers for the state-change event so the rows rebuild
 * while the panel is open. UpdateUI fills rows in a fixed order through GetUIPlaceItem, which
 * reuses pooled rows by the shared curIndex counter and asks UICtrl for a new row only when the
 * list runs out. Hide, which GoHome also calls, recycles every row back to UICtrl and unregisters
 * the listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlace : MonoBehaviour
{
    public Text titleResText;
    public Text titleTotalCountText;
    public Text titleGrowStateText;
    public Text titleGetText;
    public Text titleRequireText;
    public Transform gridTsf;
    public Button goHomeBtn;
    public Text goHomeBtnText;
    public GameObject uiPlaceRoot;
    public GameObject normalRoot;
    /// <summary>
    /// Rows currently parented under gridTsf, in the order they were created; UpdateUI overwrites
    /// them from index 0 on each pass, and Hide hands them all back to UICtrl and empties the list.
    /// </summary>
    private List<UIPlaceItem> itemList = new List<UIPlaceItem>();
    /// <summary>
    /// Set only by Show(string); Show() and GoHome reuse whatever place was opened last, and
    /// UpdateUI draws nothing while this is still null.
    /// </summary>
    private PlaceData placeData;
    /// <summary>
    /// Number of rows filled so far in the current UpdateUI pass; GetUIPlaceItem reads it to pick
    /// the next row, so every filled row must be followed by curIndex++ or the next group would
    /// overwrite it.
    /// </summary>
    int curIndex;
    void OnDisable()
    {

    }
    void OnEnable()
    {
    }
    // Use this for initialization
    void Start()
    {
        SetTitle();
        // Start runs once per component, so the listener is added only once even though the panel
        // is shown and hidden many times.
        goHomeBtn.onClick.AddListener(GoHome);
    }

    /// <summary>
    /// Called only from Start, so the header labels are filled once and are not refreshed by later
    /// Show calls.
    /// </summary>
    void SetTitle()
    {
        titleResText.text = Singleton<Localization>.Instance.GetString("resource");
        titleTotalCountText.text = Singleton<Localization>.Instance.GetString("total");
        titleGrowStateText.text = Singleton<Localization>.Instance.GetString("grow");
        titleGetText.text = Singleton<Localization>.Instance.GetString("get");
        titleRequireText.text = Singleton<Localization>.Instance.GetString("require");
        goHomeBtnText.text = Singleton<Localization>.Instance.GetString("gohome");
    }
    public void Show(string _placeId)
    {
        placeData = Singleton<DBManager>.Instance.GetPlaceData(_placeId);
        // Setting the flag to "old" stops UIPlaceListItem from tagging this place as new the next
        // time the travel list is built. The lookup expects the player to already hold an entry
        // for this id, which UIPlaceListItem.Init creates before a place can be opened from the
        // list.
        Singleton<GameManager>.Instance.PlayerData.placeDataDic[_placeId].isNew = "old";
        UpdateUI();
        uiPlaceRoot.SetActive(true);
        // The rows are built before the current place is switched, so UpdateUI sees player data as
        // it was when the place was opened.
        Singleton<GameManager>.Instance.PlaceChange(_placeId);
        // Moving to the last sibling draws the panel above the other UI siblings.
        transform.SetAsLastSibling();
        // Hide removes this same handler, so every Show should be paired with a Hide before the
        // panel opens again.
        Singleton<EventManager>.Instance.Register("Event_StateChange", EventUpdatePlace);
    }
    /// <summary>
    /// Reopens the panel for the place already in placeData without changing the game's current
    /// place; UIPlaceItem uses it to return here after a battle.
    /// </summary>
    public void Show()
    {
        UpdateUI();
        uiPlaceRoot.SetActive(true);
        transform.SetAsLastSibling();
        Singleton<EventManager>.Instance.Register("Event_StateChange", EventUpdatePlace);
    }
    void GoHome()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        // The switch to home happens in the callback handed to UseTime along with this place's
        // travel time; Hide below runs as soon as UseTime returns, so the panel is gone whether or
        // not the callback has already run.
        Singleton<GameManager>.Instance.UseTime(placeData.Timeneed, delegate ()
        {
            Singleton<GameManager>.Instance.PlaceChange("home");
        },Singleton<Localization>.Instance.GetString("time_on_my_way"));
        Hide();
    }
    public void Hide()
    {
        uiPlaceRoot.SetActive(false);
        int length = itemList.Count;
        for (int i = 0; i < length; i++)
        {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }
        // Clearing after recycling means the next GetUIPlaceItem call cannot return a row UICtrl
        // now owns and must ask UICtrl for a fresh one.
        itemList.Clear();
        Singleton<EventManager>.Instance.UnRegister("Event_StateChange", EventUpdatePlace);
    }
    void ShowNormal()
    {

    }
    /// <summary>
    /// Fills rows in this order: events, resources, the things row, the monster row, then dungeon
    /// entries, and finally hides rows left over from a longer earlier pass. The four flags below
    /// decide which of the first four groups may appear.
    /// </summary>
    public void UpdateUI()
    {
        curIndex = 0;
        if (placeData != null)
        {
            // All groups are allowed by default, so every place other than fire and ice shows
            // whatever its data holds.
            bool canShowRes = true; bool canShowMst = true; bool canShowThings = true; bool canShowEvent = true;
            // Camp table: camp "0" shows only events at both places; camp "1" gets events,
            // resources and things at fire but only monsters at ice; camp "2" is the mirror of
            // "1". Any other camp value leaves all four flags true.
            if (placeData.Id.Equals("fire") || placeData.Id.Equals("ice"))
            {
                if (Singleton<GameManager>.Instance.PlayerData.camp.Equals("0"))//两边都不支持
                {
                    canShowRes = false;
                    canShowMst = false;
                    canShowThings = false;
                    canShowEvent = true;
                }
                else if (Singleton<GameManager>.Instance.PlayerData.camp.Equals("1"))
                {
                    if (placeData.Id.Equals("fire"))
                    {
                        canShowEvent = true;
                        canShowRes = true;
                        canShowMst = false;
                        canShowThings = true;
                    }
                    else if (placeData.Id.Equals("ice"))
                    {
                        canShowEvent = false;
                        canShowRes = false;
                        canShowMst = true;
                        canShowThings = false;
                    }
                }
                else if (Singleton<GameManager>.Instance.PlayerData.camp.Equals("2"))
                {
                    if (placeData.Id.Equals("fire"))
                    {
                        canShowEvent = false;
                        canShowRes = false;
                        canShowMst = true;
                        canShowThings = false;
                    }
                    else if (placeData.Id.Equals("ice"))
                    {
                        canShowEvent = true;
                        canShowRes = true;
                        canShowMst = false;
                        canShowThings = true;
                    }
                }
            }
            // Haveevent "0" means no events; otherwise it is a comma-separated id list, so "a,b"
            // gives two lookups in order.
            if (canShowEvent && !placeData.Haveevent.Equals("0"))
            {
                string[] haveEventArray = placeData.Haveevent.Split(',');
                int eventLength = haveEventArray.Length;
                for (int i = 0; i < eventLength; i++)
                {
                    string curEventID = haveEventArray[i];
                    MissionData md = Singleton<DBManager>.Instance.GetMissionData(curEventID);
                    // Ids with no MissionData are skipped without taking a row.
                    if (md != null)
                    {
                        bool isCanShow = false;
                        // A Forever event shows whenever its prerequisite is done, even if the
                        // player already completed it; other events hide once completed.
                        if (md.Forever)
                        {
                            if (md.Requireevent.Equals("0") || Singleton<GameManager>.Instance.PlayerData.eventList.Contains(md.Requireevent))
                            {
                                isCanShow = true;
                            }
                        }
                        else
                        {
                            if (md.Requireevent.Equals("0"))
                            {
                                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                {//没有完成，可以显示
                                    isCanShow = true;
                                }
                            }
                            else
                            {//必须前面的事件完成了,且没有完成
                                if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(md.Requireevent) && !Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                {
                                    isCanShow = true;
                                }
                            }
                        }
                        #region 特殊节日
                        // These ids override the result above: on their own day they show if not
                        // yet completed, and on any other day they are hidden and their completion
                        // is removed from eventList, so they can be done again the next time the
                        // day comes round.
                        if (curEventID.Equals("santa"))
                        {
                            //12月24圣诞节
                            System.DateTime nowdate = System.DateTime.Now;
                            if ((nowdate.Day == 24 || nowdate.Day == 25) && nowdate.Month == 12)
                            {
                                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    isCanShow = true;
                            }
                            else
                            {
                                if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    Singleton<GameManager>.Instance.PlayerData.eventList.Remove(curEventID);
                                isCanShow = false;
                            }
                        }
                        else if (curEventID.Equals("newYear"))
                        {
                            //1月1日新年
                            System.DateTime nowdate = System.DateTime.Now;
                            if (nowdate.Day == 1 && nowdate.Month == 1)
                            {
                                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    isCanShow = true;
                            }
                            else
                            {
                                if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    Singleton<GameManager>.Instance.PlayerData.eventList.Remove(curEventID);
                                isCanShow = false;
                            }
                        }
                        else if (curEventID.Equals("chinaNewYear1"))
                        {
                            //2月5日大年初一
                            System.DateTime nowdate = System.DateTime.Now;
                            if (nowdate.Day == 5 && nowdate.Month == 2 && nowdate.Year == 2019)
                            {
                                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    isCanShow = true;
                            }
                            else
                            {
                                if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    Singleton<GameManager>.Instance.PlayerData.eventList.Remove(curEventID);
                                isCanShow = false;
                            }
                        }
                        else if (curEventID.Equals("chinaNewYear30"))
                        {
                            //2月4日除夕
                            System.DateTime nowdate = System.DateTime.Now;
                            if (nowdate.Day == 4 && nowdate.Month == 2 && nowdate.Year == 2019)
                            {
                                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    isCanShow = true;
                            }
                            else
                            {
                                if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(curEventID))
                                    Singleton<GameManager>.Instance.PlayerData.eventList.Remove(curEventID);
                                isCanShow = false;
                            }
                        }
                        #endregion
                        if (isCanShow)
                        {
                            // The event id and place id are handed to the row, which looks up its
                            // own MissionData.
                            GetUIPlaceItem().InitEvent(curEventID, placeData.Id);
                            curIndex++;
                        }
                    }
                }
            }
            if (canShowRes)
            {
                // Each resource row needs its Requireevent done, with "0" meaning no requirement.
                List<PlaceResourceData> listRes = Singleton<DBManager>.Instance.GetPlaceResourceDataList(placeData.Id);
                int length = listRes.Count;
                for (int i = 0; i < length; i++)
                {
                    if (listRes[i].Requireevent.Equals("0") || Singleton<GameManager>.Instance.PlayerData.eventList.Contains(listRes[i].Requireevent))
                    {
                        GetUIPlaceItem().InitRes(listRes[i].Id, placeData.Id);
                        curIndex++;
                    }
                }
            }
            // One row covers all pickable things, and it appears only while the player's
            // thingsList for this place still holds entries.
            if (canShowThings && Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeData.Id].thingsList.Count > 0)
            {
                GetUIPlaceItem().InitThings(placeData.Id);
                curIndex++;
            }
            // Mst "0" means the place has no monsters; otherwise one hunt row stands for all of
            // them.
            if (canShowMst && !placeData.Mst.Equals("0"))
            {
                GetUIPlaceItem().InitMst(placeData.Id);
                curIndex++;
            }
            // For this place, DungeonType values 0 to 4 always get a row; value 5 appears only
            // after the "stone" event and is moved to the top of the grid.
            if (placeData.Id.Equals("dunguen"))
            {
                for (int i = 0; i < 6; i++)
                {
                    if (i < 5)
                    {
                        GetUIPlaceItem().InitDungeon((DungeonType)i);
                        curIndex++;
                    }
                    else
                    {
                        if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains("stone"))
                        {
                            UIPlaceItem item = GetUIPlaceItem();
                            item.InitDungeon((DungeonType)i);
                            // Only the on-screen order changes; the row keeps its position in
                            // itemList, which GetUIPlaceItem still indexes by curIndex.
                            item.transform.SetAsFirstSibling();
                            curIndex++;
                        }
                    }
                }
            }
            // Rows beyond this pass are deactivated, not recycled: if the last pass filled 7 rows
            // and this one fills 4, rows 4 to 6 are hidden and stay in itemList for reuse.
            if (curIndex < itemList.Count)
            {//隐藏多余的item
                int count = itemList.Count;
                for (int i = curIndex; i < count; i++)
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Returns the row at curIndex when one exists, otherwise takes a new row from UICtrl, parents
    /// it to the grid and appends it. It never advances curIndex itself; the caller does that after
    /// initialising the row.
    /// </summary>
    private UIPlaceItem GetUIPlaceItem()
    {
        if (curIndex < itemList.Count)
        {
            return itemList[curIndex];
        }
        else
        {
            UIPlaceItem item = Singleton<UICtrl>.Instance.GetPlaceItem();
            // Assigning transform.parent keeps the row's world scale, so localScale is reset to
            // one afterwards to match the grid.
            item.transform.parent = gridTsf;
            item.transform.localScale = Vector3.one;
            itemList.Add(item);
            return item;
        }
    }
    /// <summary>
    /// Handler for "Event_StateChange" while the panel is open; it rebuilds every row from current
    /// player data.
    /// </summary>
    private void EventUpdatePlace(object sender, Event eArgs)
    {
        UpdateUI();
    }
}
