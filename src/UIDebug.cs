/*
 * Debug panel that adds items by id or name and advances the day through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebug : MonoBehaviour
{
    public Button backBtn;
    public Button addDay;
    public Button addItem;

    public InputField itemIdInput;
    public InputField amountInput;

    public GameObject uiDebugRoot;

	// Use this for initialization
	void Start ()
    {
        addDay.onClick.AddListener(AddDay);
        backBtn.onClick.AddListener(Hide);
        addItem.onClick.AddListener(AddItem);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void AddItem()
    {
        string id = itemIdInput.text;
        // int.Parse throws on an empty or non-numeric amount, and then no item is added.
        int amount = int.Parse(amountInput.text);
        //先查id
        ItemData itemData = null;
        // The text is tried first as an item id and then as an item name. The first match adds the
        // item.
        itemData = DBManager.Instance.GetItemData(id);
        if (itemData != null)
        {
            Singleton<GameManager>.Instance.AddItem(id, amount,true);
            return;
        }

        itemData = DBManager.Instance.GetItemDataByName(id);
        if (itemData != null)
        {
            Singleton<GameManager>.Instance.AddItem(itemData.Id, amount, true);
            return;
        }

        Debug.LogError("请输入正确的id  " + id);
    }

    public void AddDay()
    {
        // The day is incremented before HandleDayOver is called, so it receives the new day
        // number.
        Singleton<GameManager>.Instance.day++;
        Singleton<GameManager>.Instance.HandleDayOver(Singleton<GameManager>.Instance.day);
    }

    public void Show()
    {
        uiDebugRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        uiDebugRoot.SetActive(false);
    }
}
