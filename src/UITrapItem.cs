/*
 * One buildable trap row. Init shows its bait, required items, catch chance and possible catch,
 * scaled by science levels, and records whether the player has the requirements. Pressing the
 * button checks again, spends the required items and adds an unfinished trap to the player's list,
 * then redraws the trap window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITrapItem : MonoBehaviour
{
    public Text nameText;
    public Text requireText;
    public Image rateBarImage;
    public Text getText;
    public Button setBtn;
    public Text setBtnText;

    private TrapData trapData;
    private bool conform;
    private string noConformStr;
    private float getMul;

    private void Start()
    {
        setBtn.onClick.AddListener(SetBtnPress);
    }

    public void Init(TrapData _trapData)
    {
        trapData = _trapData;

        int rateLevel = Singleton<GameManager>.Instance.GetScienceLevel("trapChance");
        int getLevel = Singleton<GameManager>.Instance.GetScienceLevel("trapGet");
        // Each trapGet level adds half the base catch: level 2 gives 2.0, so a base of 3 shows 6.
        getMul = 1f + 0.5f * getLevel;

        nameText.text = string.Format("{0}[{1}]", Singleton<Localization>.Instance.GetString("trap_bait"), trapData.Desc);
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(trapData.Require, false, false, out conform, out noConformStr, true);

        // Traps the player can afford move to the top of the grid.
        if(conform)
        {
            transform.SetAsFirstSibling();
        }

        // Each trapChance level adds another half of Chance: Chance 0.4 at level 1 fills 0.4, and
        // Image.fillAmount clamps the value to 0..1.
        rateBarImage.fillAmount = trapData.Chance * (1 + rateLevel) * 0.5f;
        List<KeyValuePair<string,int>> list = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(trapData.Itemget);
        int count = list.Count;

        if (count == 1)
        {
            string getName = Singleton<DBManager>.Instance.GetItemData(list[0].Key).Name;
            int getNum = Mathf.FloorToInt(list[0].Value * getMul);
            getText.text = string.Format("{0}:{1}", getName, getNum);
        }
        else if (count > 1)
        {
            string tmpStr = string.Empty;

            for (int i = 0; i < count; i++)
            {      
                string getName = Singleton<DBManager>.Instance.GetItemData(list[i].Key).Name;
                int getNum = Mathf.FloorToInt(list[i].Value * getMul);

                if (i == 0)
                {
                    tmpStr += string.Format("{0}:{1}",  getName, getNum);
                }
                else
                {
                    // Every catch after the first is joined with the localised "or".
                    tmpStr += string.Format("{0}{1}:{2}",  Singleton<Localization>.Instance.GetString("or"), getName, getNum);
                }
            }

            getText.text = tmpStr;
        }
    }

    private void SetBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick");

        // Init runs again so conform follows the inventory held now.
        Init(trapData);
        if (!conform)
        {
            Singleton<GlobalFunction>.Instance.ShowTip(noConformStr,1.0f);
            return;
        }

        // With no free slot the press does nothing and the required items are kept.
        if(Singleton<UICtrl>.Instance.trap.EmptyCount < 1)
        {
            return;
        }

        List<KeyValuePair<string,int>> list = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(trapData.Require);

        for (int i =0, max = list.Count;i < max; i++)
        {
            Singleton<GameManager>.Instance.UseItem(list[i].Key, list[i].Value, ItemUseSource.BagAndBox);
        }
           
        // The trap is stored by its id as a string, marked with the unfinished state.
        Singleton<GameManager>.Instance.PlayerData.trapDataList.Add(new HKeyValue<string, int>(trapData.Id.ToString(), UConst.Trap_Unfinished));
        Singleton<UICtrl>.Instance.trap.UpdateUI();
    }

}
