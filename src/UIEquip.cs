/*
 * Shows the player's five equipment slots. Show takes one pooled UIItem per slot type from UICtrl,
 * parents it under that slot's root, and records it by type in itemDic and itemList. UpdateUI then
 * fills each entry from PlayerData.equipDic, or builds it empty when nothing is equipped. UpdateUI
 * depends on Show having run first, because it indexes itemDic by slot type. The back button hides
 * the panel and recycles the entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 装备界面
/// </summary>
public class UIEquip : MonoBehaviour {

    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button backBtn;
    /// <summary>
    /// 返回按钮文本
    /// </summary>
    public Text backBtnText;

    /// <summary>
    /// 头格子节点
    /// </summary>
    public Transform headRoot;
    /// <summary>
    /// 脖子格子节点
    /// </summary>
    public Transform neckRoot;
    /// <summary>
    /// 身体格子节点
    /// </summary>
    public Transform bodyRoot;
    /// <summary>
    /// 手格子节点
    /// </summary>
    public Transform handRoot;
    /// <summary>
    /// 脚格子节点
    /// </summary>
    public Transform footRoot;

    /// <summary>
    /// 头标题
    /// </summary>
    public Text headTitleText;
    /// <summary>
    /// 脖子标题
    /// </summary>
    public Text neckTitleText;
    /// <summary>
    /// 身体标题
    /// </summary>
    public Text bodyTitleText;
    /// <summary>
    /// 手标题
    /// </summary>
    public Text handTitleText;
    /// <summary>
    /// 脚标题
    /// </summary>
    public Text footTitleText;

    /// <summary>
    /// 物品个数
    /// </summary>
    const int ItemCount = 5;

    /// <summary>
    /// 自身
    /// </summary>
    public GameObject uiEquipRoot;

    /// <summary>
    /// 物品UI
    /// </summary>
    List<UIItem> itemList = new List<UIItem>();

    /// <summary>
    /// 装备类型对应的物品实例
    /// </summary>
    Dictionary<string, UIItem> itemDic = new Dictionary<string, UIItem>();

    void Start() {
        //文本国际化
        headTitleText.text = Singleton<Localization>.Instance.GetString("equip_head");
        neckTitleText.text = Singleton<Localization>.Instance.GetString("equip_neck");
        bodyTitleText.text = Singleton<Localization>.Instance.GetString("equip_body");
        handTitleText.text = Singleton<Localization>.Instance.GetString("equip_hand");
        footTitleText.text = Singleton<Localization>.Instance.GetString("equip_foot");
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");

        // The back button is the only way out that this class wires up.
        backBtn.onClick.AddListener(Hide);
    }

    /// <summary>
    /// 是否已显示
    /// </summary>
    /// <returns></returns>
    public bool IsShow() {
        return uiEquipRoot.activeSelf;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show() {
        // Cleared first because Dictionary.Add in GetItem throws on a slot type that is already
        // present.
        itemDic.Clear();

        GetItem("body");
        GetItem("neck");
        GetItem("head");
        GetItem("foot");
        GetItem("hand");

        UpdateUI();
        uiEquipRoot.gameObject.SetActive(true);

        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    void Hide() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        // Entries are recycled here but itemDic is left as it is; the next Show clears it before
        // adding new ones.
        uiEquipRoot.gameObject.SetActive(false);
        var count = itemList.Count;
        for (var i = 0; i < count; i++) {
            Singleton<UICtrl>.Instance.Recycle(itemList[i].gameObject);
        }

        itemList.Clear();
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI() {
        UpdateItem("body");
        UpdateItem("neck");
        UpdateItem("head");
        UpdateItem("foot");
        UpdateItem("hand");
    }

    /// <summary>
    /// 初始化装备
    /// </summary>
    void UpdateItem(string equipType) {
        HKeyValue<string, int> obj;
        // An equipped slot shows the stored item id and amount.
        if (Singleton<GameManager>.Instance.PlayerData.equipDic.TryGetValue(equipType, out obj)) {
            itemDic[equipType].Init(obj.hKey, obj.hValue, ItemBelong.Equip);
        }
        else {
            // An empty slot still gets an entry, built with an empty id and the extra flag.
            itemDic[equipType].Init(string.Empty, 0, ItemBelong.Equip, true);
        }
    }

    UIItem GetItem(string equipType) {
        var obj = Singleton<UICtrl>.Instance.GetUIItem();

        // A type outside these five cases leaves the entry under whatever parent UICtrl gave it.
        switch (equipType) {
            case "body":
                obj.transform.SetParent(bodyRoot);
                break;
            case "foot":
                obj.transform.SetParent(footRoot);
                break;
            case "hand":
                obj.transform.SetParent(handRoot);
                break;
            case "head":
                obj.transform.SetParent(headRoot);
                break;
            case "neck":
                obj.transform.SetParent(neckRoot);
                break;
        }

        // Scale and position are reset so the entry sits centred in its slot root.
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        itemDic.Add(equipType, obj);
        itemList.Add(obj);
        return obj;
    }
}
