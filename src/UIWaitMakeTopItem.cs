/*
 * Shows one slot in the wait-make panel for a started alco or farm batch. Init stores the recipe
 * id, its progress value and the slot's index in the player's list, and returns whether the batch
 * is ready. UIWaitMake uses that result for its red point. Harvest gives the produced items and
 * removes that entry from the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWaitMakeTopItem : MonoBehaviour {

    public GameObject rootObj;
    public Text nameText;
    public GameObject barObj;
    public Image barImage;
    public Text getText;
    public Button getBtn;

    int index;
    string id;
    string buildingType;
    float time;
    bool canGet;
    string getItemId;
    int getItemCount;

    void Start () {
        getBtn.onClick.AddListener(Harvest);
    }

    public bool Init(string _id, int _time, string _buildingType, int _index) {
        id = _id;
        buildingType = _buildingType;
        time = _time;
        index = _index;
        // An empty id marks a free slot, so the content is hidden and the slot cannot be
        // harvested.
        if (string.IsNullOrEmpty(id)) {
            rootObj.SetActive(false);
            canGet = false;
        }
        else {
            SetMakeItem();
            rootObj.SetActive(true);
        }
        return canGet;
    }

    void SetMakeItem() {
        string name = string.Empty;
        int timeMax = 0;
        if (buildingType.Equals("alco")) {

            int level = Singleton<GameManager>.Instance.GetSkillLevel("alco");
            SkillData skill = Singleton<DBManager>.Instance.GetSkillData("alco");
            AlcoData alco = Singleton<DBManager>.Instance.GetAlcoData(id);
            name = alco.Desc;
            timeMax = alco.Timemax;
            getItemId = alco.Itemget;
            // Uses the same formula as the recipe row, CeilToInt(amount * (level * Buff + 1)), so
            // both show the same count for the same skill level.
            getItemCount = Mathf.CeilToInt(alco.Itemamount * (level * skill.Buff + 1));
        }
        else if (buildingType.Equals("farm")) {
            int level = Singleton<GameManager>.Instance.GetSkillLevel("farm");
            SkillData skill = Singleton<DBManager>.Instance.GetSkillData("farm");

            CropData crop = Singleton<DBManager>.Instance.GetCropData(id);
            name = crop.Desc;
            timeMax = crop.Timemax;
            getItemId = crop.Itemget;
            getItemCount = Mathf.CeilToInt(crop.Itemamount * (level * skill.Buff + 1));
        }
        nameText.text = name;

        // The batch is ready once progress reaches timemax. Otherwise the bar fills by the ratio;
        // for example, progress 3 of timemax 12 fills a quarter.
        if (time >= timeMax) {
            barObj.SetActive(false);
            getText.text = Singleton<Localization>.Instance.GetString("harvest");
            canGet = true;
        }
        else {
            canGet = false;
            barObj.SetActive(true);
            getText.text = string.Empty;
            barImage.fillAmount = time / (timeMax * 1f);
        }

    }

    void Harvest() {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1);
        if (!canGet) {
            Debug.Log("还不可以收获呢");
            return;
        }
        Debug.Log("可以收获了呢");
        // The entry is removed only when AddItem succeeds. Removal shifts later entries down by
        // one, and UpdateUI then gives the remaining slots their new indices.
        if (Singleton<GameManager>.Instance.AddItem(getItemId, getItemCount, true)) {
            if (buildingType.Equals("alco")) {
                Singleton<GameManager>.Instance.PlayerData.alcoDataList.RemoveAt(index);
            }
            else if (buildingType.Equals("farm")) {
                Singleton<GameManager>.Instance.PlayerData.cropDataList.RemoveAt(index);
            }
            Singleton<UICtrl>.Instance.waitMake.UpdateUI();
        }
    }
}
