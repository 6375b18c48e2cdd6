/*
 * Runs the well panel. It shows the well's level, its daily output and the stored water, or a tip
 * in winter, and it offers the next well upgrade. UpdateUpgrade caches the next level's row, its
 * parsed require pairs and the conform flag. Upgrade relies on these to spend items, raise the
 * level and spend time, and it redraws the panel in the UseTime callback. Hide tells the building
 * screen to refresh the well's name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIWell : MonoBehaviour {

    public Button backBtn;
    public Text seasonTipText;

    public Text wellLevelText;

    public Text dayProductionText;
    public RectTransform itemRoot;

    public GameObject wellRoot;
    public GameObject uiWellRoot;

    //升级图标
    public Text upgradeNameText;
    public Text upgradeRequireText;
    public Text upgradeDescText;
    public Button upgradeBtn;
    public GameObject upgradeRoot;

    List<KeyValuePair<string, int>> kvList;
    /// <summary>
    /// Set by GetRequireItemDesc in UpdateUpgrade, and false until UpdateUpgrade first finds an
    /// upgrade row.
    /// </summary>
    bool conform;

    BuildingUpdateData buildingUpdateData;
    UIItem waterItem;
    string noConformStr = string.Empty;

    void Start () {
        BtnEvent();
    }

    void BtnEvent() {
        backBtn.onClick.AddListener(Hide);
        upgradeBtn.onClick.AddListener(Upgrade);
    }

    public void Show() {
        uiWellRoot.SetActive(true);
        UpdateWell();
        UpdateUpgrade();
        transform.SetAsLastSibling();
    }

    void Hide() {
        uiWellRoot.SetActive(false);
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1);
        Singleton<UICtrl>.Instance.building.UpdateWellName();
    }

    void UpdateWell() {
        if (Singleton<GameManager>.Instance.curSeason.Equals("winter")) {
            seasonTipText.text = Singleton<Localization>.Instance.GetString("well_winter_tip");
            wellRoot.SetActive(false);
            seasonTipText.gameObject.SetActive(true);
        }
        else {
            wellRoot.SetActive(true);
            seasonTipText.gameObject.SetActive(false);
            int level = Singleton<GameManager>.Instance.GetBuindingLevel("well");
            wellLevelText.text = string.Format(Singleton<Localization>.Instance.GetString("well_level"), level);
            // Daily output is (3 + well level) * (1 + manage skill level). For example, level 2
            // with manage level 1 gives 5 * 2 = 10.
            dayProductionText.text = string.Format(Singleton<Localization>.Instance.GetString("well_day_prodection"),
                (3 + level) * (1 + Singleton<GameManager>.Instance.GetSkillLevel("manage")));

            // The water icon is fetched from UICtrl once and reused on later openings.
            if (waterItem == null) {
                waterItem = Singleton<UICtrl>.Instance.GetUIItem();
                waterItem.gameObject.transform.parent = itemRoot.transform;
                waterItem.transform.localPosition = Vector3.zero;
                waterItem.transform.localScale = Vector3.one;
                waterItem.gameObject.SetActive(true);
            }

            int amount = Singleton<GameManager>.Instance.PlayerData.wellWaterAmount;
            // When no water is stored, the icon gets an empty id and 0 instead of the water item.
            if (amount > 0) {
                waterItem.Init("water", amount, ItemBelong.Well, false);
            }else {
                waterItem.Init(string.Empty, 0, ItemBelong.Well, true);
            }
        }
    }

    void UpdateUpgrade() {
        int level = Singleton<GameManager>.Instance.GetBuindingLevel("well");
        // Looks up the row for the next level. kvList, conform and noConformStr are refreshed only
        // when that row exists.
        buildingUpdateData = Singleton<DBManager>.Instance.GetBuildingUpdateData("well", level + 1);

        if (buildingUpdateData == null) {
            //没有升级
            upgradeRoot.SetActive(false);
        }
        else {
            upgradeRoot.SetActive(true);
            upgradeNameText.text = buildingUpdateData.Name;
            upgradeRequireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(
                buildingUpdateData.Require, false, false, out conform, out noConformStr, true);
            upgradeDescText.text = buildingUpdateData.Desc;
            kvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingUpdateData.Require);
        }
    }

    void Upgrade() {
        if (conform) {
            int size = kvList.Count;
            for (int i = 0; i < size; i++) {
                Singleton<GameManager>.Instance.UseItem(kvList[i].Key, kvList[i].Value);
            }
            Singleton<GameManager>.Instance.AddBuildingLevel("well");
            // The build sound plays only for upgrades whose Timeneed is above 2.
            if (buildingUpdateData.Timeneed > 2) {
                Singleton<SoundManager>.Instance.PlayAudio("build", false, 1);
            }
            // The level is raised before UseTime runs. The panel is redrawn in the callback passed
            // to UseTime, so it then shows the new level and the next upgrade.
            Singleton<GameManager>.Instance.UseTime(buildingUpdateData.Timeneed, () => {
                 UpdateWell();
                 UpdateUpgrade();
            },Singleton<Localization>.Instance.GetString("time_upgrade"));
        }
        else {
            Singleton<GlobalFunction>.Instance.ShowTip(noConformStr);
        }
    }

}
