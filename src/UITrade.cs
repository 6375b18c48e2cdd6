/*
 * Runs the trade window: the player puts goods on offer, and their summed value buys a whole
 * number of one item named by the trade, up to a per-trade maximum. Show loads the trade. AddItem
 * and RemoveItem then change the offer held in itemDic, and each change redraws through UpdateUI.
 * Deal, Ads and ImageAds end the same way: itemDic gets the bought item, isDeal is set, the trade
 * leaves the player's open trades and the trade list is redrawn. In the dealt state only GetAll is
 * offered, and Hide resets isDeal, recycles the item slots and empties itemDic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UITrade : MonoBehaviour
{
    public Text titleText;
    public Text nameText;
    public Text tipText;
    public Transform itemGridTsf;
    public Button backBtn;
    public Text backBtnText;
    public Button withdrawBtn;
    public Text withdrawBtnText;
    public Button dealBtn;
    public Text dealBtnText;
    public Button adBtn;
    public Text adBtnText;
    public Button imageAdBtn;
    public Text imageAdBtnText;
    public Button getAllBtn;
    public Text getAllBtnText;
    public GameObject uiTradeRoot;

    /// <summary>
    /// Share of max granted by an interstitial ad; with max 5, FloorToInt(5 * 0.5f) gives 2.
    /// </summary>
    private float imageAdMul = 0.5f;
    /// <summary>
    /// Most units of the item this trade can yield, read from GameManager in Show.
    /// </summary>
    private int max;
    /// <summary>
    /// Units of the item the current offer buys, capped at max; Deal grants this amount.
    /// </summary>
    private int getAmount;

    private TradeData tradeData;
    private ItemData itemData;
    /// <summary>
    /// Index of the next pooled slot to fill while UpdateItem walks itemDic.
    /// </summary>
    private int curItemIndex;
    private bool isDeal;
    /// <summary>
    /// Pooled UIItem slots; surplus ones are hidden, not released, until Hide recycles them all.
    /// </summary>
    private List<UIItem> itemList = new List<UIItem>();
    /// <summary>
    /// Item id to amount: the goods on offer before a deal, and the goods waiting to be collected
    /// after it.
    /// </summary>
    private Dictionary<string, int> itemDic = new Dictionary<string, int>();

    public bool IsDeal
    {
        get { return isDeal; }
    }

    public bool IsShow()
    {
        return uiTradeRoot.activeSelf;
    }

    /// <summary>
    /// Reads tradeData, so Show must have run first.
    /// </summary>
    public bool IsAd()
    {
        return tradeData.Type.Equals("ad");
    }

    private void Start()
    {
        // Labels are localised and listeners added once, when the component starts, not on each
        // Show.
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        withdrawBtnText.text = Singleton<Localization>.Instance.GetString("withdraw");
        dealBtnText.text = Singleton<Localization>.Instance.GetString("deal");
        getAllBtnText.text = Singleton<Localization>.Instance.GetString("getall");
        titleText.text = Singleton<Localization>.Instance.GetString("trade_title");
        adBtnText.text = Singleton<Localization>.Instance.GetString("btn_ads");
        imageAdBtnText.text = Singleton<Localization>.Instance.GetString("btn_ads_image");

        BtnEvent();
    }

    private void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        withdrawBtn.onClick.AddListener(Withdraw);
        getAllBtn.onClick.AddListener(GetAll);
        dealBtn.onClick.AddListener(Deal);
        adBtn.onClick.AddListener(Ads);
        imageAdBtn.onClick.AddListener(ImageAds);
    }

    /// <summary>
    /// Must run before any other method that reads tradeData or itemData; itemData is the item the
    /// trade gives.
    /// </summary>
    public void Show(string _tradeId)
    {
        tradeData = Singleton<DBManager>.Instance.GetTradeData(_tradeId);
        itemData = Singleton<DBManager>.Instance.GetItemData(tradeData.Give);
        nameText.text = string.Format("-{0}-", tradeData.Name);
        curItemIndex = 0;
        max = Singleton<GameManager>.Instance.GetTradeMaxAmount(tradeData);
        UpdateUI();
        uiTradeRoot.SetActive(true);
        // Moving to the last sibling draws the window above the other UI under the same parent.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Whatever is left in itemDic is discarded here, which is why BackBtnPress asks first when it
    /// is not empty.
    /// </summary>
    private void Hide()
    {
        isDeal = false;
        uiTradeRoot.SetActive(false);

        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }

        itemList.Clear();
        itemDic.Clear();
        Singleton<UICtrl>.Instance.building.ShowTradeRedPoint();
    }

    /// <summary>
    /// Button visibility follows isDeal and the trade type: "0" trades show withdraw and deal, "ad"
    /// trades show the ad button, and once dealt only get-all shows.
    /// </summary>
    public void UpdateUI()
    {
        withdrawBtn.gameObject.SetActive(!isDeal && tradeData.Type.Equals("0"));
        dealBtn.gameObject.SetActive(!isDeal && tradeData.Type.Equals("0"));
        getAllBtn.gameObject.SetActive(isDeal);
        adBtn.gameObject.SetActive(!isDeal && tradeData.Type.Equals("ad"));
        imageAdBtn.gameObject.SetActive(false);
        itemGridTsf.gameObject.SetActive(true);

        if (IsDeal)
        {
            tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_leave"), tradeData.Name);
        }
        else
        {
            if (tradeData.Type.Equals("ad"))
            {
                if (Singleton<UnityAdsSDK>.Instance.AdsIsReady())
                    tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_ask_ads"), itemData.Name, max);
                else
                    tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_ask_noads"));

                // Ad trades take no goods, so the offer grid is hidden.
                itemGridTsf.gameObject.SetActive(false);
            }
            else
            {
                if (itemDic.Count < 1)
                {
                    tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_ask"), itemData.Name);
                    // Turning the Button components off leaves both buttons visible but
                    // unresponsive to clicks.
                    withdrawBtn.enabled = false;
                    dealBtn.enabled = false;
                }
                else
                {
                    // Integer division rounds down: goods worth 25 against an item worth 10 buy 2,
                    // and goods worth 9 buy 0.
                    getAmount = Singleton<GlobalFunction>.Instance.GetTotalValue(itemDic) / Singleton<GlobalFunction>.Instance.GetValue(itemData.Id);
				
                    // Withdraw is enabled below even then, so goods worth too little can still be
                    // taken back.
                    if (getAmount < 1)
                    {
                        tipText.text = Singleton<Localization>.Instance.GetString("trade_need_more");
                        dealBtn.enabled = false;
                    }
                    else
                    {
                        // With max 3 and goods worth 40 against a value of 10, getAmount 4 is cut
                        // to 3 and the no-more notice is appended.
                        if (getAmount >= max)
                        {
                            getAmount = max;
                            tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_give"), getAmount, itemData.Name);
                            tipText.text += string.Format(Singleton<Localization>.Instance.GetString("trade_no_more"), itemData.Name);
                        }
                        else
                            tipText.text = string.Format(Singleton<Localization>.Instance.GetString("trade_give"), getAmount, itemData.Name);

                        dealBtn.enabled = true;
                    }

                    withdrawBtn.enabled = true;
                }
            }
        }

        // The slots are refilled on every redraw, so they always mirror itemDic.
        UpdateItem();
    }

    /// <summary>
    /// Fills one pooled slot per itemDic entry, then a trailing slot with an empty id and the last
    /// flag set, and hides every slot after that.
    /// </summary>
    private void UpdateItem()
    {
        curItemIndex = 0;

        foreach (KeyValuePair<string, int> kv in itemDic)
        {
            GetUIItem().Init(kv.Key, kv.Value, ItemBelong.Trade, false);
            curItemIndex++;
        }

        GetUIItem().Init(string.Empty, 0, ItemBelong.Trade, true);
        curItemIndex++;

        if (curItemIndex < itemList.Count)
        {
            for (int i = curItemIndex; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reuses the slot at curItemIndex when one exists. Otherwise it takes a new one from UICtrl
    /// and parents it under the grid. SetParent keeps the world transform, so the local scale is
    /// reset to one.
    /// </summary>
    private UIItem GetUIItem()
    {
        if (curItemIndex < itemList.Count)
        {
            itemList[curItemIndex].gameObject.SetActive(true);
            return itemList[curItemIndex];
        }

        UIItem ui = Singleton<UICtrl>.Instance.GetUIItem();
        ui.transform.SetParent(itemGridTsf);
        ui.transform.localScale = Vector3.one;
        itemList.Add(ui);
        return ui;
    }

    /// <summary>
    /// Adding an id that is already on offer sums the amounts.
    /// </summary>
    public void AddItem(string id, int amount)
    {
        if (itemDic.ContainsKey(id))
            itemDic[id] += amount;
        else
            itemDic.Add(id, amount);

        UpdateUI();
    }

    /// <summary>
    /// The id must already be in itemDic, or the indexer throws; an amount that falls below 1
    /// removes the entry.
    /// </summary>
    public void RemoveItem(string id, int amount)
    {
        itemDic[id] -= amount;

        if (itemDic[id] < 1)
            itemDic.Remove(id);

        UpdateUI();
    }

    private void Withdraw()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        // Each entry is returned through GameManager.AddItem; items it refuses stay on offer. A copy
        // is walked, since entries are removed on the way.
        foreach (KeyValuePair<string, int> kv in new Dictionary<string, int>(itemDic))
        {
            if (Singleton<GameManager>.Instance.AddItem(kv.Key, kv.Value))
                itemDic.Remove(kv.Key);
        }

        UpdateUI();
    }

    /// <summary>
    /// The offered goods are consumed by replacing the offer with getAmount of the bought item,
    /// which the player then collects through GetAll.
    /// </summary>
    private void Deal()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        itemDic.Clear();
        itemDic.Add(itemData.Id, getAmount);

        isDeal = true;
        // Dropping the trade from the player's open trades makes it one-time, and the list is
        // redrawn so its row disappears.
        Singleton<GameManager>.Instance.PlayerData.tradeDic.Remove(tradeData.Id);
        Singleton<UICtrl>.Instance.tradeList.UpdateUI();
        UpdateUI();
    }

    /// <summary>
    /// Items that GameManager.AddItem refuses stay in itemDic. Keys to remove are gathered first
    /// because a dictionary can't change while it is being enumerated.
    /// </summary>
    private void GetAll()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pickall");

        List<string> list = new List<string>();

        foreach (KeyValuePair<string, int> k in itemDic)
        {
            if (Singleton<GameManager>.Instance.AddItem(k.Key, k.Value))
                list.Add(k.Key);
        }

        for (int i = 0, max = list.Count; i < max; i++)
        {
            itemDic.Remove(list[i]);
        }

        UpdateUI();
    }

    /// <summary>
    /// Asks before closing while goods remain, since Hide discards them; Cancel passes null and
    /// leaves the window open.
    /// </summary>
    private void BackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        if (itemDic.Count > 0)
        {
            Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(
                Singleton<Localization>.Instance.GetString("tip_give_up_things"),
                Singleton<Localization>.Instance.GetString("btn_ok")
                , Singleton<Localization>.Instance.GetString("btn_cancel")
                , () => { Hide(); }, null);
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Only a finished ad grants max of the item; a failed or skipped ad shows a tip and leaves the
    /// trade open.
    /// </summary>
    private void Ads()
    {
        if (Singleton<UnityAdsSDK>.Instance.AdsIsReady())
        {
            Singleton<UnityAdsSDK>.Instance.ShowUnityAds(showResult =>
            {
                if (showResult == ShowResult.Finished)
                {
                    itemDic.Add(itemData.Id, max);

                    isDeal = true;
                    Singleton<GameManager>.Instance.PlayerData.tradeDic.Remove(tradeData.Id);
                    Singleton<UICtrl>.Instance.tradeList.UpdateUI();
                    UpdateUI();
                }
                else if (showResult == ShowResult.Failed)
                {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip(
                        Singleton<Localization>.Instance.GetString("tip_ads_failed"), 1.0f);
                }
                else if (showResult == ShowResult.Skipped)
                {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip(
                        Singleton<Localization>.Instance.GetString("tip_ads_skipped"), 1.0f);
                }
            });
        }
        else
        {
            Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("trade_ask_noads"),2f);
        }
    }

    /// <summary>
    /// Any result other than Fail counts as success and grants FloorToInt(max * imageAdMul) of the
    /// item.
    /// </summary>
    private void ImageAds()
    {
        Singleton<GadSDK>.Instance.ShowInterstitialAD((state) =>
        {
            if (state == EGadState.Fail)
            {
                Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("trade_ask_noimageads"), 2f);
            }
            else
            {
                itemDic.Add(itemData.Id, Mathf.FloorToInt(max * imageAdMul));

                isDeal = true;
                Singleton<GameManager>.Instance.PlayerData.tradeDic.Remove(tradeData.Id);
                Singleton<UICtrl>.Instance.tradeList.UpdateUI();
                UpdateUI();
            }
        });
    }
}
