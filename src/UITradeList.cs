/*
 * Lists the player's open trades from PlayerData.tradeDic, with one pooled UITradeItem row per
 * listed trade. UpdateUI grows the pool to the entry count, fills rows in dictionary order and
 * hides the rest. Hide only deactivates rows and keeps them for the next Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITradeList : MonoBehaviour
{
    public Text titleText;
    public Text noTradeTipText;
    public Button goHomeBtn;
    public Text goHomeBtnText;
    public Transform gridTsf;
    public GameObject uiTradeRoot;

    private List<UITradeItem> itemList = new List<UITradeItem>();

    private void Start()
    {
        titleText.text = Singleton<Localization>.Instance.GetString("trade_title");
        noTradeTipText.text = Singleton<Localization>.Instance.GetString("trade_no_tip");
        goHomeBtnText.text = Singleton<Localization>.Instance.GetString("back");

        goHomeBtn.onClick.AddListener(Hide);
    }

    public void Show()
    {
        uiTradeRoot.SetActive(true);
        UpdateUI();
        transform.SetAsLastSibling();
    }

    private void Hide()
    {
        uiTradeRoot.SetActive(false);

        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        Singleton<SoundManager>.Instance.PlayAudio("pick");
    }

    public void UpdateUI()
    {
        int tradeCount = Singleton<GameManager>.Instance.PlayerData.tradeDic.Count;
        // The tip uses the raw entry count, so entries skipped below don't make it show.
        noTradeTipText.gameObject.SetActive(tradeCount < 1);

        // The pool only grows, to one row per entry, which covers the most rows the loop below can
        // fill.
        if (itemList.Count < tradeCount)
        {
            for (int i = 0, max = tradeCount - itemList.Count; i < max; i++)
            {
                UITradeItem item = Singleton<UICtrl>.Instance.GetTradeItem();
                item.transform.parent = gridTsf;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                itemList.Add(item);
            }
        }

        int curIndex = 0;

        foreach (KeyValuePair<string, int> kv in Singleton<GameManager>.Instance.PlayerData.tradeDic)
        {
            // An entry with a count of zero or less, or an id with no trade data, gets no row and
            // does not advance curIndex.
            if (kv.Value <= 0)
            {
                continue;
            }

            TradeData tradeData = Singleton<DBManager>.Instance.GetTradeData(kv.Key);

            if (tradeData == null)
            {
                continue;
            }

            itemList[curIndex].Init(tradeData);
            itemList[curIndex].gameObject.SetActive(true);

            curIndex++;
        }

        // Rows from curIndex on, left over from a longer list or from skipped entries, are hidden.
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            if (i >= curIndex)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }
}
