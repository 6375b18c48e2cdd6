/*
 * Drives the cooker panel, which has two material slots, a finished-product slot, a batch count
 * and an upgrade section. Slot contents live in PlayerData.cookerData, where a key of "0" marks an
 * empty slot. Show resets the count to 1. UpdateUI then reads the cooker level, makes sure the
 * three slot views exist and fills them, refreshes the upgrade section, and asks
 * JudgeCookerCondition whether the two materials form a recipe. Cooker moves the chosen count out
 * of both materials into the finished slot and spends time scaled by the level. Upgrade spends the
 * items the next level needs, raises the level and refreshes once that time is used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICooker : MonoBehaviour
{
    public Text tipText;

    public Transform material1Root;
    public Transform material2Root;
    public Transform finishedRoot;

    public GameObject cookerRoot;

    public Text nameText;
    public Text descText;
    public Text countText;
    public Text timeText;
    public Button cookerBtn;
    public Text cookerBtnText;
    public Button incBtn;
    public Button decBtn;

    /// <summary>
    /// The smaller of the two material amounts, recomputed on every UpdateCooker. It is the upper
    /// bound for cookerCount.
    /// </summary>
    private int maxCookerCount;
    /// <summary>
    /// The number of batches to cook. It is reset to 1 by Show and clamped by UpdateCooker after
    /// every change.
    /// </summary>
    private int cookerCount;
    /// <summary>
    /// Holds the recipe found by the latest successful CheckCanCooker. It is left as it was when no
    /// recipe matches, but the cooking section is hidden in that case.
    /// </summary>
    private CookData curCookData;

    /// <summary>
    /// Read from GameManager at the start of UpdateUI. It selects the next upgrade row and scales
    /// the cooking time.
    /// </summary>
    private int cookerLevel;
    public Text upgradeNameText;
    public Text upgradeRequireText;
    public Text upgradeDescText;
    public Button upgradeBtn;
    public GameObject upgradeRoot;
    List<KeyValuePair<string, int>> upgradeKvList=new List<KeyValuePair<string, int>>();
    /// <summary>
    /// Set false when no next level exists, so Upgrade then only shows the tip.
    /// </summary>
    bool upgradeConform;

    string noConformStr;

    public GameObject uiCookerRoot;

    /// <summary>
    /// The data row for the level after cookerLevel, or null when there is none. Upgrade reads its
    /// Require and Timeneed.
    /// </summary>
    BuildingUpdateData buildingUpdateData;


    /// <summary>
    /// Slot views are fetched from the UICtrl pool once, in CheckUIItem, and reused on every
    /// refresh.
    /// </summary>
    UIItem material1Item;
    UIItem material2Item;
    UIItem finishedItem;

    public Button backBtn;

    // Use this for initialization
    void Start()
    {
        // Listeners are attached once here. Show and UpdateUI can run many times without adding
        // more.
        BtnEvent();
    }

    private void BtnEvent()
    {
        backBtn.onClick.AddListener(Hide);

        upgradeBtn.onClick.AddListener(Upgrade);

        incBtn.onClick.AddListener(IncBtnPress);

        decBtn.onClick.AddListener(DecBtnPress);

        cookerBtn.onClick.AddListener(Cooker);

    }

    public void Show()
    {
        tipText.text = Singleton<Localization>.Instance.GetString("cooker_tip");
        cookerBtnText.text = Singleton<Localization>.Instance.GetString("cooker_btn");

        cookerCount = 1;

        UpdateUI();

        uiCookerRoot.gameObject.SetActive(true);
        // Moving the panel to last sibling draws it above the other panels under the same parent.
        transform.SetAsLastSibling();
    }

    private void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        uiCookerRoot.gameObject.SetActive(false);
    }

    public bool IsShow()
    {
        return uiCookerRoot.activeSelf;
    }



    /// <summary>
    /// The level is read first because UpdateUpgrade and UpdateCooker depend on it. CheckUIItem
    /// must run before SetItem, because SetItem calls Init on the three views.
    /// </summary>
    public void UpdateUI()
    {
        cookerLevel = Singleton<GameManager>.Instance.GetBuindingLevel("cooker");
        CheckUIItem();
        SetItem();
        UpdateUpgrade();
        CheckCanCooker();
    }

    private void CheckUIItem()
    {
        if (null == material1Item)
        {
            material1Item = Singleton<UICtrl>.Instance.GetUIItem();
            material1Item.gameObject.SetActive(true);
            // Whichever way the parent is set, local scale and position are reset right after, so
            // the view sits at the root's origin.
            material1Item.transform.parent = material1Root;
            material1Item.transform.localScale = Vector3.one;
            material1Item.transform.localPosition = Vector3.zero;
        }

        if (null == material2Item)
        {
            material2Item = Singleton<UICtrl>.Instance.GetUIItem();
            material2Item.gameObject.SetActive(true);
            material2Item.transform.SetParent(material2Root);
            material2Item.transform.localScale = Vector3.one;
            material2Item.transform.localPosition = Vector3.zero;
        }

        if (null == finishedItem)
        {
            finishedItem = Singleton<UICtrl>.Instance.GetUIItem();
            finishedItem.gameObject.SetActive(true);
            finishedItem.transform.SetParent(finishedRoot);
            finishedItem.transform.localScale = Vector3.one;
            finishedItem.transform.localPosition = Vector3.zero;
        }
    }

    private void SetItem()
    {
        CookerData cookerData = Singleton<GameManager>.Instance.PlayerData.cookerData;

        //材料1、材料2、产品
        if (!cookerData.material1KV.hKey.Equals("0"))
        {
            material1Item.Init(cookerData.material1KV.hKey, cookerData.material1KV.hValue, ItemBelong.Cooker_Material1);
        }
        else
        {
            material1Item.Init(string.Empty, 0, ItemBelong.Other,true);
        }

        if (!cookerData.material2KV.hKey.Equals("0"))
        {
            material2Item.Init(cookerData.material2KV.hKey, cookerData.material2KV.hValue, ItemBelong.Cooker_Material2);
        }
        else
        {
            material2Item.Init(string.Empty, 0, ItemBelong.Other, true);
        }

        if (!cookerData.finishKV.hKey.Equals("0"))
        {
            finishedItem.Init(cookerData.finishKV.hKey, cookerData.finishKV.hValue, ItemBelong.Cooker_Finished);
        }
        else
        {
            finishedItem.Init(string.Empty, 0, ItemBelong.Other, true);
        }
    }

    private void CheckCanCooker()
    {
        string material1 = Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hKey;
        string material2 = Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hKey;
        // A null result means the two materials form no recipe, and the cooking section is hidden.
        CookData cookData= Singleton<GlobalFunction>.Instance.JudgeCookerCondition(material1, material2);
        if (cookData != null)
        {
            curCookData = cookData;
            UpdateCooker();
            cookerRoot.SetActive(true);
        }
        else
        {
            cookerRoot.SetActive(false);
        }
    }

    private void UpdateCooker()
    {
        if (curCookData != null)
        {
            int material1Count=Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hValue;
            int material2Count = Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hValue;
            //取较小值
            if (material1Count > material2Count)
                maxCookerCount=material2Count;
            else
                maxCookerCount=material1Count;

            //检查cooker的数量
            if (cookerCount > maxCookerCount)
            {
                cookerCount = maxCookerCount;
            }
            else if (cookerCount < 1)
            {
                cookerCount = 1;
            }

            ItemData itemData = DBManager.Instance.GetItemData(curCookData.Itemid);
            nameText.text = itemData.Name;
            descText.text = itemData.Desc;
            countText.text = cookerCount.ToString();
            //制作时间
            timeText.text = string.Format("{0}:{1:0.#}", Singleton<Localization>.Instance.GetString("requiretime"), cookerCount * UConst.Cooker_Time_Need *Mathf.Pow(UConst.COOK_SPEED_MUL,cookerLevel));
        }
    }

    private void UpdateUpgrade()
    {
        // The data is looked up at level+1. A null result means no further upgrade exists, and the
        // section is hidden.
        buildingUpdateData = DBManager.Instance.GetBuildingUpdateData("cooker", cookerLevel + 1);
        if (buildingUpdateData != null)
        {
            upgradeNameText.text = buildingUpdateData.Name;
            upgradeDescText.text = buildingUpdateData.Desc;
            upgradeKvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingUpdateData.Require);
            // This call fills upgradeConform and noConformStr, which Upgrade uses later.
            upgradeRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(buildingUpdateData.Require,false,false,out upgradeConform,out noConformStr,true);
            upgradeRoot.gameObject.SetActive(true);
        }
        else
        {
            upgradeConform = false;
            upgradeRoot.gameObject.SetActive(false);
        }
    }

    private void IncBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        // The count can pass its bounds here. UpdateCooker clamps it back before it is shown.
        cookerCount++;
        UpdateCooker();
    }

    private void DecBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        cookerCount--;
        UpdateCooker();
    }

    private void Cooker()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");
        // Cooking only goes ahead if the finished slot is empty or already holds the same item.
        // Otherwise the click only plays the sound.
        if (Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hKey.Equals("0") || Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hKey.Equals(curCookData.Itemid))
        {
            Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hKey = curCookData.Itemid;
            Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hValue += cookerCount;

            // Both materials drop by the same count, because one batch uses one of each.
            Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hValue -= cookerCount;
            Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hValue -= cookerCount;

            // A slot whose amount falls below 1 has its key set to "0", which SetItem and
            // CheckCanCooker read as empty. The amount itself is left as it is.
            if (Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hValue < 1)
            {
                Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hKey = "0";
            }

            if (Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hValue < 1)
            {
                Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hKey = "0";
            }
            ///消耗时间
            Singleton<GameManager>.Instance.UseTime(cookerCount * UConst.Cooker_Time_Need * Mathf.Pow(UConst.COOK_SPEED_MUL, cookerLevel), null, Singleton<Localization>.Instance.GetString("cooker_btn"));
            // Here the UI refreshes right away, because UseTime is given no callback.
            UpdateUI();
        }
    }

    private void Upgrade()
    {
        if (upgradeConform)
        {
         //   消耗物品，升级
            List<KeyValuePair<string, int>> materialList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingUpdateData.Require);
            int length = materialList.Count;
            for (int i = 0; i < length; i++)
            {
                Singleton<GameManager>.Instance.UseItem(materialList[i].Key, materialList[i].Value, ItemUseSource.BagAndBox);
            }
            Singleton<GameManager>.Instance.AddBuildingLevel("cooker");

            Singleton<GameManager>.Instance.InitBigBoxSize();

            if (buildingUpdateData.Timeneed > 2)
            {
                Singleton<SoundManager>.Instance.PlayAudio("build");
            }
            // Here UpdateUI runs as the UseTime callback, so the panel refreshes once the upgrade
            // time has been used.
            Singleton<GameManager>.Instance.UseTime(buildingUpdateData.Timeneed,()=> { UpdateUI();
            }, Singleton<Localization>.Instance.GetString("time_upgrade"));
        }
        else
        {
            Singleton<GlobalFunction>.Instance.ShowTip(noConformStr,1);
        }
    }
}
