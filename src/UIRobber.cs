/*
 * Shows the report after a robbery: Show lists what robberData recorded as stolen, empties that
 * record and offers one traces item in a reward grid. The grid, GetAll, AddItem and RemoveItem
 * work as in the quest panel, with cells marked as belonging to the robber panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRobber:MonoBehaviour
{
    public Text dialogText;
    public Button takeItBtn;
    public Text takeItBtnText;
    public Button getAllBtn;
    public Text getAllText;
    public Transform itemGridTsf;
    public GameObject uiRobberRoot;
    /// <summary>
    /// Pending items. Hide leaves them untouched, so uncollected items remain on the next Show and
    /// the new traces is added to them: one leftover traces becomes 2.
    /// </summary>
    private readonly Dictionary<string,int> itemDic = new Dictionary<string, int>();
    private readonly List<UIItem> itemList = new List<UIItem>();
    private int curItemIndex;
    
    void Start () 
    {
        takeItBtnText.text = Singleton<Localization>.Instance.GetString("take_it");
        getAllText.text = Singleton<Localization>.Instance.GetString("getall");

        BtnEvent();
    }
    
    private void BtnEvent()
    {
        getAllBtn.onClick.AddListener(GetAll);
        // Take it only closes the panel; items not collected stay pending.
        takeItBtn.onClick.AddListener(Hide);
    }

    public bool IsShow()
    {
        return uiRobberRoot.activeSelf;
    }

    public void Show()
    {
        string itemStr = string.Empty;
        foreach (var data in Singleton<GameManager>.Instance.PlayerData.robberData.stoledDic)
        {
            // Ids without item data are left out; each listed entry reads name:count followed by a
            // space.
            var item = Singleton<DBManager>.Instance.GetItemData(data.Key);
            if (item != null)
            {
                itemStr += string.Format("{0}:{1} ",item.Name,data.Value);
            }
        }
        
        dialogText.text = string.Format(Singleton<Localization>.Instance.GetString("robber_tip"), itemStr);
        
        uiRobberRoot.SetActive(true);
        transform.SetAsLastSibling();
        
        // Cleared after being shown, so a later Show lists only newer thefts.
        Singleton<GameManager>.Instance.PlayerData.robberData.stoledDic.Clear();
        AddItem("traces",1);
        UpdateItem();
    }

    private void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        uiRobberRoot.SetActive(false);
    }

    /// <summary>
    /// Only items the bag accepts are removed, and only after enumeration ends.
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
        UpdateItem();
    }
    
    public void AddItem(string id,int amount)
    {
        // An empty id is logged yet still stored; UpdateItem later skips it.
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
        
        UpdateItem();
    }
    
    public void RemoveItem(string id,int amount)
    {
        // Throws if the id is not pending; the entry is dropped once its amount falls below 1.
        itemDic[id] -= amount;
        
        if (itemDic[id] < 1)
        {
            itemDic.Remove(id);
        }
        UpdateItem();
    }
    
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
    
    /// <summary>
    /// Pooled-cell drawing as in the quest panel, ending with one empty cell and hiding unused
    /// ones.
    /// </summary>
    private void UpdateItem()
    {
        curItemIndex = 0;
        
        itemGridTsf.gameObject.SetActive(true);
        
        foreach (var data in itemDic)
        {
            if (string.IsNullOrEmpty(data.Key))
            {
                Debug.LogError("itemdic 有空key存在" + data.Key + data.Value);
                continue;
            }
            
            GetUIItem().Init(data.Key, data.Value, ItemBelong.Robber);

            curItemIndex++;
        }
        
        GetUIItem().Init(string.Empty , 0, ItemBelong.Robber, true);
        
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
}
