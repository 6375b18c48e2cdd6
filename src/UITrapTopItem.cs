/*
 * Drives one trap slot in the trap screen. Init fills the slot from a trap id and state. A button
 * click then awards the trap's catch and removes the slot's entry from the player's trap list.
 * Init must run before any click, because GetBtnPress uses the trapData, curState and curIndex
 * that Init stores.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITrapTopItem : MonoBehaviour {

    public Button getBtn;
    public Text desc1Text;
    public Text desc2Text;
    public GameObject itemRoot;
    TrapData trapData;
    bool canGet;

    int curIndex;
    int curState;

    void Start () {
        getBtn.onClick.AddListener(GetBtnPress);
    }

    /// <summary>
    /// Returns whether the slot can be collected. Any state other than unfinished is also used as
    /// an index into the trap's Itemget pairs, so state 1 names the item of the second pair.
    /// </summary>
    public bool Init(string id, int state, int index) {
        if (string.IsNullOrEmpty(id)) {
            itemRoot.SetActive(false);
            canGet = false;
            return canGet;
        }
        itemRoot.SetActive(true);
        curIndex = index;
        curState = state;
        trapData = Singleton<DBManager>.Instance.GetTrapData(id);

        if (state == UConst.Trap_Unfinished) {
            desc1Text.text = Singleton<Localization>.Instance.GetString("trap_bait");
            desc2Text.text = trapData.Desc;
            canGet = false;
        }else {
            List<KeyValuePair<string, int>> kvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(trapData.Itemget);
            if (kvList.Count > state) {
                ItemData getItem = Singleton<DBManager>.Instance.GetItemData(kvList[state].Key);
                desc1Text.text = getItem.Name;
            }
            desc2Text.text = Singleton<Localization>.Instance.GetString("harvest");
            canGet = true;
        }
        return canGet;
    }

    void GetBtnPress() {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1);
        if (canGet) {
            List<KeyValuePair<string, int>> kvList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(trapData.Itemget);
            if (kvList.Count > curState) {
                string str = kvList[curState].Key;
                int trapBoost = Singleton<GameManager>.Instance.GetScienceLevel("trapGet");
                // Each trapGet science level adds half the base amount. At level 1 the boost is
                // 1.5, so a pair value of 3 gives FloorToInt(4.5) = 4 items.
                float boost = 1 + 0.5f * trapBoost;

                int amount = Mathf.FloorToInt(kvList[curState].Value * boost);

                // The entry at curIndex is removed only when AddItem reports success, so a failed
                // add leaves the catch in its slot.
                if (Singleton<GameManager>.Instance.AddItem(str, amount, true)) {
                    Singleton<GameManager>.Instance.PlayerData.trapDataList.RemoveAt(curIndex);
                    Singleton<UICtrl>.Instance.trap.UpdateUI();
                }
            }
        }
    }

}
