/*
 * Drives the mission panel. Show loads a mission's data, and UpdateUI picks a routine for its
 * QuestType that sets the buttons, the dialog text and the reward grid; some of these routines
 * also record progress in the player's eventList or thiefBoolList. The same routines run again
 * after each button press or item change, with isFirstShow false, so one-time setup and reward
 * rolls happen only on the opening call. Rewards waiting to be collected live in itemDic: SetGet
 * or AddItem fill it, GetAll moves its contents into the bag, and UpdateItem draws them with a
 * reused pool of UIItem cells. Hide closes the panel and, depending on the mission, refreshes the
 * place view, resets trade data or starts a battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIQuest:MonoBehaviour
{
    public Text nameText;
    public Text dialogText;
    public Button backBtn;
    public Text backBtnText;
    public Button getAllBtn;
    public Text getAllBtnText;
    public Button actBtn;
    public Text actBtnText;
    public Button act2Btn;
    public Text act2BtnText;
    public Transform itemGridTsf;
    public GameObject uiQuestRoot;
    /// <summary>
    /// Write cursor into itemList while UpdateItem runs; GetUIItem reads it and the caller advances
    /// it after each cell.
    /// </summary>
    private int curItemIndex;
    /// <summary>
    /// Pool of grid cells that grows as needed and never shrinks; cells beyond those in use are
    /// hidden, not destroyed.
    /// </summary>
    private readonly List<UIItem> itemList = new List<UIItem>();
    /// <summary>
    /// Rewards shown but not yet moved to the bag, keyed by item id with a summed amount; Hide
    /// clears it except for the guide mission.
    /// </summary>
    private readonly Dictionary<string,int> itemDic = new Dictionary<string, int>();
    
    private MissionData missionData;
    /// <summary>
    /// Tip text returned through the out parameter of GetRequireItemDesc; ActBtnPress shows it when
    /// the requirement is not met.
    /// </summary>
    private string notConformStr = string.Empty;
    /// <summary>
    /// The Want2* routines take this from GetRequireItemDesc, and the developer and thief views set
    /// it true; ActBtnPress does nothing but show the tip while it is false.
    /// </summary>
    private bool actBtnConform = false;
    /// <summary>
    /// True only while Show runs its first UpdateUI; every later refresh sees false.
    /// </summary>
    private bool isFirstShow = true;
    /// <summary>
    /// Reset by Show; lets Want2Get roll the reward once per opening.
    /// </summary>
    private bool isSecondViewShow = false;
    
    /// <summary>
    /// Local copies of thiefBoolList entries 0, 1 and 2, loaded on the first view of the thief
    /// event; when a step advances, the field and the list entry are written together.
    /// </summary>
    private bool thiefKillingRobber;
    public bool ThiefKillingRobber { get { return thiefKillingRobber; } }
    private bool thiefEventGive;
    private bool thiefEventBattle;
    
    void Start () 
    {
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        getAllBtnText.text = Singleton<Localization>.Instance.GetString("getall");
        
        BtnEvent();
    }

    private void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        getAllBtn.onClick.AddListener(GetAll);
        actBtn.onClick.AddListener(ActBtnPress);
        act2Btn.onClick.AddListener(Act2BtnPress);
    }

    public bool IsShow()
    {
        return uiQuestRoot.activeSelf;
    }

    /// <summary>
    /// Needs a prior Show, since missionData is unset until then.
    /// </summary>
    public QuestType CurQuestType()
    {
        return missionData.QUESTTYPE;
    }

    public bool IsShowItemGrid()
    {
        return itemGridTsf.gameObject.activeSelf;
    }

    /// <summary>
    /// isFirstShow is true only across this UpdateUI call, so the per-type routines do their
    /// one-time setup here and only refresh later; SetAsLastSibling draws the panel above its
    /// siblings.
    /// </summary>
    public void Show(string questId)
    {
        isFirstShow = true;
        isSecondViewShow = false;
        missionData = Singleton<DBManager>.Instance.GetMissionData(questId);
        
        UpdateUI();

        uiQuestRoot.gameObject.SetActive(true);
        
        isFirstShow = false;
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// The guide mission returns early after restoring the back button that Guide hid, so it skips
    /// the place refresh and keeps itemDic; any other mission drops its uncollected rewards.
    /// </summary>
    public void Hide()
    {
        uiQuestRoot.gameObject.SetActive(false);
        
        if (missionData.Id.Equals("guide"))
        {
            backBtn.gameObject.SetActive(true);
            return;
        }

        Singleton<UICtrl>.Instance.place.UpdateUI();
        
        itemDic.Clear();
        // Closing the trade mission resets the default trade data and redraws the building's trade
        // view.
        if (missionData.Id.Equals("trade"))
        {
            Singleton<GameManager>.Instance.InitDefaultTradeData();
            Singleton<UICtrl>.Instance.building.UpdateTrade();
        }
        else if(missionData.Id.Equals("graveEvent") && Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
        {
            // A grave event already recorded in eventList leads into a fight with the mission's
            // Mst monster, and the place view is shown again whatever the outcome.
            Singleton<UICtrl>.Instance.placeList.Hide();
            
            var mst = Singleton<DBManager>.Instance.GetMstData(missionData.Mst);
            Singleton<BattleManager>.Instance.StartBattle(mst, (bool isSuccess) =>
            {
                Singleton<UICtrl>.Instance.place.Show();
            });
        }
    }

    /// <summary>
    /// Shared by Show and by every refresh; Skill and Special change nothing on screen, and
    /// Want2GetAndMst uses the Want2Get view.
    /// </summary>
    private void UpdateUI()
    {
        switch (missionData.QUESTTYPE)
        {
            case QuestType.Dialog:
                Dialog();
                break;
            case QuestType.Guide:
                Guide();
                break;
            case QuestType.Get:
                QuestGet();
                break;
            case QuestType.GetAndPlace:
                GetAndPlace();
                break;
            case QuestType.Place:
                Place();
                break;
            case QuestType.Skill:
                break;
            case QuestType.Special:
                break;
            case QuestType.Want2Get:
                Want2Get();
                break;
            case QuestType.Want2GetAndMst:
                Want2Get();
                break;
            case QuestType.Want2Learn:
                Want2Learn();
                break;
            case QuestType.Want2Place:
                Want2Place();
                break;
            case QuestType.Want2Quest:
                Want2Quest();
                break;
            case QuestType.ThiefEvent:
                ThiefEvent();
                break;
            case QuestType.Developer:
                DeveloperEvent();
                break;
        }
    }

    /// <summary>
    /// Two link buttons; actBtnConform is forced true so that ActBtnPress passes its requirement
    /// check.
    /// </summary>
    private void DeveloperEvent()
    {
        getAllBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(true);
        act2Btn.gameObject.SetActive(true);
        actBtnText.text = Singleton<Localization>.Instance.GetString("setting_qq");
        act2BtnText.text = Singleton<Localization>.Instance.GetString("setting_rate");
        dialogText.text = missionData.D_1;
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        actBtnConform = true;
    }

    /// <summary>
    /// Picks the thief event step from the three flags. If the robber is not killed, it shows the
    /// fight; if the robber is killed and no choice is made, it offers give or keep; a chosen
    /// battle shows the thief fight; a chosen give shows the reward. Battle is tested before give,
    /// so if both flags are set the battle view wins.
    /// </summary>
    private void ThiefEvent()
    {
        if (isFirstShow)
        {
            thiefKillingRobber = Singleton<GameManager>.Instance.PlayerData.thiefBoolList[0];
            thiefEventGive = Singleton<GameManager>.Instance.PlayerData.thiefBoolList[1];
            thiefEventBattle = Singleton<GameManager>.Instance.PlayerData.thiefBoolList[2];
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        }
        
        if (!ThiefKillingRobber)
        {
            ThiefEventKillRobber();
        }
        else if(ThiefKillingRobber && !thiefEventGive && !thiefEventBattle)
        {
            ThiefEventKillRobberEnd();
        }
        else if(thiefKillingRobber && thiefEventBattle)
        {
            ThiefEventMine();
        }
        else if(thiefKillingRobber && thiefEventGive)
        {
            // Only the opening view seeds the reward; refreshes after GetAll just redraw what is
            // left in itemDic.
            if (isFirstShow)
            {
                ThiefEventAfterGive();
            }
            else
            {
                UpdateItem();
            }
        }
    }

    private void ThiefEventKillRobber()
    {
        getAllBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(true);
        act2Btn.gameObject.SetActive(false);
        actBtnText.text = Singleton<Localization>.Instance.GetString("battle_btn");
        dialogText.text = Singleton<Localization>.Instance.GetString("thief_event_find_us");
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        actBtnConform = true;
    }

    /// <summary>
    /// Marks the robber as killed in both the field and PlayerData, then offers two choices: act
    /// gives the find away, and act2 keeps it and fights the thief.
    /// </summary>
    public void ThiefEventKillRobberEnd()
    {
        Singleton<GameManager>.Instance.PlayerData.thiefBoolList[0] = thiefKillingRobber = true;
        getAllBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(true);
        act2Btn.gameObject.SetActive(true);
        actBtnText.text = Singleton<Localization>.Instance.GetString("thief_event_give");
        act2BtnText.text = Singleton<Localization>.Instance.GetString("thief_event_mine");
        dialogText.text = Singleton<Localization>.Instance.GetString("thief_event_precious");
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        actBtnConform = true;
    }

    /// <summary>
    /// Replaces any pending rewards with one ninjaJacket and adds thief_2 to eventList. Besides the
    /// give itself, this runs on every fresh opening of this step.
    /// </summary>
    public void ThiefEventAfterGive()
    {
        actBtn.gameObject.SetActive(false);
        act2Btn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(true);
        getAllBtn.gameObject.SetActive(true);
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        dialogText.text = Singleton<Localization>.Instance.GetString("thief_event_after_give");
        itemDic.Clear();
        itemDic.Add("ninjaJacket",1);
        UpdateItem();
        Singleton<GameManager>.Instance.PlayerData.eventList.Add("thief_2");
    }

    /// <summary>
    /// Single-button view; ActBtnPress sees thiefEventBattle set and starts the thief fight.
    /// </summary>
    public void ThiefEventMine()
    {
        getAllBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(true);
        act2Btn.gameObject.SetActive(false);
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        dialogText.text = Singleton<Localization>.Instance.GetString("thief_event_battle");
        actBtnText.text = Singleton<Localization>.Instance.GetString("battle_btn");
        actBtnConform = true;
    }

    /// <summary>
    /// Before completion the act button asks for the Want items. Once the mission id is in
    /// eventList, the view shows D_2 plus the learn_open text built from missionData.Learn, and the
    /// button is hidden.
    /// </summary>
    private void Want2Learn()
    {
        if (isFirstShow)
        {
            getAllBtn.gameObject.SetActive(false);
            itemGridTsf.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        }
        
        if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
        {
            var learnStr = missionData.D_2;
            learnStr += string.Format(Singleton<Localization>.Instance.GetString("learn_open"),missionData.Learn);
            dialogText.text = learnStr;
            actBtn.gameObject.SetActive(false);
        }
        else
        {
            actBtn.gameObject.SetActive(true);
            dialogText.text = missionData.D_1;
            // GetRequireItemDesc also returns, through out parameters, whether the bag meets Want
            // and the tip to show when it does not.
            actBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("give"),
                Singleton<GlobalFunction>.Instance.GetRequireItemDesc(missionData.Want, true, false, out actBtnConform, out notConformStr));
        }

    }

    /// <summary>
    /// Works like Want2Learn, but the completed text lists place names. GetPlaceAndOpenPlace, which
    /// also calls AddNewPlace, runs on every refresh of the completed view.
    /// </summary>
    private void Want2Place()
    {
        if (isFirstShow)
        {
            getAllBtn.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
            itemGridTsf.gameObject.SetActive(false);
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        }
        
        if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
        {
            string str = missionData.D_2;
            str += string.Format(Singleton<Localization>.Instance.GetString("place_open"), GetPlaceAndOpenPlace());
            dialogText.text = str;
            actBtn.gameObject.SetActive(false);
        }
        else
        {
            actBtn.gameObject.SetActive(true);
            dialogText.text = missionData.D_1;
            actBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("give"),
                Singleton<GlobalFunction>.Instance.GetRequireItemDesc(missionData.Want, true, false,out actBtnConform, out notConformStr));
        }
    }
    
    /// <summary>
    /// Three branches. A Forever mission stays repeatable, showing the give button and the grid on
    /// every refresh; a one-off mission already given shows D_2 and its reward; otherwise the
    /// request is shown.
    /// </summary>
    private void Want2Get()
    {
        // Forever missions do their own first-view setup in the branch below, which keeps the grid
        // and the act button visible.
        if (isFirstShow && !missionData.Forever)
        {
            getAllBtn.gameObject.SetActive(false);
            itemGridTsf.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        }
        
        if (missionData.Forever)
        {
            if (isFirstShow)
            {
                nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
                dialogText.text = missionData.D_1;
                itemGridTsf.gameObject.SetActive(true);
                actBtn.gameObject.SetActive(true);
                getAllBtn.gameObject.SetActive(true);
            }
            // Recomputed on every refresh, so the give button and actBtnConform follow the bag
            // after each give.
            actBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("give"),
                Singleton<GlobalFunction>.Instance.GetRequireItemDesc(missionData.Want, true, false,out actBtnConform, out notConformStr));
            UpdateItem();
        }
        else if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
        {
            // The reward is rolled once, on the view right after the give; reopening a completed
            // mission rolls none, and later refreshes only redraw what is left.
            if (!isSecondViewShow)
            {
                isSecondViewShow = true;
                dialogText.text = missionData.D_2;
                actBtn.gameObject.SetActive(false);
                getAllBtn.gameObject.SetActive(true);
                // SetGet without add replaces whatever itemDic held with the newly rolled reward.
                if (!isFirstShow)
                {
                    SetGet(false);
                }
            }
            UpdateItem();
        }
        else
        {
            actBtn.gameObject.SetActive(true);
            dialogText.text = missionData.D_1;
            
            actBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("give"),
                Singleton<GlobalFunction>.Instance.GetRequireItemDesc(missionData.Want, true, false,out actBtnConform, out notConformStr));
        }
    }

    /// <summary>
    /// Its setup runs on every Show: it records the mission, unlocks its places and rolls a fresh
    /// reward into itemDic. Later refreshes only redraw the grid.
    /// </summary>
    private void GetAndPlace()
    {
        if (isFirstShow)
        {
            getAllBtn.gameObject.SetActive(true);
            actBtn.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
            itemGridTsf.gameObject.SetActive(true);
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
            dialogText.text = missionData.D_1;
            
            Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
            GetPlaceAndOpenPlace();
            SetGet();
        }
        UpdateItem();
    }
    
    /// <summary>
    /// Text-only view; it is recorded in eventList once, and only when Buildingtrigger is "0".
    /// </summary>
    private void Dialog()
    {
        getAllBtn.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(false);
        act2Btn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        dialogText.text = missionData.D_1;
                
        if(!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id) && missionData.Buildingtrigger.Equals("0"))
        {
            Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
        }
    }

    /// <summary>
    /// The back button is hidden, so the guide closes only through act2 (camp), which records it;
    /// Hide puts the back button back.
    /// </summary>
    private void Guide()
    {
        getAllBtn.gameObject.SetActive(false);
        actBtn.gameObject.SetActive(false);
        act2Btn.gameObject.SetActive(true);
        itemGridTsf.gameObject.SetActive(false);
        backBtn.gameObject.SetActive(false);
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        dialogText.text = missionData.D_1;
        act2BtnText.text = Singleton<Localization>.Instance.GetString("camp");
    }

    /// <summary>
    /// Same as GetAndPlace but without unlocking places: each Show records the mission and rolls a
    /// fresh reward.
    /// </summary>
    private void QuestGet()
    {
        if (isFirstShow)
        {
            getAllBtn.gameObject.SetActive(true);
            actBtn.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
            itemGridTsf.gameObject.SetActive(true);
            
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
            Debug.Log(missionData.D_1);
            dialogText.text = missionData.D_1;
            
            Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
            SetGet();
        }
        UpdateItem();
    }

    /// <summary>
    /// Unlocks the mission's places and records the mission on every call; there is no grid and no
    /// action.
    /// </summary>
    private void Place()
    {
        actBtn.gameObject.SetActive(false);
        act2Btn.gameObject.SetActive(false); 
        getAllBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(false);
        nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
        dialogText.text = missionData.D_1;
        GetPlaceAndOpenPlace();
        Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
    }

    /// <summary>
    /// Completion is the eventList entry added by ActBtnPress after the Want items are taken; the
    /// only visible result is the D_2 text.
    /// </summary>
    private void Want2Quest()
    {
        if (isFirstShow)
        {
            nameText.text = string.Format(Singleton<Localization>.Instance.GetString("quest_name"), missionData.Name);
            itemGridTsf.gameObject.SetActive(false);
            getAllBtn.gameObject.SetActive(false);
            act2Btn.gameObject.SetActive(false);
        }
        
        if (Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
        {
            actBtn.gameObject.SetActive(false);
            dialogText.text = missionData.D_2;
        }
        else
        {
            actBtn.gameObject.SetActive(true);
            dialogText.text = missionData.D_1;
            actBtnText.text = string.Format(Singleton<Localization>.Instance.GetString("give"),
                Singleton<GlobalFunction>.Instance.GetRequireItemDesc(missionData.Want, true, false,out actBtnConform, out notConformStr));
        }
    }

    /// <summary>
    /// Builds the reward from every fixed entry in Get plus, unless Chanceget is "0", one of each
    /// chance item whose roll passes. With add false, itemDic is replaced; with add true, the
    /// reward is summed into what is already there.
    /// </summary>
    private void SetGet(bool add = false)
    {
        var getList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(missionData.Get);
        int count = 0;
        if (!missionData.Chanceget.Equals("0"))
        {
            var chanceGetList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(missionData.Chanceget);
            count = chanceGetList.Count;
            for (int i = 0; i < count; i++)
            {
                // Random.value lies in [0, 1], so an hValue of 0.25 adds the item on about a
                // quarter of calls; 0 never adds it and a value above 1 always does.
                if (Random.value < chanceGetList[i].hValue)
                {
                    getList.Add(new KeyValuePair<string, int>(chanceGetList[i].hKey,1));
                }
            }
        }
        
        if (!add)
        {
            itemDic.Clear();
        }
        
        count = getList.Count;
        // Duplicate ids are summed: a getList of wood 2 and wood 1, added under add to an itemDic
        // holding wood 1, gives wood 4.
        for (int i = 0; i < count; i++)
        {
            if (itemDic.ContainsKey(getList[i].Key))
            {
                itemDic[getList[i].Key] += getList[i].Value;
            }
            else
            {
                itemDic.Add(getList[i].Key,getList[i].Value);
            }
        }
    }

    /// <summary>
    /// Splits Place on commas, unlocks every id that has place data, and returns their names joined
    /// by commas for the dialog text.
    /// </summary>
    private string GetPlaceAndOpenPlace()
    {
        string str = string.Empty;
        
        var placeList = missionData.Place.Split(',');
        var count = placeList.Length;
        if (placeList != null && count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                var placeData = Singleton<DBManager>.Instance.GetPlaceData(placeList[i]);
                if (placeData != null)
                {
                    if (i == 0)
                    {
                        str += placeData.Name;
                    }
                    else
                    {
                        str += "," + placeData.Name;
                    }
                    
                    //增加新地点
                    Singleton<GameManager>.Instance.AddNewPlace(placeList[i]);
                }
                else
                {
                    // An id with no place data replaces the text built so far with the raw Place
                    // string; any later ids still append to it.
                    str = missionData.Place;
                }
            }
        }
        
        return str;
    }

    /// <summary>
    /// Moves each pending reward into the bag; entries that AddItem rejects stay in itemDic and on
    /// the grid. Keys are removed after the loop because a Dictionary cannot be changed while it is
    /// being enumerated.
    /// </summary>
    private void GetAll()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pickall");
        var keys = new List<string>();
        foreach (var data in itemDic)
        {
            if (Singleton<GameManager>.Instance.AddItem(data.Key, data.Value))
            {
                keys.Add(data.Key);
            }
        }
        
        var count = keys.Count;
        for (int i = 0; i < count; i++)
        {
            itemDic.Remove(keys[i]);
        }
        // Redraws through the type's refresh path, which for rewarded views ends in UpdateItem.
        UpdateUI();
    }
    
    private void Act2BtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        switch (missionData.QUESTTYPE)
        {
            case QuestType.Developer:
                Util.OpenOnMarket(Application.identifier);
                break;

            case QuestType.ThiefEvent:
                // Keeping the find: records the battle choice, switches to the battle view and
                // starts the thief fight with no end callback.
                if (ThiefKillingRobber)
                {
                    Singleton<GameManager>.Instance.PlayerData.thiefBoolList[2] = thiefEventBattle = true;
                    ThiefEventMine();
                    var mstData = Singleton<DBManager>.Instance.GetMstData("thief");
                    Singleton<BattleManager>.Instance.StartBattle(mstData,null);
                }
                break;
            
            case QuestType.Guide:
                // Records the guide once before closing it.
                if(!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
                {
                    Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
                }
                Hide();
                break;
        }
    }

    private void ActBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        // The view is refreshed first, so for the Want2* types this value comes from a
        // GetRequireItemDesc check of the bag as it is now.
        UpdateUI();
        if (!actBtnConform)
        {
            Singleton<GlobalFunction>.Instance.ShowTip(notConformStr,1);
            return;
        }
        
        switch (missionData.QUESTTYPE)
        {
            case QuestType.Developer:
                Util.JionQQ();
                break;

            case QuestType.ThiefEvent:
                // Before the robber is killed this button fights robberHead, and after the battle
                // choice it fights thief; otherwise it means give.
                if (!ThiefKillingRobber || thiefEventBattle)
                {
                    var mstData = Singleton<DBManager>.Instance.GetMstData(ThiefKillingRobber ? "thief" : "robberHead");
                    Singleton<BattleManager>.Instance.StartBattle(mstData,null);
                }
                else
                {
                    Singleton<GameManager>.Instance.PlayerData.thiefBoolList[1] = thiefEventGive = true;
                    ThiefEventAfterGive();
                }
                break;

            case QuestType.Get:
                break;
            
            case QuestType.GetAndPlace:
                break;
            
            case QuestType.Place:
                break;

            case QuestType.Skill:
                break;
            
            case QuestType.Special:
                break;
            
            case QuestType.Want2Place:
            case QuestType.Want2Quest:
            case QuestType.Want2Get:
            case QuestType.Want2GetAndMst:
            case QuestType.Want2Learn:
                // Takes each Want pair from the bag; the actBtnConform check above is the only
                // gate in front of UseItem.
                var want = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(missionData.Want);
                var count = want.Count;
                for (int i = 0; i < count; i++)
                {
                    Singleton<GameManager>.Instance.UseItem(want[i].Key,want[i].Value, ItemUseSource.Bag);
                }
                
                // Recording the id moves the Want2* views to their completed branch on the
                // UpdateUI below.
                if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains(missionData.Id))
                {
                    Singleton<GameManager>.Instance.PlayerData.eventList.Add(missionData.Id);
                }

                // A Forever mission adds a new roll on each give, summed onto rewards not yet
                // collected; a one-off Want2Get rolls in its second view instead.
                if (missionData.Forever)
                {
                    SetGet(true);
                }
                UpdateUI();
                break;
        }

    }

    /// <summary>
    /// Puts an item back on the grid from outside. An empty id is only logged and is still stored,
    /// then skipped by UpdateItem; a null id throws in ContainsKey.
    /// </summary>
    public void AddItem(string id,int amount)
    {
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("id is null");
        }

        if (itemDic.ContainsKey(id))
        {
            itemDic[id] += amount;
        }
        else
        {
            itemDic.Add(id,amount);
        }
        
        UpdateUI();
    }
    
    /// <summary>
    /// The id must already be pending, or the indexer throws KeyNotFoundException. An entry is
    /// dropped once its amount falls below 1, so 3 minus 5 removes it.
    /// </summary>
    public void RemoveItem(string id,int amount)
    {
        itemDic[id] -= amount;
        
        if (itemDic[id] < 1)
        {
            itemDic.Remove(id);
        }
        
        UpdateUI();
    }
    
    /// <summary>
    /// Redraws the grid from itemDic. Each non-empty key takes the next pooled cell, one more cell
    /// is set up empty with the last flag true, and the rest are hidden. With 5 pooled cells and 2
    /// entries, cells 0 and 1 show items, cell 2 is the empty one, and cells 3 and 4 are hidden;
    /// order follows Dictionary enumeration.
    /// </summary>
    private void UpdateItem()
    {
        curItemIndex = 0;
        
        itemGridTsf.gameObject.SetActive(true);
        
        foreach (KeyValuePair<string, int> data in itemDic)
        {
            if (string.IsNullOrEmpty(data.Key))
            {
                Debug.LogError("itemdic 有空key存在" + data.Key + data.Value);
                continue;
            }
            
            GetUIItem().Init(data.Key, data.Value, ItemBelong.Quest);

            curItemIndex++;
        }
        
        // The extra empty cell is drawn even when itemDic is empty.
        GetUIItem().Init(string.Empty , 0, ItemBelong.Quest, true);
        
        curItemIndex++;
        
        //object's positon index which don't use
        if (curItemIndex < itemList.Count)
        {
            for (int i = curItemIndex; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);   
            }
        }
    }
    
    /// <summary>
    /// Returns the cell at curItemIndex, or creates, parents and rescales a new one when the pool
    /// runs out. The caller must advance curItemIndex after each call, or the same cell is handed
    /// out again; because cells are used in order, a new cell always lands at index curItemIndex.
    /// </summary>
    private UIItem GetUIItem()
    {
        if (curItemIndex < itemList.Count)
        {
            itemList[curItemIndex].gameObject.SetActive(true);
            return itemList[curItemIndex];
        }
        
        var uiItem = Singleton<UICtrl>.Instance.GetUIItem();
        uiItem.transform.SetParent(itemGridTsf);
        uiItem.transform.localScale = Vector3.one;
        itemList.Add(uiItem);
        return uiItem;
    }
    
    private void BackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        // With rewards still pending, this asks for confirmation, since Hide discards them; cancel
        // does nothing.
        if (itemDic.Count > 0)
        {
            Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(Singleton<Localization>.Instance.GetString("tip_give_up_things"), 
                Singleton<Localization>.Instance.GetString("btn_ok"), Singleton<Localization>.Instance.GetString("btn_cancel"), 
                () =>
                {
                    Hide();
                },null);
        }
        else
        {
            Hide();
        }
        
    }
}
