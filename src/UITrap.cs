/*
 * Shows the player's trap slots in a top row and the buildable traps below, both drawn from pools
 * that only grow. SetTopItem takes the slot count from a science level, fills slots from
 * PlayerData.trapDataList and leaves the rest empty. It also records emptyCount, which UITrapItem
 * checks before placing a trap. SetItem shows each trap from DBManager whose science is "0" or
 * already researched. Hide hides all rows and passes the building the red-point state found by the
 * last SetTopItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITrap : MonoBehaviour
{
    public Text trapTipText;
    public Transform topGrid;
    public Text typeTitleText;
    public Text requireTitleText;
    public Text rateTitleText;
    public Text getTitleText;
    public Transform gridTsf;
    public GameObject uiTrapRoot;
    public Button backBtn;

    private int maxSize;
    /// <summary>
    /// Free trap slots, maxSize minus the traps placed; only SetTopItem updates it.
    /// </summary>
    private int emptyCount;
    /// <summary>
    /// True when the top slot of any placed trap reports true from Init.
    /// </summary>
    private bool redPoint;
    private List<UITrapItem> trapItemList = new List<UITrapItem>();
    private List<UITrapTopItem> trapItemTopList = new List<UITrapTopItem>();

    public int EmptyCount
    {
        get { return emptyCount; }
    }

    private void Start()
    {
        backBtn.onClick.AddListener(Hide);
    }

    public void Show()
    {
        trapTipText.text = Singleton<Localization>.Instance.GetString("trap_tip");
        SetTitleText();
        UpdateUI();
        uiTrapRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    private void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        uiTrapRoot.SetActive(false);

        int count = trapItemTopList.Count;

        for (int i = 0; i < count; i++)
        {
            trapItemTopList[i].gameObject.SetActive(false);
        }

        count = trapItemList.Count;

        for (int i = 0; i < count; i++)
        {
            trapItemList[i].gameObject.SetActive(false);
        }

        Singleton<UICtrl>.Instance.building.ShowRedPoint("trap", redPoint);
    }

    public void UpdateUI()
    {
        SetTopItem();
        SetItem();
    }

    private void SetTopItem()
    {
        redPoint = false;
        int count = Singleton<GameManager>.Instance.PlayerData.trapDataList.Count;
        // Two base slots plus one per trapSizeBonus level: level 1 gives 3 slots, and with 2 traps
        // placed emptyCount is 1.
        maxSize = 2 + Singleton<GameManager>.Instance.GetScienceLevel("trapSizeBonus");
        emptyCount = maxSize - count;

        if (maxSize > trapItemTopList.Count)
        {
            for (int i = 0, addCount = maxSize - trapItemTopList.Count; i < addCount; i++)
            {
                trapItemTopList.Add(GetTrapTopItem());
            }
        }

        for (int i = 0; i < maxSize; i++)
        {
            if (i < count)
            {
                if (trapItemTopList[i].Init(Singleton<GameManager>.Instance.PlayerData.trapDataList[i].hKey,
                    Singleton<GameManager>.Instance.PlayerData.trapDataList[i].hValue, i))
                {
                    redPoint = true;
                }
            }
            else
            {
                // Slots past the placed traps get an empty key and -1.
                trapItemTopList[i].Init(string.Empty, -1, i);
            }

            trapItemTopList[i].gameObject.SetActive(true);
        }
    }

    private void SetTitleText()
    {
        typeTitleText.text = Singleton<Localization>.Instance.GetString("trap");
        requireTitleText.text = Singleton<Localization>.Instance.GetString("require");
        rateTitleText.text = Singleton<Localization>.Instance.GetString("trap_rate");
        getTitleText.text = Singleton<Localization>.Instance.GetString("get");
    }

    private void SetItem()
    {
        TrapData[] arr = Singleton<DBManager>.Instance.GetTrapDataArray();
        int max = arr.Length;

        if (max > trapItemList.Count)
        {
            for (int i = 0, addCount = max - trapItemList.Count; i < addCount; i++)
            {
                trapItemList.Add(GetTrapItem());
            }
        }

        for (int i = 0; i < max; i++)
        {
            // A Science of "0" needs no research; other traps stay hidden until their science is
            // in scienceList. Row i matches array entry i.
            if(!arr[i].Science.Equals("0") && !Singleton<GameManager>.Instance.PlayerData.scienceList.Contains(arr[i].Science))
            {
                trapItemList[i].gameObject.SetActive(false);
            }
            else
            {
                trapItemList[i].Init(arr[i]);
                trapItemList[i].gameObject.SetActive(true);
            }
        }
    }

    private UITrapItem GetTrapItem()
    {
        UITrapItem item = Singleton<UICtrl>.Instance.GetTrapItem();
        // Setting the parent keeps the world transform, so local scale and position are reset to
        // fit the grid.
        item.transform.parent = gridTsf;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    private UITrapTopItem GetTrapTopItem()
    {
        UITrapTopItem item = Singleton<UICtrl>.Instance.GetTrapTopItem();
        item.transform.parent = topGrid;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }
}
