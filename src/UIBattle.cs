/*
 * Runs the battle screen: two weapon choices, a run choice, both combatants' health and a
 * scrolling log. Show fills the weapon lists from the bag, refreshes all panels and subscribes to
 * state changes so health and choices redraw on each change; Hide undoes the subscription. Each
 * BattleChoice keeps its own selected weapon and requirement result, and its button calls
 * BattleManager to attack or flee. A successful attack also writes the chosen weapon back to the
 * player's slot, so the next Show preselects it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Battle UI 界面及相关逻辑
/// </summary>
public class UIBattle : MonoBehaviour
{
    /// <summary>
    /// Panels for the player and the current monster, filled by UpdateCharacter.
    /// </summary>
    public BattleCharacter self;
    public BattleCharacter monster;
    public BattleChoice weapon1;
    public BattleChoice weapon2;
    public BattleChoice run;

    public Text battleLog;

    public GameObject uiBattleRoot;

    /// <summary>
    /// Handler for the state change event; Show and Hide pair its registration so it runs only
    /// while the screen is open.
    /// </summary>
    private void EventUpdateUIBattle(object sender, Event eArgs)
    {
        UpdateUI();
    }

    public void Show()
    {
        // Both slots share the same list of weapons from the bag and differ only in their
        // preselected weapon and slot number.
        List<string> weaponIdList = Singleton<GameManager>.Instance.GetAllWeaponsIdInBag();
        weapon1.InitWeapon(weaponIdList, Singleton<GameManager>.Instance.PlayerData.weapon1, 1);
        weapon2.InitWeapon(weaponIdList, Singleton<GameManager>.Instance.PlayerData.weapon2, 2);
        run.InitRun();
        UpdateUI();
        battleLog.text = string.Empty;
        // The screen is activated after the panels are filled, and moved to the end of the sibling
        // list so it draws above other UI.
        uiBattleRoot.SetActive(true);
        transform.SetAsLastSibling();
        // Must be balanced by Hide, otherwise the handler keeps firing while the screen is closed.
        Singleton<EventManager>.Instance.Register("Event_StateChange", EventUpdateUIBattle);
    }

    public void Hide()
    {
        uiBattleRoot.SetActive(false);
        Singleton<EventManager>.Instance.UnRegister("Event_StateChange", EventUpdateUIBattle);
    }
    /// <summary>
    /// Redraws both weapon choices, the run choice and the health bars.
    /// </summary>
    public void UpdateUI()
    {
        weapon1.UpdateWeapon();
        weapon2.UpdateWeapon();
        run.UpdateRun();
        UpdateCharacter();
    }
    /// <summary>
    /// Player values come from GameManager and monster values from BattleManager's current monster
    /// data.
    /// </summary>
    private void UpdateCharacter()
    {
        //self
        self.nameText.text = "YOU";
        int nowhp = Singleton<GameManager>.Instance.GetPlayerStateAmount(UConst.PlayerStateType_Hp);
        int maxHP = Singleton<GameManager>.Instance.GetMaxState(UConst.PlayerStateType_Hp);
        self.hpText.text = string.Format("{0}/{1}", nowhp, maxHP);
        // Multiplying by 1f forces float division: 30 of 40 HP gives 0.75 instead of integer 0.
        self.barImage.fillAmount = nowhp * 1f / maxHP * 1f;
        //monster
        monster.nameText.text = Singleton<BattleManager>.Instance.monsterData.name;
        int monsterNowHp = Singleton<BattleManager>.Instance.monsterData.hp;
        int monsterMaxHp = Singleton<BattleManager>.Instance.monsterData.maxhp;

        monster.hpText.text = string.Format("{0}/{1}", monsterNowHp, monsterMaxHp);
        // Same float division as for the player, e.g. 15 of 60 gives 0.25.
        monster.barImage.fillAmount = monsterNowHp * 1f / monsterMaxHp * 1f;
    }
    public void AddLog(string log)
    {
        // Each entry is prepended, so the newest line sits at the top.
        battleLog.text = log + '\n' + battleLog.text;
    }
}


/// <summary>
/// 战斗时显示的角色信息（角色、怪物）
/// </summary>
[System.Serializable]
public class BattleCharacter
{
    /// <summary>
    /// Text and bar references are set in the Inspector, since the class is serializable and holds
    /// only UI fields.
    /// </summary>
    public Text nameText;
    public Text hpText;
    public Image barImage;
}
/// <summary>
/// One action button in the battle screen, used either as a weapon slot (InitWeapon) or as the run
/// choice (InitRun).
/// </summary>
[System.Serializable]
public class BattleChoice
{
    /// <summary>
    /// 下拉框
    /// </summary>
    public Dropdown selectWeaponDropDown;
    public Text rangeChanceText;
    public Text requireText;
    public Text damageVSText;
    public Button actionBtn;
    public Text actionBtnText;

    //记录数据
    private float chance;
    /// <summary>
    /// Damage values last shown as "player vs monster"; only display uses them.
    /// </summary>
    private float playerDmg;
    private float mstDmg;
    private bool actConform;
    private string notConformStr;
    /// <summary>
    /// Index into weaponIdList, kept in step with the dropdown by OnDropDownValueChange.
    /// </summary>
    private int curSelectIndex;
    private string weaponId;
    /// <summary>
    /// Slot number 1 or 2, telling Attack which player weapon field to update.
    /// </summary>
    private int posId;

    /// <summary>
    /// Holds the list passed to InitWeapon, not a copy, so both slots refer to the same list.
    /// </summary>
    private List<string> weaponIdList = new List<string>();
    private List<string> weaponNameList = new List<string>();
    private List<HKeyValue<string, int>> requireList = new List<HKeyValue<string, int>>();
    /// <summary>
    /// 战斗显示武器列表
    /// </summary>
    /// <param name="_weaponIdList"></param>
    /// <param name="defaultId">默认选择武器id</param>
    public void InitWeapon(List<string> _weaponIdList, string defaultId, int pos)
    {
        // posId decides which player weapon field Attack writes to.
        posId = pos;
        weaponNameList.Clear();
        requireList.Clear();
        weaponIdList = _weaponIdList;
        int count = weaponIdList.Count;
        // Stays 0 when defaultId is not in the list, so the first weapon is preselected.
        int defaultIndex = 0;
        for (int i = 0; i < count; i++)
        {
            ItemData itemData = Singleton<DBManager>.Instance.GetItemData(weaponIdList[i]);
            weaponNameList.Add(itemData.Name);
            // defaultId is read with Equals, so it must not be null.
            if (defaultId.Equals(weaponIdList[i]))
            {
                defaultIndex = i;
            }
        }
        selectWeaponDropDown.ClearOptions();
        selectWeaponDropDown.AddOptions(weaponNameList);
        selectWeaponDropDown.value = defaultIndex;
        // Old listeners are removed first so that calling Show again does not run the handler
        // several times.
        selectWeaponDropDown.onValueChanged.RemoveAllListeners();
        selectWeaponDropDown.onValueChanged.AddListener(OnDropDownValueChange);
        curSelectIndex = defaultIndex;

        // The button is rebound because the same choice object may have been used for running
        // before.
        actionBtn.onClick.RemoveAllListeners();
        actionBtn.onClick.AddListener(Attack);
        selectWeaponDropDown.gameObject.SetActive(true);
    }
    /// <summary>
    /// 逃跑显示按钮
    /// </summary>
    public void InitRun()
    {
        // Running needs no weapon and has no requirement, so the dropdown and requirement text are
        // cleared.
        selectWeaponDropDown.gameObject.SetActive(false);
        requireText.text = string.Empty;
        actionBtn.onClick.RemoveAllListeners();
        actionBtn.onClick.AddListener(Run);
        actionBtnText.text = Singleton<Localization>.Instance.GetString("run");

    }

    /// <summary>
    /// Storing the index before UpdateWeapon makes the refresh read the newly chosen weapon.
    /// </summary>
    private void OnDropDownValueChange(int _value)
    {
        curSelectIndex = _value;
        UpdateWeapon();
    }
    public void UpdateWeapon()
    {
        //查询数据表得到数据
        weaponId = weaponIdList[curSelectIndex];
        // Item data gives the requirement string and weapon type; chance and damages come from
        // BattleManager.
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(weaponId);
        // The value is treated as a fraction: 0.25 is shown as 25, and a negative value selects
        // the second text.
        chance = Singleton<BattleManager>.Instance.GetChance(weaponId);

        // Positive and non-positive chances use different localized texts that share the same
        // number argument.
        if (chance > 0)
        {
            rangeChanceText.text = string.Format(Singleton<Localization>.Instance.GetString("range_advantages1"), Mathf.CeilToInt(chance * 100f));
        }
        else
        {
            rangeChanceText.text = string.Format(Singleton<Localization>.Instance.GetString("range_advantages2"), Mathf.CeilToInt(chance * 100f));
        }
        playerDmg = Singleton<BattleManager>.Instance.GetPlayerDamage(weaponId);
        mstDmg = Singleton<BattleManager>.Instance.GetMstDamage();
        damageVSText.text = string.Format("{0}vs{1}", playerDmg, mstDmg);
        // A requirement of "0" means the weapon needs nothing, so the action is always allowed.
        if (itemData.Require.Equals("0"))
        {
            actConform = true;
            requireText.text = string.Empty;
            requireList.Clear();
        }
        else
        {
            // Otherwise the requirement list is kept so Attack can deduct it after the hit.
            requireList = Singleton<BattleManager>.Instance.GetRequire(weaponId);
            requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(requireList, true, false, out actConform, out notConformStr, false);
        }
        // The button label depends on the weapon type, not on the specific weapon.
        actionBtnText.text = Singleton<GlobalFunction>.Instance.GetWeaponAttackDesc(itemData.Weapontype);
    }
    /// <summary>
    /// The run chance is shown as a percentage rounded up; the player's damage is shown as 0
    /// because running deals none.
    /// </summary>
    public void UpdateRun()
    {
        float chance = Singleton<BattleManager>.Instance.GetRunChance();
        rangeChanceText.text = string.Format(Singleton<Localization>.Instance.GetString("run_chance"), Mathf.Ceil(chance * 100f));

        mstDmg = Singleton<BattleManager>.Instance.GetMstDamage();
        damageVSText.text = string.Format("{0}vs{1}", 0, mstDmg);
    }
    /// <summary>
    /// The click sound plays even when the attack is refused.
    /// </summary>
    private void Attack()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        // actConform comes from the last UpdateWeapon, so it reflects the state at the latest
        // refresh.
        if (!actConform)
        {
            Debug.LogError("条件不满足，不能干仗");
            if (!string.IsNullOrEmpty(notConformStr))
            {
                Singleton<GlobalFunction>.Instance.ShowTip(notConformStr, 1f);
            }
            return;
        }
        // The attack is handled before the requirement is paid.
        Singleton<BattleManager>.Instance.HandleAttack(weaponId);
        // An empty list means no requirement, so nothing is deducted.
        if (requireList.Count > 0)
        {
            Singleton<GameManager>.Instance.PlayerStateUse(requireList, true);
        }
        // Saves the weapon used for this slot so the next Show preselects it.
        if (posId == 1)
        {
            Singleton<GameManager>.Instance.PlayerData.weapon1 = weaponId;
        }
        else if (posId == 2)
        {
            Singleton<GameManager>.Instance.PlayerData.weapon2 = weaponId;
        }
    }
    /// <summary>
    /// Only the sound and the BattleManager call are made here; any outcome is handled there.
    /// </summary>
    private void Run()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        Singleton<BattleManager>.Instance.HandleRun();
    }
}
