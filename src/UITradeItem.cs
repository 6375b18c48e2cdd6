/*
 * One row of the trade list: it shows a trade's name, and a click opens the trade window for that
 * trade and plays a bell.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITradeItem : MonoBehaviour
{
    public Text nameText;
    public Button tradingBtn;
    public Text tradingBtnText;

    private TradeData tradeData;

    private void Start()
    {
        tradingBtnText.text = Singleton<Localization>.Instance.GetString("trading");

        tradingBtn.onClick.AddListener(() =>
        {
            Singleton<UICtrl>.Instance.trade.Show(tradeData.Id);
            Singleton<SoundManager>.Instance.PlayAudio("bell");
        });
    }

    private void Update()
    {
    }

    public void Init(TradeData _tradeData)
    {
        tradeData = _tradeData;
        nameText.text = tradeData.Name;

        // Ad trades move to the first sibling so they head the list.
        if (tradeData.Type.Equals("ad"))
        {
            transform.SetAsFirstSibling();
        }
    }
}
