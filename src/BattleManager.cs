/*
 * Runs one turn-based fight against a single monster held in monsterData. StartBattle sets that
 * monster and an optional end callback and shows the battle UI. HandleAttack and HandleRun then
 * each resolve one player turn, drawing on the Get* calculators for hit chance, damage, run chance
 * and costs. Those calculators read equipped items, skill levels and player states from
 * GameManager and table rows from DBManager, and all but GetRequire and GetDamageBuffType also
 * read monsterData, so they need StartBattle first. A kill ends the battle with true and grants
 * rewards; a successful run ends it with false.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : Singleton<BattleManager>
{
    /// <summary>
    /// Set true by either StartBattle and cleared only as the last step of EndBattle, so the end
    /// callback still sees it as true.
    /// </summary>
    public bool inBattle;
    /* ------------------------------ Properties ------------------------------ */
    private int step;
    
    public MonsterData monsterData;
    
    /// <summary>
    /// Replaced on every StartBattle, so a start without a callback clears the earlier one;
    /// EndBattle passes it true on a kill and false on escape.
    /// </summary>
    private System.Action<bool> battleEndCallBack;

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
    }
    
    /// <summary>
    /// Builds a fresh MonsterData from the table row, so hp starts at maxhp and prefixList starts
    /// empty.
    /// </summary>
    public void StartBattle(MstData mst, System.Action<bool> callBack = null)
    {
        inBattle = true;
        monsterData = new MonsterData(mst);
        
        UICtrl.Instance.battle.Show();
        battleEndCallBack = callBack;
    }

    /// <summary>
    /// Uses the given instance directly, so the caller's object has its hp lowered by later attacks
    /// and keeps any prefixes it already carries.
    /// </summary>
    public void StartBattle(MonsterData mst, System.Action<bool> callBack = null)
    {
        inBattle = true;
        monsterData = mst;
        
        UICtrl.Instance.battle.Show();
        battleEndCallBack = callBack;
    }

    /// <summary>
    /// Called with true from HandleAttack on a kill, before rewards are handed out, and with false
    /// from HandleRun on escape.
    /// </summary>
    public void EndBattle(bool isSuccess)
    {
        UICtrl.Instance.battle.Hide();

        if (battleEndCallBack != null) {
            battleEndCallBack(isSuccess);
        }

        inBattle = false;
    }

    /// <summary>
    /// Returns a signed value in (-1, 1): its size is diff/(20+diff), where diff is the gap between
    /// the player's and the monster's range, and it is positive only when the player's range is
    /// larger. For example weaponRange 30 against mstRange 10 gives diff 20 and 0.5; the reverse
    /// gives -0.5; equal ranges give 0. HandleAttack turns this into its hit and counter-attack
    /// rolls.
    /// </summary>
    public float GetChance(string weaponId)
    {
        ItemData weaponData = DBManager.Instance.GetItemData(weaponId);
        float ratio = 0;

        int level = GameManager.Instance.GetSkillLevel("agile");
        
        int i;

        float equipInc = 0;

        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();

        i = equipList.Count;
        for (i-=1;i>=0;i--) {
            equipInc += equipList[i].Agileinc;
        }
        
        // Player range is the weapon's Range plus agile level times that skill's Buff plus the
        // summed Agileinc of every equipped item.
        float weaponRange = weaponData.Range + level * DBManager.Instance.GetSkillData("agile").Buff + equipInc;
        float mstRange = monsterData.range;
        
        i = monsterData.prefixList.Count;

        if (i > 0) {
            for (i-=1;i>=0;i--) {
                // Each "agile" prefix scales the monster's range by 1+Buff, so two of them
                // compound.
                if (monsterData.prefixList[i].Equals("agile")) {
                    PrefixData prefix = DBManager.Instance.GetPrefixData(monsterData.prefixList[i]);
                    mstRange *= 1+prefix.Buff;
                }
            }


        }

        

        float diff = Mathf.Abs(weaponRange-mstRange);

        ratio = diff/(20+diff);
        ratio *= weaponRange>mstRange?1:-1;
        
        return ratio;
    }

    /// <summary>
    /// Escape probability is 1 - chasechance times the product of every positive Runchancemul on
    /// equipped items, floored at 0; chasechance 0 always lets the player go. For example
    /// chasechance 0.8 with two items at 0.5 gives 1 - 0.8*0.25 = 0.8.
    /// </summary>
    public float GetRunChance()
    {
        float chaseChance = monsterData.chasechance;

        if (chaseChance == 0) {
            return 1;
        }

        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();
        int len = equipList.Count;
        float dec = 1f;

        for (int i = 0;i<len;i++) {
            // Items with Runchancemul 0 or less are skipped instead of zeroing the product.
            if (equipList[i].Runchancemul>0) {
                dec *= equipList[i].Runchancemul;
            }
        }

        float runChance = 1 - chaseChance * dec;

        if (runChance < 0) {
            runChance = 0;
        }

        

        return runChance;
    }

    /// <summary>
    /// Reads only the weapon's table row and needs no battle state.
    /// </summary>
    public string GetDamageBuffType(string weaponId)
    {
        ItemData weaponData = DBManager.Instance.GetItemData(weaponId);

        return weaponData.Weapontype;
    }

    /// <summary>
    /// Damage is the weapon's base plus flat bonuses, times the skill, equipment, monster-prefix
    /// and hpmul factors, then times the sanity, durability and fighter factors, rounded up. For
    /// example Damage 10, skillBuff 0.2, fromMul 0.5, no matching prefix and hpmul 2 give
    /// 10*1.2*1.5*0.5 = 9 before the later factors.
    /// </summary>
    public float GetPlayerDamage(string weaponId)
    {
        ItemData weaponData = DBManager.Instance.GetItemData(weaponId);

        float fromMul = 0;
        
        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();
        
        int len = equipList.Count;
        
        for (int i = 0; i<len; i++) {
            ItemData equipData = equipList[i];

            // Equipment bonuses are summed, not multiplied, and only the multiplier matching the
            // weapon's type counts; any other type adds nothing here.
            switch(weaponData.Weapontype) {
                case "magic":
                    fromMul += equipData.Magicmul;

                    if (equipData.Hpto_magic > 0) {
                        int hp = GameManager.Instance.GetPlayerStateAmount("hp");
                        int maxHp = GameManager.Instance.GetMaxState("hp");

                        // Hpto_magic grows with the missing share of hp: hp 30 of 100 and
                        // Hpto_magic 0.5 add 0.5*0.7 = 0.35.
                        fromMul += equipData.Hpto_magic*(1f-hp*1f/maxHp*1f);
                    }
                    break;
                case "melee":
                    fromMul += equipData.Meleemul;
                    break;
                case "shoot":
                    fromMul += equipData.Shootmul;
                    break;
                default:
                    break;
            }

            if (equipData.Reitoatk > 0) {
                // Reitoatk adds per unit of the player's generation, whatever the weapon type.
                fromMul += equipData.Reitoatk*GameManager.Instance.PlayerData.generation;
            }
        }

        float skillBuff = 0;

        SkillData skillData = DBManager.Instance.GetSkillData(weaponData.Weapontype);
        // Linear in the level of the skill whose id equals the weapon type.
        skillBuff = skillData.Buff*GameManager.Instance.GetSkillLevel(weaponData.Weapontype);

        float mstPrefixBuff = 0;

        len = monsterData.prefixList.Count;
        if (len > 0) {
            for (int i = 0;i<len;i++) {
                // A "magic" prefix only weakens Weapontype "magic" weapons, and "def" only weakens
                // Weapontype "melee". Each match subtracts its Buff from the multiplier.
                if (((monsterData.prefixList[i].Equals("magic")&&weaponData.Weapontype.Equals("magic"))||(monsterData.prefixList[i].Equals("def")&&weaponData.Weapontype.Equals("melee")))) {
                    PrefixData prefix = DBManager.Instance.GetPrefixData(monsterData.prefixList[i]);
                    mstPrefixBuff -= prefix.Buff;
                }
            }
        }

        float dmg = weaponData.Damage;

        if (weaponData.Curse > 0) {
            // Curse adds a share of the monster's maxhp, not of its current hp.
            dmg += monsterData.maxhp*weaponData.Curse;
        }

        if (weaponData.Reitodmg > 0) {
            dmg += weaponData.Reitodmg*GameManager.Instance.PlayerData.generation;
        }

        int innerCount;

        // These two weapons gain flat damage from GetItemCount of one item, the count capped at
        // 1000: deadStaff adds 2 per humanMeat (at most 2000), knifeStaff 1 per flyKnife (at most
        // 1000).
        switch(weaponId) {
            case "deadStaff":
                innerCount = GameManager.Instance.GetItemCount("humanMeat", true);

                if (innerCount > 1000) {
                    innerCount = 1000;
                }

                dmg += 2*innerCount;
                break;

            case "knifeStaff":
                innerCount = GameManager.Instance.GetItemCount("flyKnife", true);

                if (innerCount > 1000) {
                    innerCount = 1000;
                }

                dmg += innerCount;
                break;
            default:
                break;
        }

        // A monster hpmul of 0 or less leaves damage unchanged instead of dividing by it.
        dmg *= (1+skillBuff)*(1+fromMul)*(1+mstPrefixBuff)*(monsterData.hpmul>0?1f/monsterData.hpmul:1);

        /* ------------------------- State buff ------------------------- */

        float sanPercent = GameManager.Instance.GetPlayerStateAmount("san")*1f/GameManager.Instance.GetMaxState("san")*1f;

        // Sanity scales damage by its fraction to the power 0.3, so half sanity still keeps about
        // 81% (0.5^0.3 ≈ 0.81).
        sanPercent = Mathf.Pow(sanPercent, 0.3f);
        dmg *= sanPercent;

        /* ------------------------- Durable buff ------------------------- */

        if (weaponData.Durabledec) {
            // For weapons that wear, damage rises as durability falls: full gives 2-1 = 1, half
            // gives 1.5, empty gives 2.
            float durablePercent = GameManager.Instance.GetDurable(weaponId)*1f/GameManager.Instance.GetMaxDurable(weaponId);
            dmg *= 2-durablePercent;
        }

        
        int skillLevelFighter = GameManager.Instance.GetSkillLevel("fighter");
        // Each fighter level adds one more full multiple: level 2 triples the damage.
        dmg *= 1+skillLevelFighter;

        return Mathf.Ceil(dmg);
    }

    /// <summary>
    /// Monster damage is its base times the defence-skill factor, the product of all equipment
    /// factors and 1 plus the atk prefix Buff, rounded up.
    /// </summary>
    public float GetMstDamage()
    {
        float dmg = monsterData.damage;
        
        float equipBuff = 1;
        
        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();
        
        int len = equipList.Count;

        for (int i = 0;i<len;i++) {
            ItemData equipData = equipList[i];

            if (equipData.Dmgmul > 0) {
                equipBuff *= equipData.Dmgmul;
            }

            if (equipData.Pstodef > 0) {
                int powerState = GameManager.Instance.GetPlayerStateAmount("ps");
                // The factor shrinks linearly with current ps: ps 20 and Pstodef 0.01 give 0.8.
                equipBuff *= 1f-powerState*equipData.Pstodef;
            }

            if (equipData.Reitodef > 0) {
                // Reitodef compounds per generation: 0.1 over 3 generations gives 0.9^3 = 0.729.
                equipBuff *= Mathf.Pow(1f-equipData.Reitodef, GameManager.Instance.PlayerData.generation);
            }
        }
        

        float mstPrefixBuff = 0;

        len = monsterData.prefixList.Count;
        if (len > 0) {
            for (int i = 0;i<len;i++) {
                if (monsterData.prefixList[i].Equals("atk")) {
                    PrefixData prefix = DBManager.Instance.GetPrefixData(monsterData.prefixList[i]);
                    // Assigned rather than added, so several atk prefixes count once.
                    mstPrefixBuff = prefix.Buff;
                }
            }
        }
        
        SkillData skillData = DBManager.Instance.GetSkillData("def");

        int level = GameManager.Instance.GetSkillLevel("def");

        // At level 0 this is 0.95 + 0.05 = 1; higher levels blend Buff^level with a slow
        // 10/(10+level) tail, so Buff 0.9 at level 10 gives about 0.331 + 0.025 = 0.356.
        float skillDefBuff = Mathf.Pow(skillData.Buff, level)*0.95f + 0.05f*(10f/(10+level)*1f);
        
        dmg = dmg*skillDefBuff*equipBuff*(1+mstPrefixBuff);
        
        return Mathf.Ceil(dmg);
    }


    /// <summary>
    /// Returns the weapon's cost list after equipment discounts, or null when Require is the string
    /// "0"; each item with a discount for this weapon type multiplies costDec by 1 minus it.
    /// </summary>
    public List<HKeyValue<string, int>> GetRequire(string weaponId)
    {
        ItemData weaponData = DBManager.Instance.GetItemData(weaponId);

        if (weaponData.Require.Equals("0")) {
            return null;
        }

        float costDec = 1f;

        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();
        
        int i = equipList.Count;
        
        for (i-=1;i>=0;i--) {
            ItemData equipData = equipList[i];
            
            if (equipData.Magiccostdec != 0 && weaponData.Weapontype.Equals("magic")) {
                costDec *= 1f-equipData.Magiccostdec;
            }
            if (equipData.Meleecostdec != 0 && weaponData.Weapontype.Equals("melee")) {
                costDec *= 1f-equipData.Meleecostdec;
            }
            if (equipData.Shootcostdec != 0 && weaponData.Weapontype.Equals("shoot")) {
                costDec *= 1f-equipData.Shootcostdec;
            }
            
        }

        List<HKeyValue<string, int>> requireList = GlobalFunction.Instance.SplitStringHKeyValue(weaponData.Require);

        // Amounts are rounded to the nearest integer and entries below 1 are dropped, so with
        // costDec 0.4 a cost of 3 becomes 1 and a cost of 1 disappears. Walking backwards keeps
        // RemoveAt from shifting entries not yet visited.
        for (i = requireList.Count -1;i>=0;i--) {
            requireList[i].hValue = Mathf.RoundToInt(costDec*requireList[i].hValue);
            
            if (requireList[i].hValue <1) {
                requireList.RemoveAt(i);
            }
        }

        return requireList;
    }

    /* -------------------------------------------------------------------------- */
    /*                             Handle battle event                            */
    /* -------------------------------------------------------------------------- */
    public void HandleAttack(string weaponId)
    {
        // Resolves one attack turn: both damages are computed up front, hit and status rolls are
        // drawn, a hit lowers monster hp, and the monster then strikes back or, if dead, the
        // battle ends and rewards follow; the log and UI refresh come last.
        ItemData weaponData = DBManager.Instance.GetItemData(weaponId);

        int maxHp = GameManager.Instance.GetMaxState("hp");

        step+=1;

        float fromDmg = GetPlayerDamage(weaponId);
        float mstDmg = GetMstDamage();

        float characterFrozen = 0;

        List<ItemData> equipList = GameManager.Instance.PlayerData.GetEquipList();
        
        int length = equipList.Count;
        
        for (int i = 0;i<length;i++) {
            if (equipList[i].Frozenarm != 0) {
                characterFrozen += equipList[i].Frozenarm;
            }
        }

        float weaponChance = GetChance(weaponId);
        // A positive chance always hits, as Random.value is never negative; a chance of -0.3 hits
        // only when the roll exceeds 0.3, i.e. 70% of the time.
        bool isHit = UnityEngine.Random.value>-weaponChance?true:false;

        bool isFear = weaponData.Fear > 0?isHit&&Random.value<weaponData.Fear:false;
        // && binds tighter than ||, so the equipment Frozenarm roll can freeze the monster even on
        // a miss, while the weapon's own Frozen roll needs a hit.
        bool isFrozen = isHit&&(weaponData.Frozen > 0?Random.value<weaponData.Frozen:false)||Random.value<characterFrozen;

        // A block can only happen on a miss.
        bool isBlocked = !isHit&&(weaponData.Block>0?Random.value<weaponData.Block:false);

        // The monster strikes back when a fresh roll exceeds the chance and no status stopped it:
        // chance 0.5 gives 50%, a negative chance nearly always.
        bool isAttacked = Random.value>weaponChance&&!(isFear||isFrozen||isBlocked);

        if (isHit) {
            Dictionary<string, float> stateDic = new Dictionary<string, float>();

            if (!weaponData.Dmgto.Equals("0")) {
                stateDic = CheckDmgTo(weaponData.Dmgto, stateDic);
            }

            length = equipList.Count;
            for (int i = 0;i<length;i++) {
                if (!equipList[i].Dmgto.Equals("0")) {
                    stateDic = CheckDmgTo(equipList[i].Dmgto, stateDic);
                }
            }

            // stateDic sums per-state ratios from the weapon's and every item's Dmgto string; each
            // sum times the player's damage, rounded, becomes a state change, e.g. hp ratios 0.1
            // and 0.05 with damage 40 give 6.
            if (stateDic.Count>0) {
                List<HKeyValue<string, int>> recDmgList = new List<HKeyValue<string, int>>();

                foreach(KeyValuePair<string, float> recDmgData in stateDic) {
                    recDmgList.Add(new HKeyValue<string, int>(recDmgData.Key, Mathf.RoundToInt(recDmgData.Value*fromDmg)));
                }

                GameManager.Instance.PlayerStateChange(recDmgList, false);

                string addStateDec = GlobalFunction.Instance.GetGetDesc(recDmgList);
                addStateDec = string.Format(Localization.Instance.GetString("your_rec"), addStateDec);

                UICtrl.Instance.battle.AddLog(addStateDec);
            }
        }

        string logContent = string.Empty;

        if (isHit) {


            // fromDmg is already rounded up, so flooring keeps its full value.
            monsterData.hp -= Mathf.FloorToInt(fromDmg);


            logContent += string.Format(Localization.Instance.GetString("cause_dmg"), fromDmg);
            GameManager.Instance.DurableChange(weaponId, 1, true);
        }
        else {
            logContent += Localization.Instance.GetString("you_miss");
        }


        // Monster reactions are exclusive and checked in priority: attack, fear, frozen, block,
        // then a plain miss.
        if (monsterData.hp > 0) {
            if (isAttacked) {
                GameManager.Instance.PlayerStateChange("hp", Mathf.FloorToInt(mstDmg), true);

                logContent += string.Format(Localization.Instance.GetString("get_dmg"), mstDmg);
            }
            else if (isFear) {
                logContent += string.Format(Localization.Instance.GetString("mst_feared"), monsterData.name);
            }
            else if (isFrozen) {
                logContent += string.Format(Localization.Instance.GetString("mst_frozon"), monsterData.name);
            }
            else if (isBlocked) {
                logContent += string.Format(Localization.Instance.GetString("mst_blocked"), monsterData.name);
            }
            else {
                logContent += string.Format(Localization.Instance.GetString("mst_miss"), monsterData.name);
            }
        }
        else {
            
            // blood and absorb only need a level above 0; the restored amount is Buff times the
            // max state, whatever the level.
            int skillLevelBlood = GameManager.Instance.GetSkillLevel("blood");

            if (skillLevelBlood > 0) {
                SkillData skillData = DBManager.Instance.GetSkillData("blood");

                GameManager.Instance.PlayerStateChange("hp", Mathf.FloorToInt(skillData.Buff*GameManager.Instance.GetMaxState("hp")), false);

                
            }
            int skillLevelAbsorb = GameManager.Instance.GetSkillLevel("absorb");

            if (skillLevelAbsorb > 0) {
                SkillData skillData = DBManager.Instance.GetSkillData("absorb");

                GameManager.Instance.PlayerStateChange("san", Mathf.FloorToInt(skillData.Buff*GameManager.Instance.GetMaxState("san")), false);
            }

            // Ends the battle and fires its callback before any quest or reward handling below.
            EndBattle(true);
            
            // During the thief quest the first kill grants no reward here; only the second records
            // thief_2, hides the quest and rewards.
            if (UICtrl.Instance.quest.IsShow() && UICtrl.Instance.quest.CurQuestType() == QuestType.ThiefEvent) {
                if (!UICtrl.Instance.quest.ThiefKillingRobber) {                                          //你干掉了第一个小偷~ 继续检查小偷
                    UICtrl.Instance.quest.ThiefEventKillRobberEnd();
                }
                else {                                                      //你干掉了第二个小偷~
                    GameManager.Instance.PlayerData.eventList.Add("thief_2");
                    UICtrl.Instance.quest.Hide();

                    HandleReward();
                }
            }
            else {
                HandleReward();
            }
        }
 
        // The log is still added after a kill, when EndBattle has already hidden the battle UI.
        UICtrl.Instance.battle.AddLog(logContent);

        UICtrl.Instance.battle.UpdateUI();
    }

    //check recover blood***********************************
    private Dictionary<string, float> CheckDmgTo(string dmgTo, Dictionary<string, float> stateDic)
    {
        // Parses a key/ratio string and adds each ratio into stateDic, summing repeats of the same
        // key; the same dictionary is returned.
        List<HKeyValue<string, float>> split = GlobalFunction.Instance.SplitStringHKeyValueFloat(dmgTo);

        int count = split.Count;

        for (int i = 0;i<count;i++) {
            float ratio = split[i].hValue;
            
            if (stateDic.ContainsKey(split[i].hKey) == true) {
                stateDic[split[i].hKey] += ratio;
            }
            else {
                stateDic.Add(split[i].hKey, ratio);
            }
        }
        
        return stateDic;
    }

    /// <summary>
    /// A successful escape ends the battle with false and, inside a dungeon, shows it again and
    /// asks for a new room tagged sneak; a failed one costs one monster hit and keeps the battle
    /// going.
    /// </summary>
    public void HandleRun()
    {
        step+=1;

        float chance = GetRunChance();

        if (UnityEngine.Random.value < chance) {
            Debug.Log("// 逃跑成功了呢");

            EndBattle(false);

            if (DungeonManager.Instance.InDungeon) {
                UICtrl.Instance.dungeon.Show();
                DungeonManager.Instance.GetNewRoom("sneak");
            }
        }
        else {
            Debug.Log("// 逃跑失败了呢");

            float mstDmg = GetMstDamage();

            GameManager.Instance.PlayerStateChange("hp", Mathf.FloorToInt(mstDmg), true);

            string logContent = Localization.Instance.GetString("run_fail");
            logContent += string.Format(Localization.Instance.GetString("get_dmg"), mstDmg);
            UICtrl.Instance.battle.AddLog(logContent);
        }
    }

    /// <summary>
    /// Rewards scale by (1 + lucky level) and by 1 + 0.45 per monster prefix, floored: 10 with
    /// lucky 1 and two prefixes gives floor(10*2*1.9) = 38.
    /// </summary>
    void HandleReward()
    {

        int skillLevelLucky = GameManager.Instance.GetSkillLevel("lucky");

        float monsterPrefixRewardBuff = 1+0.45f*monsterData.prefixList.Count;
        

        List<HKeyValue<string, int>> rewardList = GlobalFunction.Instance.SplitStringHKeyValue(monsterData.reward);

        int i = rewardList.Count;
        for (i-=1;i>=0;i--) {
            rewardList[i].hValue = Mathf.FloorToInt(rewardList[i].hValue*(1+skillLevelLucky)*monsterPrefixRewardBuff);
        }

        if (!monsterData.chanceget.Equals("0")) {
            
            List<HKeyValue<string, float>> chanceGet = GlobalFunction.Instance.SplitStringHKeyValueFloat(monsterData.chanceget);

            int chanceCount = chanceGet.Count;
            for (i = 0;i<chanceCount;i++) {
                // Each chance drop is rolled once and adds a single unit, merged into the existing
                // entry when the key is already listed.
                if (Random.value<chanceGet[i].hValue) {
                    int index = GlobalFunction.Instance.HKeyValueListIndex(chanceGet[i].hKey, rewardList);

                    if (index >= 0) {
                        rewardList[index].hValue += 1;
                    }
                    else {
                        rewardList.Add(new HKeyValue<string, int>(chanceGet[i].hKey, 1));
                    }
                }
            }
        }

        Dictionary<string, float> recThings = new Dictionary<string, float>();

        int rewardCount = rewardList.Count;

        for (i = 0;i<rewardCount;i++) {
            // Dictionary.Add throws on a repeated key, so the reward string must not list an item
            // twice.
            recThings.Add(rewardList[i].hKey, rewardList[i].hValue);
        }

        UICtrl.Instance.placeResource.ShowThings(recThings);
    }
}
