/*
 * Fills one skill row, looked up by id, with the skill's name, its current level in a coloured
 * rich-text suffix, and its description.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillItem : MonoBehaviour 
{
    public Text nameText;
    public Text descText;

    public void Init(string id)
    {
        SkillData skillData = Singleton<DBManager>.Instance.GetSkillData(id);
        // An unknown id leaves the texts as they were, so a reused row keeps its previous content.
        if (skillData == null)
        {
            return;
        }

        nameText.text = string.Format("{0}<color=#74AB6A> Lv:{1}</color>", skillData.Name, Singleton<GameManager>.Instance.GetSkillLevel(id));
        descText.text = Singleton<GameManager>.Instance.GetSkillDesc(id);
    }
}
