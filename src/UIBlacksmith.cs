/*
 * Runs the blacksmith dialog, where the player places a weapon in one slot and repairs it by
 * watching an ad. Show resets the slot and the dialog, and UpdateWeaponItem fills the slot. The
 * action button removes the weapon's entry from PlayerData.durableDic once the ad finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIBlacksmith : MonoBehaviour {
    public Text nameText;
    public Text dialogText;
    public UIItem uiItem;
    public Button actionBtn;
    public Text actionBtnText;
    public Button backBtn;
    public Text backBtnText;
    public GameObject uiBlacksmithRoot;

    /// <summary>
    /// The accepted weapon in the slot; ResetWeaponItem clears it.
    /// </summary>
    private string weaponId;


    public bool IsShow()
    {
        // Visibility follows the root object's own active flag, not this component's.
        return uiBlacksmithRoot.activeSelf;
    }

    void Start()
    {
        backBtnText.text = Localization.Instance.GetString("back");
        actionBtnText.text = Localization.Instance.GetString("btn_repair");
        BtnEvent();
    }

    void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        actionBtn.onClick.AddListener(ActBtnPress);
    }

    public void Show(){
        uiBlacksmithRoot.gameObject.SetActive(true);
        ShowNormal();
        transform.SetAsLastSibling();
    }

    void Hide()
    {
        uiBlacksmithRoot.gameObject.SetActive(false);
    }

    void ShowNormal(){
        MissionData missionData = DBManager.Instance.GetMissionData("blacksmith");
        nameText.text = Localization.Instance.GetFormatString("quest_name",missionData.Name);
        // This text is replaced below by a dialog chosen on whether makeTable is among the built
        // buildings.
        dialogText.text = Localization.Instance.GetString("pastor_dialog_1");

        ResetWeaponItem();

        if (GameManager.Instance.PlayerData.buildingUpdateDic.ContainsKey("makeTable")){
            dialogText.text = Localization.Instance.GetString("blacksmith_dialog_1_2") + Localization.Instance.GetString("blacksmith_dialog_1_ad");
        }else {
            dialogText.text = Localization.Instance.GetString("blacksmith_dialog_1_1") + Localization.Instance.GetString("blacksmith_dialog_1_ad");
        }
    }

    void ResetWeaponItem(){
        weaponId = string.Empty;
        // Empty slot: no id, zero amount and the last flag true, as for empty box slots.
        uiItem.Init(string.Empty, 0, ItemBelong.Blacksmith, true);     
    }

    /// <summary>
    /// Accepts only items of type weapon whose Weapontype is not magic. Other known items leave the
    /// slot unchanged and show a tip, while an unknown id empties the slot.
    /// </summary>
    public void UpdateWeaponItem(string _weaponId, int amount){
        ItemData itemData  = DBManager.Instance.GetItemData(_weaponId);
        if (itemData != null){
            if (itemData.Type.Equals("weapon")&&!itemData.Weapontype.Equals("magic"))
            {
                weaponId = _weaponId;
                uiItem.Init(weaponId, amount, ItemBelong.Blacksmith, false);
            }
            else
            {
                GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("blacksmith_weapon_tip"), 1);
            }
        }else{
            ResetWeaponItem();
        }
    }

    void ActBtnPress(){

        // Repair needs a placed weapon that has an entry in durableDic; otherwise only a tip is
        // shown and no ad plays.
        if (!string.IsNullOrEmpty(weaponId) && GameManager.Instance.PlayerData.durableDic.ContainsKey(weaponId)){
            UnityAdsSDK.Instance.ShowUnityAds( showResult => {
                // Only a finished ad removes the durability entry, refreshes the bag through
                // Event_UpdateBag and empties the slot; a failed or skipped ad keeps the weapon in
                // place and shows a tip.
                if (showResult == ShowResult.Finished){
                    GameManager.Instance.PlayerData.durableDic.Remove(weaponId);
                    EventManager.Instance.PushEvent("Event_UpdateBag", null);
                    ResetWeaponItem();
                    GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("pastor_weapon_finish"), 1);
                }else if (showResult == ShowResult.Failed){
                    GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("tip_ads_failed"), 1);
                }else if (showResult == ShowResult.Skipped){
                    GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("tip_ads_skipped"), 1);
                }
            });
        }else{
            GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("pastor_weapon_cannot_repair"), 1);
        }
    }

    void BackBtnPress()
    {
        Hide();
    }
}
