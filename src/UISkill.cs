/*
 * Lists the player's learned skills in a grid that reuses its row objects. Each Show rebuilds the
 * list from PlayerData.skillDic: it hides every pooled UISkillItem, then reactivates or creates
 * one row per skill, and clears the skill red point on the building UI. Pooled rows are kept in
 * itemList and are never destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISkill : MonoBehaviour
{
    public Button backBtn;
    public Text backBtnText;
    public Text titleNameText;
    public Text titleDescText;
    public Transform gridTsf;
    public Text noSkillTipText;
    public GameObject uiSkillRoot;

    /// <summary>
    /// Pool of rows created so far. It only grows, up to the largest skill count ever shown.
    /// </summary>
    private List<UISkillItem> itemList = new List<UISkillItem>();

    // Use this for initialization
    void Start()
    {
        BtnEvent();
        titleNameText.text = Singleton<Localization>.Instance.GetString("skill_title");
        titleDescText.text = Singleton<Localization>.Instance.GetString("desc_title");
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        noSkillTipText.text = Singleton<Localization>.Instance.GetString("tip_no_skill");
    }

    void BtnEvent()
    {
        this.backBtn.onClick.AddListener(Hide);
    }

    public void Show()
    {
        // The list is rebuilt before the root is activated, so the panel appears already filled.
        UpdateUI();
        this.uiSkillRoot.SetActive(true);
        this.transform.SetAsLastSibling();
        Singleton<UICtrl>.Instance.building.ShowSkillRedPoint(false);
    }

    public void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        this.uiSkillRoot.SetActive(false);
    }

    void UpdateUI()
    {
        HideAllItem();
        int index = 0;
        int skillCount = Singleton<GameManager>.Instance.PlayerData.skillDic.Count;

        // The empty-state tip shows only when the dictionary has no entries.
        this.noSkillTipText.gameObject.SetActive(skillCount < 1);
        foreach (KeyValuePair<string, int> kv in Singleton<GameManager>.Instance.PlayerData.skillDic)
        {
            UISkillItem item;

            // Example: with 3 pooled rows and 5 skills, rows 0 to 2 are reused and two new rows
            // are created. With 2 skills, the third pooled row stays hidden.
            if (index < itemList.Count)
            {
                item = itemList[index];
            }
            else
            {
                item = GetNewSkillItem();
            }

            index += 1;

            // Only the key is passed, and the row looks up the name, level and description itself.
            item.Init(kv.Key);
            item.gameObject.SetActive(true);
        }
    }

    void HideAllItem()
    {
        int count = itemList.Count;

        for (int i = 0; i < count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }

    UISkillItem GetNewSkillItem()
    {
        UISkillItem item = Singleton<UICtrl>.Instance.GetSkillItem();
        // SetParent keeps the world scale by default, so the local scale is reset to 1 under the
        // grid.
        item.transform.SetParent(this.gridTsf);
        item.transform.localScale = Vector3.one;
        itemList.Add(item);
        return item;
    }
}
