/*
 * Runs the dungeon panel as a small state machine. Each public Show… method sets uiState, then
 * SetContentActive switches buttons, item grid and rope slider to match that state, and
 * ShowLayerInfo refreshes the floor, room and deepest-floor texts and the progress bar. Items
 * lying in a room, or offered to a trader, live in itemDic, and UpdateItem redraws them into
 * pooled UIItem entries under gridTsf, followed by one trailing entry built with an empty id. Most
 * button handlers hand a choice string to DungeonManager, while the action, deal, withdraw and
 * get-all buttons move through the trap, key, trade and reward states here. Hide with release
 * returns every pooled entry to UICtrl and empties itemDic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地城UI
/// </summary>
public class UIDungeon : MonoBehaviour {

    /// <summary>
    /// 自身
    /// </summary>
    public GameObject uiDungeonRoot;

    /// <summary>
    /// 当前关卡
    /// </summary>
    public Text stairCountText;
    /// <summary>
    /// 当前进入房间号
    /// </summary>
    public Text roomCountText;
    /// <summary>
    /// 当前总层数
    /// </summary>
    public Text deepsetText;
    /// <summary>
    /// 房间进度条
    /// </summary>
    public Image roomBar;
    /// <summary>
    /// 介绍文本
    /// </summary>
    public Text dialogText;

    /// <summary>
    /// 全部拿按钮
    /// </summary>
    public Button getAllBtn;
    /// <summary>
    /// 全部拿按钮文本
    /// </summary>
    public Text getallBtnText;
    /// <summary>
    /// 行动按钮
    /// </summary>
    public Button actBtn;
    /// <summary>
    /// 行动按钮文本
    /// </summary>
    public Text actBtnText;
    /// <summary>
    /// 撤回按钮
    /// </summary>
    public Button withDrawBtn;
    /// <summary>
    /// 撤回按钮文本
    /// </summary>
    public Text withDrawBtnText;
    /// <summary>
    /// 交易按钮
    /// </summary>
    public Button dealBtn;
    /// <summary>
    /// 交易按钮文本
    /// </summary>
    public Text dealBtnText;

    /// <summary>
    /// 绳子滑动条
    /// </summary>
    public Slider ropeSlider;
    /// <summary>
    /// 绳子出发按钮
    /// </summary>
    public Button ropeGoBtn;
    /// <summary>
    /// 绳子出发文本
    /// </summary>
    public Text ropeGoBtnText;

    /// <summary>
    /// 绳子按钮
    /// </summary>
    public Button ropeBtn;
    /// <summary>
    /// 绳子按钮文本
    /// </summary>
    public Text ropeBtnText;

    /// <summary>
    /// 下楼梯按钮
    /// </summary>
    public Button downStairBtn;
    /// <summary>
    /// 下楼梯文本
    /// </summary>
    public Text downStairBtnText;

    /// <summary>
    /// 搜索按钮
    /// </summary>
    public Button searchBtn;
    /// <summary>
    /// 搜索文本
    /// </summary>
    public Text searchBtnText;
    /// <summary>
    /// 躲藏按钮
    /// </summary>
    public Button sneakBtn;
    /// <summary>
    /// 躲藏文本
    /// </summary>
    public Text sneakBtnText;

    /// <summary>
    /// 装物品父节点
    /// </summary>
    public Transform gridTsf;
    /// <summary>
    /// 实例化出来的物品列表
    /// </summary>
    List<UIItem> itemList = new List<UIItem>();

    /// <summary>
    /// 表演状态
    /// </summary>
    public DungeonUIState uiState;
    /// <summary>
    /// 物品里用到的数据
    /// </summary>
    Dictionary<string, int> itemDic = new Dictionary<string, int>();

    /// <summary>
    /// 当前物品下标
    /// </summary>
    int curItemIndex = 0;

    //交易数据
    TradeData tradeData;
    //交易物品数据
    ItemData tradeItemData;
    //应得物品数量
    int tradeGetAmount;
    //交易物品最大数量
    int tradeGetMax;

    //陷阱物品
    string trapItemId;
    //陷阱扣血
    int trapDamage;
    //陷阱物品数量
    int trapItemAmount;

    //目标层
    int ropeGoStair;

    /// <summary>
    /// Labels that stay fixed are localised once here. actBtnText is left alone because ShowHome,
    /// ShowTrap and ShowUseKey each write their own label for that shared button.
    /// </summary>
    void Start() {
        //文本国际化
        sneakBtnText.text = Singleton<Localization>.Instance.GetString("sneak");
        searchBtnText.text = Singleton<Localization>.Instance.GetString("search");
        downStairBtnText.text = Singleton<Localization>.Instance.GetString("downStair");
        ropeBtnText.text = Singleton<Localization>.Instance.GetString("dungeonRope");
        ropeGoBtnText.text = Singleton<Localization>.Instance.GetString("dungeon_rope_go");
        dealBtnText.text = Singleton<Localization>.Instance.GetString("deal");
        withDrawBtnText.text = Singleton<Localization>.Instance.GetString("withdraw");
        getallBtnText.text = Singleton<Localization>.Instance.GetString("getall");

        BtnEvent();
    }

    /// <summary>
    /// Listeners are added once, from Start; running this again would stack a second handler on
    /// each button, so every click would act twice.
    /// </summary>
    void BtnEvent() {
        searchBtn.onClick.AddListener(SearchBtnPress);
        sneakBtn.onClick.AddListener(SneakBtnPress);
        downStairBtn.onClick.AddListener(DownStairBtnPress);
        ropeBtn.onClick.AddListener(RopeBtnPress);

        actBtn.onClick.AddListener(ActBtnPress);
        getAllBtn.onClick.AddListener(GetAll);
        withDrawBtn.onClick.AddListener(Withdraw);
        dealBtn.onClick.AddListener(Deal);

        ropeGoBtn.onClick.AddListener(RopeGoBtnPress);
        ropeSlider.onValueChanged.AddListener(OnSliderValueChange);
    }

    /// <summary>
    /// The one action button means something different per state. Only the three states in which
    /// SetContentActive shows actBtn are handled; in any other state a press just plays the sound.
    /// </summary>
    void ActBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        if (uiState == DungeonUIState.DungeonHome) {
            Singleton<DungeonManager>.Instance.ExitDungeon();
        }
        //拿取陷阱
        else if (uiState == DungeonUIState.DungeonTrap) {
            // Reaching the trap's outcome applies the damage stored by ShowTrap and drops the trap
            // item on the floor.
            ShowTrapAfter();
        }
        //用钥匙打开魔物的箱子
        else if (uiState == DungeonUIState.DungeonUseKey) {
            ShowUseKeyAfter();
        }
    }

    /// <summary>
    /// 搜索按钮按下
    /// </summary>
    void SearchBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        // Search, sneak, down-stair and rope presses hold no logic here; DungeonManager decides
        // what follows from the choice string.
        Singleton<DungeonManager>.Instance.HandleChoice("search");
    }

    /// <summary>
    /// 躲避按钮按下
    /// </summary>
    void SneakBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        Singleton<DungeonManager>.Instance.HandleChoice("sneak");
    }

    /// <summary>
    /// 绳子出发按钮按下
    /// </summary>
    void RopeGoBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);
        //使用绳子
        Singleton<GameManager>.Instance.UseItem("dungeonRope", 1, ItemUseSource.Bag);

        //时间消耗，没节使用惩罚
        float amount = Mathf.Abs(Singleton<DungeonManager>.Instance.stairCount - ropeGoStair) / 2f;
        // Half an hour per floor, so a gap of 7 floors gives 3.5; the time cost is capped at 20.
        if (amount > 20f) {
            amount = 20f;
        }

        // ropeGoStair is filled by OnSliderValueChange, which the Slider raises when ShowRopeGo
        // assigns it a new value or the player drags it. The rope item is used up before the time
        // cost and the new stair.
        Singleton<GameManager>.Instance.UseTime(amount, null, string.Empty);
        //创建根绳子下降楼层的楼梯
        Singleton<DungeonManager>.Instance.GetNewStair(ropeGoStair);
    }

    /// <summary>
    /// 绳子滑动条值改变
    /// </summary>
    /// <param name="curValue"></param>
    void OnSliderValueChange(float curValue) {
        // CeilToInt rounds any fractional slider value up, so 7.2 selects floor 8, and the tip
        // text is rewritten to name that floor.
        ropeGoStair = Mathf.CeilToInt(curValue);
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_rope_tip"), ropeGoStair);
    }

    void DownStairBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        Singleton<DungeonManager>.Instance.HandleChoice("downStair");
    }

    void RopeBtnPress() {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        Singleton<DungeonManager>.Instance.HandleChoice("dungeonRope");
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsShow() {
        return uiDungeonRoot.activeSelf;
    }

    /// <summary>
    /// 是否显示物品栏
    /// </summary>
    /// <returns></returns>
    public bool GridIsShow() {
        // True in the grid states chosen by SetContentActive, and also after any UpdateItem call,
        // which forces the grid on.
        return gridTsf.gameObject.activeSelf;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show() {
        uiDungeonRoot.SetActive(true);

        // Moving to the last sibling draws this panel above the other UI under the same parent.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    /// <param name="release">是否要销毁列表缓存</param>
    public void Hide(bool release = true) {
        // With release false the pooled entries and itemDic stay as they are.
        uiDungeonRoot.SetActive(false);

        if (release) {
            Release();
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void Release() {
        // itemList holds every entry GetUIItem has created, hidden ones included, so all of them
        // go back to UICtrl.
        var count = itemList.Count;
        for (var i = 0; i < count; i++) {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }

        itemList.Clear();

        if (itemDic.Count > 0) {
            // Anything still in itemDic is thrown away by the Clear below; the error log reports
            // that items were left on the floor.
            Debug.LogError("还有物品没有拾起来呢");
        }

        itemDic.Clear();
    }

    //-------------------------------------------------UI状态(开始)

    /// <summary>
    /// 来到地城
    /// </summary>
    public void ShowComeDungeonUI() {
        // uiState must be set before SetContentActive, which reads it to choose what to show. The
        // same order holds in every Show… method.
        uiState = DungeonUIState.DungeonCome;
        SetContentActive();
        ShowLayerInfo();

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_come_tip");
    }

    /// <summary>
    /// 显示这是个空房间
    /// </summary>
    public void ShowEmpty() {
        uiState = DungeonUIState.DungeonEmpty;
        SetContentActive();
        ShowLayerInfo();

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_empty_tip");
    }

    /// <summary>
    /// 显示返回基地
    /// </summary>
    public void ShowHome() {
        uiState = DungeonUIState.DungeonHome;
        SetContentActive();
        ShowLayerInfo();

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_gohome");
        // The action button reads "go home" here. In the trap and use-key states the same button
        // gets other labels.
        actBtnText.text = Singleton<Localization>.Instance.GetString("gohome");
    }

    /// <summary>
    /// 显示陷阱
    /// </summary>
    public void ShowTrap(string itemId, int damage, int amount) {
        uiState = DungeonUIState.DungeonTrap;
        SetContentActive();
        ShowLayerInfo();

        // Kept for ShowTrapAfter, which runs only when the action button is pressed in the trap
        // state.
        trapItemId = itemId;
        trapDamage = damage;
        trapItemAmount = amount;

        var item = Singleton<DBManager>.Instance.GetItemData(itemId);
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_trap_tip"), item.Name);
        actBtnText.text = Singleton<Localization>.Instance.GetString("pick");
    }

    /// <summary>
    /// 显示陷阱
    /// </summary>
    public void ShowTrapAfter() {
        uiState = DungeonUIState.DungeonTrapAfter;
        SetContentActive();
        ShowLayerInfo();

        // Damage of zero or below leaves hp untouched and shows the no-damage text instead.
        if (trapDamage > 0) {
            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_trap_damage"), trapDamage);

            //伤害
            Singleton<GameManager>.Instance.PlayerStateChange("hp", trapDamage, true);
        }
        else {
            dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_trap_nodamage"));
        }

        // The trap item becomes the only floor item. getAllBtn is visible in DungeonTrapAfter, so
        // the player can pick it up.
        itemDic.Clear();
        itemDic.Add(trapItemId, trapItemAmount);
        UpdateItem();
    }

    /// <summary>
    /// 显示交易
    /// </summary>
    public void ShowSeller(TradeData _tradeData) {
        uiState = DungeonUIState.DungeonSeller;
        tradeData = _tradeData;
        tradeItemData = Singleton<DBManager>.Instance.GetItemData(tradeData.Give);
        // The maximum the trader gives is read once per trader and used by every later
        // UpdateSeller.
        tradeGetMax = Singleton<GameManager>.Instance.GetTradeMaxAmount(tradeData);

        // The offer starts empty. Because uiState is already DungeonSeller, UpdateItem ends by
        // calling UpdateSeller, which writes the dialog and button states; the two calls after it
        // then run again with the same result.
        itemDic.Clear();
        UpdateItem();
        ShowLayerInfo();
        SetContentActive();
    }

    /// <summary>
    /// 更新交易
    /// </summary>
    public void UpdateSeller() {
        // Runs after every change to the offer (AddItem, RemoveItem, Withdraw), because UpdateItem
        // calls it in this state.
        uiState = DungeonUIState.DungeonSeller;

        SetContentActive();
        ShowLayerInfo();

        var name = tradeData.Name + "\n";

        if (itemDic.Count < 1) {
            dialogText.text = name + string.Format(Singleton<Localization>.Instance.GetString("trade_ask"), tradeItemData.Name);
            // Only the Button components are disabled, so both buttons stay on screen but stop
            // answering clicks.
            withDrawBtn.enabled = false;
            dealBtn.enabled = false;
        }
        else {
            // Integer division: an offer worth 250 against an item value of 100 gives 2, and the
            // leftover 50 buys nothing.
            tradeGetAmount = Singleton<GlobalFunction>.Instance.GetTotalValue(itemDic) / Singleton<GlobalFunction>.Instance.GetValue(tradeItemData.Id);
            //够换
            if (tradeGetAmount >= 1) {
                // Example: an offer worth 5 items with tradeGetMax 3 is cut to 3, and the
                // trade_no_more line is added to the dialog.
                var overMax = tradeGetAmount > tradeGetMax;
                if (overMax) {
                    tradeGetAmount = tradeGetMax;
                }

                dialogText.text = name + string.Format(Singleton<Localization>.Instance.GetString("trade_give"), tradeGetAmount, tradeItemData.Name);

                if (overMax) {
                    dialogText.text += string.Format(Singleton<Localization>.Instance.GetString("trade_no_more"), tradeItemData.Name);
                }

                // Deal uses the tradeGetAmount worked out here, so it always matches the last
                // shown offer.
                dealBtn.enabled = true;
            }
            //不够
            else {
                dialogText.text = name + Singleton<Localization>.Instance.GetString("trade_need_more");
                dealBtn.enabled = false;
            }

            // Withdraw stays available whenever anything is offered, even when the offer is too
            // small to trade.
            withDrawBtn.enabled = true;
        }
    }

    /// <summary>
    /// 显示交易成功
    /// </summary>
    public void ShowSellerDeal() {
        // itemDic already holds the bought item, put there by Deal. In this state UpdateItem draws
        // it as a dungeon item that can be picked up.
        uiState = DungeonUIState.DungeonSellerDeal;
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_leave"), tradeData.Name);
        SetContentActive();
        ShowLayerInfo();

        UpdateItem();
    }

    /// <summary>
    /// 显示宝箱
    /// </summary>
    /// <param name="rewardDic"></param>
    public void ShowReward(Dictionary<string, int> rewardDic) {
        Debug.Log("宝箱 ： " + rewardDic.Count);

        uiState = DungeonUIState.DungeonReward;

        // Clear empties the old dictionary. The field then points at the caller's rewardDic
        // itself, so later AddItem, RemoveItem and GetAll change the caller's dictionary.
        itemDic.Clear();
        itemDic = rewardDic;

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_reward_tip");
        SetContentActive();
        ShowLayerInfo();

        UpdateItem();
    }

    public void ShowGetKey() {
        // The key is put on the floor. In this state UpdateItem calls CheckActBtnShow, so the
        // down-stair button can appear as soon as the key is in the bag.
        uiState = DungeonUIState.DungeonGetKey;

        itemDic.Clear();
        itemDic.Add("dungeonKey", 1);

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_getkey_tip");
        SetContentActive();
        ShowLayerInfo();

        UpdateItem();
    }

    /// <summary>
    /// 显示魔物宝箱怎么用钥匙
    /// </summary>
    public void ShowUseKey() {
        // No items are shown in this state; the grid stays hidden until the key is used.
        uiState = DungeonUIState.DungeonUseKey;

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_usekey_tip");
        actBtnText.text = Singleton<Localization>.Instance.GetString("dungeon_usekey");

        SetContentActive();
        ShowLayerInfo();
    }

    /// <summary>
    /// 魔宝箱钥匙用完了
    /// </summary>
    public void ShowUseKeyAfter() {
        uiState = DungeonUIState.DungeonUseKeyAfter;
        // One key is taken from the bag before the reward for the current floor replaces itemDic.
        Singleton<GameManager>.Instance.UseItem("dungeonKey", 1, ItemUseSource.Bag);

        //魔物奖励
        itemDic = Singleton<DungeonManager>.Instance.GetReward(Singleton<DungeonManager>.Instance.stairCount);

        dialogText.text = Singleton<Localization>.Instance.GetString("dungeon_usekey_after_tip");

        // UpdateItem forces the grid on, and SetContentActive then keeps it on for
        // DungeonUseKeyAfter.
        UpdateItem();
        SetContentActive();
        ShowLayerInfo();
    }

    /// <summary>
    /// 绳子降临
    /// </summary>
    public void ShowRopeGo() {
        // Example: on floor 3 with floor 9 as the deepest explored, the slider spans 4 to 9 and
        // starts at 9, so the rope only leads downward.
        uiState = DungeonUIState.DungeonRope;

        SetContentActive();

        //已探索的最深层
        var deepLayer = Singleton<GameManager>.Instance.GetDungeonDeepset(Singleton<DungeonManager>.Instance.dungeonType);
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_rope_tip"), deepLayer);

        ropeSlider.minValue = Singleton<DungeonManager>.Instance.stairCount + 1;
        ropeSlider.maxValue = deepLayer;
        ropeSlider.value = deepLayer;
    }

    /// <summary>
    /// 显示层数信息
    /// </summary>
    public void ShowLayerInfo() {
        stairCountText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_layer"), Singleton<DungeonManager>.Instance.stairCount);
        roomCountText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_room_count"), Singleton<DungeonManager>.Instance.roomCount);
        deepsetText.text = string.Format(Singleton<Localization>.Instance.GetString("dungeon_deepset"), Singleton<GameManager>.Instance.GetDungeonDeepset(Singleton<DungeonManager>.Instance.dungeonType));
        // Multiplying roomCount by 1f makes this a float division, so a partial count fills part
        // of the bar instead of dropping to integer 0.
        roomBar.fillAmount = Singleton<DungeonManager>.Instance.roomCount * 1f / UConst.MAX_DISCOVER * 1f;

        // Runs on every state change, so the down-stair and rope buttons follow the current bag
        // and floor.
        CheckActBtnShow();
    }

    //-------------------------------------------------UI状态(结束)

    void SetContentActive() {
        //状态
        Debug.Log("uiState    " + uiState.ToString());

        // Sets visibility by state: get-all where floor items can be taken, act where the action
        // button has a handler, withdraw and deal only for the trader, the grid where items are
        // listed, and slider plus go button only for the rope.
        dialogText.gameObject.SetActive(true);

        if (uiState == DungeonUIState.DungeonReward ||
            uiState == DungeonUIState.DungeonSellerDeal ||
            uiState == DungeonUIState.DungeonUseKeyAfter ||
            uiState == DungeonUIState.DungeonTrapAfter) {
            getAllBtn.gameObject.SetActive(true);
        }
        else {
            getAllBtn.gameObject.SetActive(false);
        }

        if (uiState == DungeonUIState.DungeonHome ||
            uiState == DungeonUIState.DungeonUseKey ||
            uiState == DungeonUIState.DungeonTrap) {
            actBtn.gameObject.SetActive(true);
        }
        else {
            actBtn.gameObject.SetActive(false);
        }

        if (uiState == DungeonUIState.DungeonSeller) {
            withDrawBtn.gameObject.SetActive(true);
            dealBtn.gameObject.SetActive(true);
        }
        else {
            withDrawBtn.gameObject.SetActive(false);
            dealBtn.gameObject.SetActive(false);
        }

        if (uiState == DungeonUIState.DungeonReward ||
            uiState == DungeonUIState.DungeonGetKey ||
            uiState == DungeonUIState.DungeonSeller ||
            uiState == DungeonUIState.DungeonSellerDeal ||
            uiState == DungeonUIState.DungeonUseKeyAfter ||
            uiState == DungeonUIState.DungeonTrapAfter) {
            gridTsf.gameObject.SetActive(true);
        }
        else {
            gridTsf.gameObject.SetActive(false);
        }

        if (uiState == DungeonUIState.DungeonRope) {
            ropeSlider.gameObject.SetActive(true);
            ropeGoBtn.gameObject.SetActive(true);
        }
        else {
            ropeSlider.gameObject.SetActive(false);
            ropeGoBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 检查下楼梯和绳索按钮是否显示
    /// </summary>
    void CheckActBtnShow() {
        //检查下楼梯按钮
        var show = Singleton<GameManager>.Instance.CheckItem("dungeonKey") && Singleton<DungeonManager>.Instance.stairCount < Singleton<DungeonManager>.Instance.GetDungeonLayer();
        // Going down needs a key in the bag and a floor below the dungeon's layer count.
        downStairBtn.gameObject.SetActive(show);

        // 检查绳索按钮
        ropeBtn.gameObject.SetActive(Singleton<DungeonManager>.Instance.CanUseRope());
    }

    /// <summary>
    /// 得到物品
    /// </summary>
    /// <returns></returns>
    UIItem GetUIItem() {
        // curItemIndex is the next slot to fill. Entries created earlier are reused and shown
        // again; new ones are made only when the pool runs out.
        if (curItemIndex < itemList.Count) {
            itemList[curItemIndex].gameObject.SetActive(true);

            return itemList[curItemIndex];
        }

        var obj = Singleton<UICtrl>.Instance.GetUIItem();
        obj.transform.SetParent(gridTsf);
        // SetParent keeps world scale by default, so the scale is reset to match the grid.
        obj.transform.localScale = Vector3.one;
        itemList.Add(obj);
        return obj;
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="id"></param>
    /// <param name="amount"></param>
    public void AddItem(string id, int amount) {
        // Adding to an id already on show raises its count instead of making a second entry.
        if (itemDic.ContainsKey(id)) {
            itemDic[id] += amount;
        }
        else {
            itemDic.Add(id, amount);
        }

        UpdateItem();
    }

    /// <summary>
    /// 移除物品
    /// </summary>
    /// <param name="id"></param>
    /// <param name="amount"></param>
    public void RemoveItem(string id, int amount) {
        // The id must already be in itemDic, because the indexer throws KeyNotFoundException
        // otherwise. A count that falls below 1, such as removing 3 from 2, deletes the entry.
        itemDic[id] -= amount;

        if (itemDic[id] < 1) {
            itemDic.Remove(id);
        }

        UpdateItem();
    }

    /// <summary>
    /// 撤回物品
    /// </summary>
    void Withdraw() {
        // Every offered item the bag takes goes back; the rest stay offered. A copy is walked, since
        // entries are removed on the way.
        foreach (var kvp in new Dictionary<string, int>(itemDic)) {
            if (Singleton<GameManager>.Instance.AddItem(kvp.Key, kvp.Value)) {
                itemDic.Remove(kvp.Key);
            }
        }

        //回退完，只显示回退过的地面上的物品
        UpdateItem();
    }

    /// <summary>
    /// 交易
    /// </summary>
    void Deal() {
        // The offered items are discarded; the offer is replaced by the bought item and the count
        // from the last UpdateSeller.
        itemDic.Clear();
        itemDic.Add(tradeItemData.Id, tradeGetAmount);
        ShowSellerDeal();
    }

    /// <summary>
    /// 全部拿起来
    /// </summary>
    void GetAll() {
        Singleton<SoundManager>.Instance.PlayAudio("pickall", false);

        var list = new List<string>();

        // Ids are collected first and removed afterwards, because removing from a Dictionary while
        // a foreach walks it throws InvalidOperationException.
        foreach (var kvp in itemDic) {
            if (Singleton<GameManager>.Instance.AddItem(kvp.Key, kvp.Value)) {
                list.Add(kvp.Key);
            }
        }

        var count = list.Count;

        for (var i = 0; i < count; i++) {
            itemDic.Remove(list[i]);
        }

        // Only entries the bag accepted are gone; the rest stay on screen.
        UpdateItem();
    }

    void UpdateItem() {
        curItemIndex = 0;
        gridTsf.gameObject.SetActive(true);

        // Trader state gives DungeonTrade and every other state gives Dungeon, so the starting
        // Other value is always overwritten.
        var itemBelong = ItemBelong.Other;
        if (uiState == DungeonUIState.DungeonSeller) {
            itemBelong = ItemBelong.DungeonTrade;
        }
        else {
            itemBelong = ItemBelong.Dungeon;
        }

        foreach (var kvp in itemDic) {
            GetUIItem().Init(kvp.Key, kvp.Value, itemBelong);
            curItemIndex++;
        }

        // The trailing entry is built with an empty id and the extra flag. It always follows the
        // real items, even when itemDic is empty.
        GetUIItem().Init(string.Empty, 0, itemBelong, true);
        curItemIndex++;

        // Pool entries beyond the ones just filled are hidden rather than recycled, so they can be
        // reused later.
        if (curItemIndex < itemList.Count) {
            for (var i = curItemIndex; i < itemList.Count; i++) {
                itemList[i].gameObject.SetActive(false);
            }
        }

        // Follow-up refresh: the trader needs the offer value recalculated, and picking up a key
        // can unlock the down-stair button.
        if (uiState == DungeonUIState.DungeonSeller) {
            UpdateSeller();
        }
        else if (uiState == DungeonUIState.DungeonGetKey) {
            CheckActBtnShow();
        }
    }
}
