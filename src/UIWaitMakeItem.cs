/*
 * Shows one alco or farm recipe row in the wait-make panel and starts a batch when its button is
 * pressed. Init stores the recipe id and building type, then fills the row. Filling also caches
 * the require string, timeneed and whether the bag meets the requirement. SetItem uses these to
 * pay the items and time, then adds a new entry with progress 0 to the player's alco or crop list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIWaitMakeItem : MonoBehaviour {

    public Text nameText;
    public Text requireText;
    public Text timeText;
    public Text getText;
    public Button setBtn;
    /// <summary>
    /// Set by GetRequireItemDesc each time the row is filled. noConformStr holds the tip that is
    /// shown when conform is false.
    /// </summary>
    bool conform;
    int id;
    string buildingType;
    string require;
    float timeNeed;
    string noConformStr = string.Empty;

    void Start () {
        setBtn.onClick.AddListener(SetItem);
    }

    void Update () {
	
	}

    public void Init(int _id, string _buildingType) {
        id = _id;
        buildingType = _buildingType;
        UpdateItem();
    }

    void UpdateItem() {
        if (buildingType.Equals("alco")) {
            SetAlcoItem();
        }
        else if (buildingType.Equals("farm")) {
            SetCropItem();
        }
    }

    void SetAlcoItem() {
        int level = Singleton<GameManager>.Instance.GetSkillLevel("alco");
        SkillData skill = Singleton<DBManager>.Instance.GetSkillData("alco");
        AlcoData alco = Singleton<DBManager>.Instance.GetAlcoData(id.ToString());
        nameText.text = alco.Desc;
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(alco.Require, false, false, out conform, out noConformStr, false);
        timeText.text = alco.Timemax.ToString();

        ItemData item = Singleton<DBManager>.Instance.GetItemData(alco.Itemget);
        // Output grows with skill level. With Itemamount 2, level 3 and Buff 0.25, the count is
        // CeilToInt(2 * 1.75) = CeilToInt(3.5) = 4.
        getText.text = string.Format("{0}:{1}", item.Name, Mathf.CeilToInt(alco.Itemamount * (level * skill.Buff + 1)));
        require = alco.Require;
        timeNeed = alco.Timeneed;
    }

    void SetCropItem() {
        int level = Singleton<GameManager>.Instance.GetSkillLevel("farm");
        SkillData skill = Singleton<DBManager>.Instance.GetSkillData("farm");
        CropData crop = Singleton<DBManager>.Instance.GetCropData(id.ToString());
        nameText.text = crop.Desc;
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(crop.Require, false, false, out conform, out noConformStr, false);
        timeText.text = crop.Timemax.ToString();

        ItemData item = Singleton<DBManager>.Instance.GetItemData(crop.Itemget);
        getText.text = string.Format("{0}:{1}", item.Name, Mathf.CeilToInt(crop.Itemamount * (level * skill.Buff + 1)));
        require = crop.Require;
        timeNeed = crop.Timeneed;
    }

    void SetItem() {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1);
        // Checked again here, as the bag may have changed since the row was filled.
        UpdateItem();
        if (!conform) {
            Singleton<GlobalFunction>.Instance.ShowTip(noConformStr);
            return;
        }
        // When every slot is full, nothing is paid. EmptyCount comes from the panel's last
        // SetTopItem.
        if (Singleton<UICtrl>.Instance.waitMake.EmptyCount < 1) {
            return;
        }
        List<KeyValuePair<string, int>> kvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(require);
        int size = kvList.Count;
        // Items are spent one parsed (key, count) pair at a time. Time is spent next, and only
        // then is the new entry added with progress 0.
        for (int i = 0; i < size; i++) {
            Singleton<GameManager>.Instance.UseItem(kvList[i].Key, kvList[i].Value);
        }
        Singleton<GameManager>.Instance.UseTime(timeNeed);

        if (buildingType.Equals("alco")) {
            Singleton<GameManager>.Instance.PlayerData.alcoDataList.Add(new HKeyValue<string, int>(id.ToString(), 0));
        }
        else if(buildingType.Equals("farm")){
            Singleton<GameManager>.Instance.PlayerData.cropDataList.Add(new HKeyValue<string, int>(id.ToString(), 0));
        }
        // Rebuilding the panel refreshes the slots, EmptyCount and every recipe row's conform
        // state.
        Singleton<UICtrl>.Instance.waitMake.UpdateUI();
    }
}
