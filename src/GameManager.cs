/*
 * Loads one save slot's player state from PlayerPrefs into a PlayerData object, writes it back,
 * and changes it while the game runs. Every save key is a "save:{0}..." pattern that GetCurSaveKey
 * fills with curSave. Start calls RestoeGameData, which builds a fresh PlayerData, runs the Init
 * methods, then computes container sizes from the loaded science and building data. SavePlayerData
 * serialises each part back to its own key. During play, UseTime and AddTime advance the clock,
 * run HandleDayOver at each midnight, and change stats through PlayerStateChange, which checks for
 * death. Changes are announced through EventManager events such as "Event_UpdateBag" and
 * "Event_StateChange".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// Chooses which container UseItem takes items from: the bag only, the big box only, or the bag
/// first with the big box as fallback.
/// </summary>
public enum ItemUseSource
{
    Bag,
    Box,
    BagAndBox,
}

/// <summary>
/// Every method reads or writes the playerData field, so RestoeGameData must have run before any
/// other member is used.
/// </summary>
public class GameManager : Singleton<GameManager> 
{
    //版本信息
    private string mode	= "RELEASE";	//游戏模式一个是开发模式一个是发布
	/// <summary>
	/// CheckDeath compares this against "DEBUG" and skips all death handling on a match; with the
	/// field holding "RELEASE", deaths are always processed.
	/// </summary>
	public string Mode{ get{return mode;}}

    /// <summary>
    /// Stored under a global key that does not include curSave, so it is shared by all save slots.
    /// The getter rereads PlayerPrefs on every access with a default of 1, so a player who never
    /// set it gets true.
    /// </summary>
    public bool GoOutSave
    {
        get
        {
            goOutSave = PlayerPrefs.GetInt("gooutsavegame", 1) == 1;
            return goOutSave;
        }

        set
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("gooutsavegame", 1);
            }
            else
            {
                PlayerPrefs.SetInt("gooutsavegame", 0);
            }

            goOutSave = value;
        }
    }
    private bool goOutSave;
    
    /// <summary>
    /// Recomputed from day by GetSeason in InitTime, AddTime and HandleDayOver. AddTime checks it
    /// against "winter" and "spring", and trade offers are filtered by it.
    /// </summary>
    public string curSeason = string.Empty;
    /// <summary>
    /// "home" is the only place id with special handling: night sanity loss in AddTime and robbery
    /// in HandleDayOver apply only while this differs from "home". PlaceChange is the setter used
    /// in play.
    /// </summary>
    public string curPlaceId = "home";
    /// <summary>
    /// Set by GetSeason as a side effect and not read elsewhere in this class.
    /// </summary>
    private int seasonNumber;
    /// <summary>
    /// Loaded from the third field of the time string and saved back unchanged, so it stays fixed
    /// for a save. It shifts both the season cycle and the temperature curve in GetEnviromentTempp.
    /// </summary>
    private int seasonOffset;
    /// <summary>
    /// A new save starts at day 1. AddTime increments it once for each midnight crossed.
    /// </summary>
    public int day;
    /// <summary>
    /// Kept in [0, 24) by the wrap loop in AddTime.
    /// </summary>
    public float hour;

    /// <summary>
    /// Replaces {0} in every save key. InitPlaceData and SavePlaceData format with it directly
    /// instead of going through GetCurSaveKey.
    /// </summary>
    private string curSave = "TestSave";

    public PlayerData PlayerData
    {
        get{ return playerData;}
    }
    /// <summary>
    /// Replaced by a new instance in RestoeGameData, so any reference taken from PlayerData before
    /// a restore points to the old state afterwards.
    /// </summary>
    private PlayerData playerData;

    /// <summary>
    /// These count slots, which are distinct item ids, not total item amounts. AddItem compares
    /// list lengths against bagSize and bigBoxSize. All five values are recomputed in InitGameData.
    /// </summary>
    public int bagSize;
    public int bigBoxSize;
    public int trapSize;
    public int cropSize;
    public int alcoSize;
    private float tempTime;

    #region store
    #region base system

    private void Awake()
    {
    }

    private void Start()
    {
        // The ads panel is requested only after the save has been restored and the UI shown.
        RestoeGameData();
        UIManager.Instance.GetPanel<AdsPanel>(UConst.AdsPanel_PrefabName).ShowAds();
    }

    /// <summary>
    /// The old PlayerData is dropped before anything loads, so nothing from the previous session
    /// carries over. InitPlayerData must run before InitGameData, because the size and marsh gas
    /// setup reads the science list and building levels that InitPlayerData fills.
    /// </summary>
    public void RestoeGameData()
    {
        playerData = null;
        playerData = new PlayerData();
        InitPlayerData();
        InitGameData();
        UICtrl.Instance.ShowUI();     
    }

    /// <summary>
    /// Each Save writes its own PlayerPrefs key. This method does not call PlayerPrefs.Save, so
    /// writing to disk is left to Unity.
    /// </summary>
    public void SavePlayerData()
    {
        // Several of these writers skip the write when their collection is empty (event, science,
        // skill, cooldown, player state), which leaves the previous value under that key.
        // SavePlaceOpenData also writes each open place's own data key.
        SaveAlcoData();
        SaveBagData();
        SaveBigBoxData();
        SaveBuildingData();
        SaveCoolDown();
        SaveCropData();
        SaveCurTime();
        SaveEquipData();
        SaveEvent();
        SaveItemDurableData();
        SavePlaceOpenData();
        SavePlayerStateAmount();
        SaveScience();
        SaveSkillData();
        SaveTradeData();
        SaveTrapData();
        SaveWellWaterAmount();
        SaveMarshGasTankData();
        SaveToiletData();
        SaveCookerData();
        SaveDefaultWeapon();
        SaveDungeonDeepset();
        SaveCamp();
        SaveThiefBoolList();
        SaveRobberData();
        SaveTrampValue();

        // The 0.8 argument is the display time handed to the tip panel after every save.
        UIManager.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip(Localization.Instance.GetString("game_save_tip"), 0.8f);
    }

    /// <summary>
    /// InitEvent runs before InitThiefBoolList and InitTrampValue because both check eventList.
    /// InitBuildingData runs here, ahead of InitGameData, because InitMarshGasTankData reads the
    /// toilet level.
    /// </summary>
    private void InitPlayerData()
    {
        InitCamp();
        InitTime();
        InitBuildingData();
		InitBgaData ();
        InitBigBoxData();
        InitPlayerStateAmount();
        InitScience();
        InitEvent();
        InitTrapData();
        InitCropData();
        InitAlcoData();
        InitPlaceOpenData();
        InitItemDurableData();
        InitSkillData();
        InitTradeData();
        InitEquipData();
        InitCoolDown();
        InitToiletData();
        InitWellWaterAmount();
        InitCookerData();
        InitDefaultWeapon();
        InitDungeonDeepset();
        InitThiefBoolList();
        InitRobberData();
        InitTrampValue();
    }

    public void InitTrampValue()
    {
        // Once "tramp" is in the event list, the stored donation total is neither loaded nor
        // saved, and trampValue keeps whatever PlayerData starts with.
        if(playerData.eventList.Contains("tramp"))
        {
            return;
        }
        // A save with no stored total starts at 0.
        playerData.trampValue = PlayerPrefs.GetInt(GetCurSaveKey("save:{0}tramp"), 0);
        Debug.Log("流浪汉Init，累积捐献了：" + playerData.trampValue);
    }

    public void SaveTrampValue()
    {
        // Mirrors the load-side check, so a finished "tramp" event also stops further writes and
        // the last written value stays in PlayerPrefs.
        if(playerData.eventList.Contains("tramp"))
        {
            return;
        }
        PlayerPrefs.SetInt(GetCurSaveKey("save:{0}tramp"), playerData.trampValue);
        Debug.Log("流浪汉保存，累积捐献了：" + playerData.trampValue);
    }
    
    public void InitRobberData()
    {
        // @save:{0}robber
        // 上次偷窃的时间(天) + "," + 强盗类型ID + "," + "偷窃的东西+","+偷窃的数量
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}robber"), string.Empty);
        // The stored form is "lastDay,robberId,item:count,item:count,...". The default "50,0" sets
        // lastData to 50 and robberMstId to "0" and records no stolen items. int.Parse throws on a
        // non-numeric first field.
        if (string.IsNullOrEmpty(str))
        {
            str = "50,0";
        }
        string[] strArray = str.Split(',');
        int length = strArray.Length;
        if (length > 0)
        {
            PlayerData.robberData.lastData = int.Parse(strArray[0]);
        }

        if (length > 1)
        {
            PlayerData.robberData.robberMstId = strArray[1];
        }

        // stoledDic is cleared only when a third field exists. Saved strings always have one,
        // because SaveRobberData writes a trailing comma after the robber id, which splits into an
        // empty last entry.
        if (length > 2)
        {
            PlayerData.robberData.stoledDic.Clear();
            // 后边都是偷窃的物体：数量
            for (int i = 2; i < length; i++)
            {
                // Requires a non-empty key before the colon, so the empty trailing entry and
                // entries such as ":5" are skipped. "3,m1,meat:3,meat:2," gives lastData 3,
                // robberMstId "m1" and meat 5, because repeated ids are summed.
                if (strArray[i].IndexOf(':') > 0)
                {
                    string[] data = strArray[i].Split(':');
                    if (data.Length > 1)
                    {
                        if (!PlayerData.robberData.stoledDic.ContainsKey(data[0]))
                        {
                            PlayerData.robberData.stoledDic.Add(data[0], int.Parse(data[1]));
                        }
                        else
                        {
                            PlayerData.robberData.stoledDic[data[0]] += int.Parse(data[1]);
                        }
                    }
                }
            }
        }
        Debug.Log("强盗数据初始化成功：" + str);
    }

    public void SaveRobberData()
    {

        string str = string.Empty;
        // Both header fields end with a comma, and each stolen entry adds "id:count,". A robber
        // with nothing stolen saves as "50,0,".
        str += string.Format("{0},", PlayerData.robberData.lastData);
        str += string.Format("{0},", PlayerData.robberData.robberMstId);
        foreach (var kvp in PlayerData.robberData.stoledDic)
        {
            str += string.Format("{0}:{1},", kvp.Key, kvp.Value);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}robber"), str);
        Debug.Log("强盗数据保存成功：" + str);
    }

    public void InitThiefBoolList()
    {
        // Only loaded while "thief_2" is unfinished. After that the list keeps whatever PlayerData
        // starts with.
        if (!PlayerData.eventList.Contains("thief_2"))
        {
            // 真 真 真 
            string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}te_bool"), string.Empty);
            if (!string.IsNullOrEmpty(str))
            {
                // RemoveEmptyEntries drops the empty piece left by the trailing comma, so "1,0,1,"
                // gives three entries. A stored string with any other count leaves the list
                // untouched.
                string[] strArray = str.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                int length = strArray.Length;
                if(length == 3)
                {
                    PlayerData.thiefBoolList.Clear();
                    for(int i = 0; i < length; i++)
                    {
                        // Anything other than the exact text "0" reads as true.
                        PlayerData.thiefBoolList.Add(!strArray[i].Equals("0"));
                    }
                }
            }
            else
            {
                // With no stored value, three false flags are appended without clearing first, so
                // this relies on the list starting empty in a fresh PlayerData.
                PlayerData.thiefBoolList.Add(false);
                PlayerData.thiefBoolList.Add(false);
                PlayerData.thiefBoolList.Add(false);
            }
        }
        
    }

    public void SaveThiefBoolList()
    {
        // After "thief_2" is recorded, the key is deleted instead of written, so a later load
        // falls into the no-data branch only if the event is no longer in the list.
        if (PlayerData.eventList.Contains("thief_2"))
        {
            if(PlayerPrefs.HasKey( GetCurSaveKey("save:{0}te_bool")))
            {
                PlayerPrefs.DeleteKey( GetCurSaveKey("save:{0}te_bool"));
            }
        }
        else
        {
            string str = string.Empty;
            int count = PlayerData.thiefBoolList.Count;
            // Each flag becomes "1," or "0,", for example true, false, true gives "1,0,1,".
            for (int i = 0; i < count; i++)
            {
                if (PlayerData.thiefBoolList[i])
                {
                    str += "1,";
                }
                else
                {
                    str += "0,";
                }
            }
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}te_bool"), str);
        }
    }

    public void InitDungeonDeepset()
    {
        // Cleared first so a reload never appends to old depths.
        playerData.dungeonDeepsetList.Clear();
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}dungeonDeepset"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            // With no save, six depths of 1 are created. GetDungeonDeepset and SetDungeonDeepset
            // index this list by the integer value of DungeonType.
            for (int i = 0; i < 6; i++)
            {
                playerData.dungeonDeepsetList.Add(1);
            }
        }
        else
        {
            string[] strArray = str.Split(',');
            int length = strArray.Length;
            for (int i = 0; i < length; i++)
            {
                // Skips the empty piece left by the trailing comma that SaveDungeonDeepset writes.
                if (!string.IsNullOrEmpty(strArray[i]))
                {
                    playerData.dungeonDeepsetList.Add(int.Parse(strArray[i]));
                }
            }
        }
        Debug.Log("初始化地牢最深层：" + str);
    }

    public void SaveDungeonDeepset()
    {
        string str = string.Empty;
        int length = playerData.dungeonDeepsetList.Count;
        for (int i = 0; i < length; i++)
        {
            str += string.Format("{0},", playerData.dungeonDeepsetList[i]);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}dungeonDeepset"), str);
        Debug.Log("保存 地牢最深层：" + str);
    }

    private void InitDefaultWeapon()
    {
        // string @save:{0} weapon 
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}weapon"), string.Empty);
        // "noWeapon" is the value for an empty slot, and GetAllWeaponsIdInBag offers it as the
        // first choice.
        if (string.IsNullOrEmpty(str))
        {
            PlayerData.weapon1 = "noWeapon";
            PlayerData.weapon2 = "noWeapon";
        }
        else
        {
            string[] strArray = str.Split(',');
            // A stored string with fewer than two fields leaves both weapon fields unchanged. An
            // empty field in either position becomes "noWeapon".
            if (strArray.Length > 1)
            {
                if (string.IsNullOrEmpty(strArray[0]))
                {
                    PlayerData.weapon1 = "noWeapon";
                }
                else
                {
                    PlayerData.weapon1 = strArray[0];
                }
                if (string.IsNullOrEmpty(strArray[1]))
                {
                    PlayerData.weapon2 = "noWeapon";
                }
                else
                {
                    PlayerData.weapon2 = strArray[1];
                }
            }
        }
        Debug.Log("装备信息初始化成功：" + str);
    }

    private void SaveDefaultWeapon()
    {
        // No trailing comma is written. "sword,noWeapon" splits into exactly the two fields the
        // loader needs.
        string str = string.Format("{0},{1}", PlayerData.weapon1, PlayerData.weapon2);
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}weapon"), str);
        Debug.Log("默认装备信息保存成功");
    }

    private void InitWellWaterAmount()
    {
        // A save without a well entry starts from UConst.InitValue_WellWaterAmount. HandleDayOver
        // adds to it each day once a well is built.
        int amount = PlayerPrefs.GetInt(GetCurSaveKey("save:{0}well"), UConst.InitValue_WellWaterAmount);
        PlayerData.wellWaterAmount = amount;
    }

    private void SaveWellWaterAmount()
    {
        PlayerPrefs.SetInt(GetCurSaveKey("save:{0}well"), PlayerData.wellWaterAmount);
    }

    private void InitCoolDown()
    {
        //  @save:{0} cooldown
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}cooldown"), string.Empty);
        // A new save starts with the "shit" and "shower" cooldowns at 0, meaning ready. AddTime
        // counts every key down by elapsed hours.
        if(string.IsNullOrEmpty(str))
        {
            str = "shit:0,shower:0";
        }
        var data = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(str);
        // The entries are added with Dictionary.Add, which throws if the stored string repeats a
        // key.
        PlayerData.coolDownDic.Clear();
        int length = data.Count;
        for (int i = 0; i < length; i++)
        {
            PlayerData.coolDownDic.Add(data[i].hKey, data[i].hValue);
        }
        Debug.Log("冷却时间数据初始化 ：" + str);   
    }

    private void SaveCoolDown()
    {
        string str = string.Empty;
        if (PlayerData.coolDownDic != null && PlayerData.coolDownDic.Count > 0)
        {
            foreach (var kvp in PlayerData.coolDownDic)
            {
                // Values are rounded to one decimal and written with the invariant culture, so the
                // decimal point is '.' on any device locale. A value of 3.46 is written as
                // "shit:3.5,".
                str += string.Format(CultureInfo.InvariantCulture, "{0}:{1},", kvp.Key, System.Math.Round(kvp.Value, 1));
            }
         
            // An empty dictionary writes nothing, so the previous stored cooldowns remain.
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}cooldown"), str);
        }
        Debug.Log("冷却时间保存； " + str);   
    }

    private void InitToiletData()
    {
        // The count defaults to 0 for a save that has never stored it.
        PlayerData.toiletShitAmount = PlayerPrefs.GetInt(GetCurSaveKey("save:{0}toiletshitcount"), 0);
        Debug.Log("卫生间便便数量初始化成功");
    }

    private void SaveToiletData()
    {
        PlayerPrefs.SetInt(GetCurSaveKey("save:{0}toiletshitcount"), PlayerData.toiletShitAmount);
        Debug.Log("卫生间便便数量存储成功 ： " + PlayerData.toiletShitAmount);
    }

    private void InitMarshGasTankData()
    {
        // Loaded only above toilet level 1. This runs from InitGameData, after the building levels
        // are in place.
        if (GetBuindingLevel("toilet") > 1)
        {
            string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}marshgastank"), string.Empty);
            if (string.IsNullOrEmpty(str))
            {
                // An empty stored value returns before clearing, leaving fertilizerCount and
                // thingsList as PlayerData starts them.
                return;
            }
            var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
            int length = data.Count;
            PlayerData.marshGasTank.thingsList.Clear();
            PlayerData.marshGasTank.fertilizerCount = 0;
            for (int i = 0; i < length; i++)
            {
                // The reserved key "fertilizer" holds the fertilizer total. Every other pair is an
                // item in the tank with its remaining days.
                if (data[i].Key.Equals("fertilizer"))
                {
                    PlayerData.marshGasTank.fertilizerCount = data[i].Value;
                }
                else
                {
                    PlayerData.marshGasTank.thingsList.Add(new HKeyValue<string, int>(data[i].Key, data[i].Value));
                }
            }
           
        }
    }

    private void SaveMarshGasTankData()
    {
        // At toilet level 1 or below nothing is written, so any earlier stored tank data stays
        // unchanged.
        if (GetBuindingLevel("toilet") > 1)
        {
            string str = string.Empty;
            // A zero fertilizer count is omitted. The loader resets the count to 0 before parsing,
            // so leaving it out still restores 0.
            if (PlayerData.marshGasTank.fertilizerCount > 0)
            {
                str += string.Format("{0}:{1},", "fertilizer", PlayerData.marshGasTank.fertilizerCount);
            }
            int count = PlayerData.marshGasTank.thingsList.Count;
            for (int i = 0; i < count; i++)
            {
                str += string.Format("{0}:{1},", PlayerData.marshGasTank.thingsList[i].hKey, PlayerData.marshGasTank.thingsList[i].hValue);
            }
         
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}marshgastank"), str);
        }
    }

    private void InitCookerData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}cooker"), string.Empty);
        // An empty key means the cooker was never saved. The method returns with cookerData
        // untouched, although the log text speaks of saving.
        if (string.IsNullOrEmpty(str))
        {
            Debug.Log("暂无厨房数据，不需要保存");
            return;
        }

        // The format is "material1,material2,finish,-learned1,learned2,", with the two halves
        // joined by '-'. The first half has key:value pairs and the second half has recipe ids.
        string[] strArray = str.Split('-');
        if (strArray != null && strArray.Length > 1)
        {
            string[] learnedStrArray = strArray[1].Split(',');
            // learnedList is cleared only when the '-' half exists. A string without '-' leaves
            // the learned recipes as they were.
            PlayerData.cookerData.learnedList.Clear();
            if (learnedStrArray != null && learnedStrArray.Length > 0)
            {
                int length = learnedStrArray.Length;
                for (int i = 0; i < length; i++)
                {
                    if (!string.IsNullOrEmpty(learnedStrArray[i]))
                    {
                        PlayerData.cookerData.learnedList.Add(learnedStrArray[i]);
                    }
                }
            }
        }

        if (strArray != null && strArray.Length > 0)
        {
            var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(strArray[0]);
            int count = data.Count;
            // Slots are filled by position: the first pair goes to material1KV, the second to
            // material2KV and the third to finishKV. Any further pairs are ignored, and missing
            // pairs leave those slots unchanged.
            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    PlayerData.cookerData.material1KV.hKey = data[i].Key;
                    PlayerData.cookerData.material1KV.hValue = data[i].Value;
                }
                else if (i == 1)
                {
                    PlayerData.cookerData.material2KV.hKey = data[i].Key;
                    PlayerData.cookerData.material2KV.hValue = data[i].Value;
                }
                else if (i == 2)
                {
                    PlayerData.cookerData.finishKV.hKey = data[i].Key;
                    PlayerData.cookerData.finishKV.hValue = data[i].Value;
                }
            }
        }
       
        Debug.Log("厨房数据初始化结束 : " + str);
    }

    private void SaveCookerData()
    {
        string str = string.Empty;
        // All three slots are always written, even when a slot holds nothing, so the loader sees
        // the same positions every time.
        str += string.Format("{0}:{1},", PlayerData.cookerData.material1KV.hKey, PlayerData.cookerData.material1KV.hValue);
        str += string.Format("{0}:{1},", PlayerData.cookerData.material2KV.hKey, PlayerData.cookerData.material2KV.hValue);
        str += string.Format("{0}:{1},", PlayerData.cookerData.finishKV.hKey, PlayerData.cookerData.finishKV.hValue);
        // This appends a single '-' character, the separator the loader splits on.
        str += '-';

        int count = PlayerData.cookerData.learnedList.Count;
        for (int i = 0; i < count; i++)
        {
            if (!string.IsNullOrEmpty(PlayerData.cookerData.learnedList[i]))
            {
                str += string.Format("{0},", PlayerData.cookerData.learnedList[i]);
            }
        }
       
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}cooker"), str);
        Debug.Log("厨房数据保存成功：" + str);
    }

    private void InitEquipData()
    {
        //  save:{0}equip  
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}equip"), string.Empty);
        // Cleared before parsing, so an empty stored string leaves no equipment. The empty string
        // splits into one empty entry, which fails the three-part check below.
        PlayerData.equipDic.Clear();
        if (str != null)
        {
            string[] strArray = str.Split(',');
            if (strArray != null)
            {
                int length = strArray.Length;
                for (int i = 0; i < length; i++)
                {
                    string[] tempStr = strArray[i].Split(':');
                    // Each entry is "slot:itemId:value". Entries that do not split into exactly
                    // three parts, such as the trailing empty piece, are ignored. int.Parse throws
                    // on a non-numeric third part.
                    if (tempStr != null && tempStr.Length == 3)
                    {
                        // A repeated slot key throws, because this uses Dictionary.Add.
                        PlayerData.equipDic.Add(tempStr[0], new HKeyValue<string, int>(tempStr[1], int.Parse(tempStr[2])));
                    }
                }
            }
        }
        Debug.Log("装备数据初始化 ：" + str);
    }

    private void SaveEquipData()
    {
        string str = string.Empty;
        foreach (var kvp in PlayerData.equipDic)
        {
            str += string.Format("{0}:{1}:{2},", kvp.Key, kvp.Value.hKey, kvp.Value.hValue);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}equip"), str);
        Debug.Log("装备数据初保存 ：" + str);
    }

    private void InitTradeData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}trade"), string.Empty);
        // The dictionary is not cleared here. It relies on RestoeGameData having created a fresh
        // PlayerData, since the same Add would throw on a key that already exists.
        if (!string.IsNullOrEmpty(str))
        {
            var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
            int count = data.Count;
            for (int i = 0; i < count; i++)
            {
                PlayerData.tradeDic.Add(data[i].Key, data[i].Value);
            }
        }
        Debug.Log("集市数据初始化 ：" + str);
    }

    private void SaveTradeData()
    {
        string str = string.Empty;
        foreach (var kvp in PlayerData.tradeDic)
        {
            // Only offers with time left are saved. AddTime removes an offer once its counter
            // reaches 0, and this filter also drops any zero value that is still present.
            if (kvp.Value > 0)
            {
                str += string.Format("{0}:{1},", kvp.Key, kvp.Value);
            }
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}trade"), str);
        Debug.Log("集市数据存储成功：" + str);
    }

    private void InitSkillData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}skill"), string.Empty);
        // With no stored skills the dictionary stays as PlayerData starts it. GetSkillLevel then
        // returns 0 for every skill.
        if(string.IsNullOrEmpty(str))
        {
            return;
        }
        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        int count = data.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerData.skillDic.Add(data[i].Key, data[i].Value);
        }
        Debug.Log("技能数据初始化成功：" + str);
     
    }

    private void SaveSkillData()
    {
        // An empty dictionary writes nothing, so the previous stored skills remain.
        if (PlayerData.skillDic.Count > 0)
        {
            string str = string.Empty;
            foreach (var kvp in PlayerData.skillDic)
            {
                str += string.Format("{0}:{1},", kvp.Key, kvp.Value);
            }
          
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}skill"), str);
            Debug.Log("技能数据存储成功：" + str);
        }
    }

    private void InitItemDurableData()
    {
        // The stored values are accumulated wear per item id, not remaining durability. An empty
        // key returns before clearing.
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}durable"), string.Empty);
        if(string.IsNullOrEmpty(str))
        {
            return;
        }
        PlayerData.durableDic.Clear();
        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        int count = data.Count;
        for (int i = 0; i < count; i++)
        {
            // DurableChange counts this wear up towards GetMaxDurable.
            PlayerData.durableDic.Add(data[i].Key, data[i].Value);
        }
        Debug.Log("武器耐久初始化成功 ：" + str);

    }

    private void SaveItemDurableData()
    {
        string str = string.Empty;
        foreach (var kvp in PlayerData.durableDic)
        {
            str += string.Format("{0}:{1},", kvp.Key, kvp.Value);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}durable"), str);
        Debug.Log("耐久度数据保存" + str);

    }

    private void InitPlaceOpenData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}placeopen"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            // A save with no stored places opens only "camp".
            str = "camp";
        }
        string[] strArray = str.Split(',');
        PlayerData.placeList.Clear();
        int length = strArray.Length;
        for (int i = 0; i < length; i++)
        {
            string placeStr = strArray[i].Trim();
            if (!string.IsNullOrEmpty(placeStr))
            {
                PlayerData.placeList.Add(placeStr);
                // Each listed place also loads its own data, and a place listed twice is loaded a
                // second time into the same entry.
                InitPlaceData(placeStr);
            }
        }
        Debug.Log("地点开启数据初始化 ： " + str);

    }

    private void SavePlaceOpenData()
    {
        string str = string.Empty;
        int count = PlayerData.placeList.Count;
        for (int i = 0; i < count; i++)
        {
            str += string.Format("{0},", PlayerData.placeList[i]);
            // Only places in placeList have their per-place key written, so a place data entry not
            // in the list is never saved.
            SavePlaceData(PlayerData.placeList[i]);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}placeopen"), str);
        Debug.Log("地点开启数据存储：" + str);
    }

    private void InitPlaceData(string place)
    {
        // An existing entry is cleared and refilled instead of replaced, so references held
        // elsewhere to the PlayerPlaceData object stay valid.
        if (playerData.placeDataDic.ContainsKey(place))
        {
            playerData.placeDataDic[place].Clear();
        }
        else
        {
            playerData.placeDataDic.Add(place, new PlayerPlaceData());
        }

        // The key is "save:" + curSave + "place" + place id, for example "save:TestSaveplacecamp".
        string str = PlayerPrefs.GetString(string.Format("save:{0}place{1}", curSave, place), string.Empty);
        if(!string.IsNullOrEmpty(str))
        {
            //   0:res:{resKey:amount,resKey:amount},1:mst{mstKey:amount,mstKey:amount},  2:things,third:new
            //   资源总数1000                            生物总数10                                 东西         new新     old还是旧地点      
            string[] kvpStr = str.Split('-');
            // The stored form is "res-mst-things-isNew", where the first three parts are key:value
            // lists with trailing commas. Fewer than four parts logs an error and leaves the entry
            // empty.
            if (kvpStr == null || kvpStr.Length < 4)
            {
                Debug.LogError(" 地点数据错误 ：" + str);
                return;
            }
            int length = kvpStr.Length;
            for (int i = 0; i < length; i++)
            {
                // An empty part leaves its list as cleared above. For example,
                // "wood:120,--box:1,-old" has no monsters.
                if (!string.IsNullOrEmpty(kvpStr[i])) 
                {
                    if(i == 3)
                    {
                        // The fourth part is a plain text flag. The table branch sets it to "new",
                        // and it is saved back as it stands.
                        playerData.placeDataDic[place].isNew = kvpStr[i];
                    }
                    else
                    {
                        var splitData = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(kvpStr[i]);
                        if (i == 0)
                        {
                            playerData.placeDataDic[place].resList = splitData;
                        }
                        else if (i == 1)
                        {
                            playerData.placeDataDic[place].mstList = splitData;
                        }
                        else if (i == 2)
                        {
                            playerData.placeDataDic[place].thingsList = splitData;
                        }
                    }
                }
            }
            Debug.Log("地点数据初始化成功（存档初始化）" + str);
        }
        else
        {
            // //初始化
            var placeData = Singleton<DBManager>.Instance.GetPlaceData(place);
            // When the table has no such place, the entry stays in placeDataDic but is empty.
            if (placeData == null)
            {
                Debug.LogError(" 地点数据为空 ：  " + place);
                return ;
            }

            playerData.placeDataDic[place].isNew = "new";
            // Things and monsters come from the place row's key:value strings. Resources come from
            // the resource table, each starting at its Initamount.
            playerData.placeDataDic[place].thingsList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(placeData.Things);

            playerData.placeDataDic[place].mstList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(placeData.Mst);

            var resDataList = Singleton<DBManager>.Instance.GetPlaceResourceDataList(place);
            int resDataCount = resDataList.Count;
            for (int i = 0; i < resDataCount; i++)
            {
                playerData.placeDataDic[place].resList.Add(new HKeyValue<string, float>(resDataList[i].Id, resDataList[i].Initamount));
            }
            Debug.Log("地点数据初始化成功（读表初始化）");
        }
    }

    private void SavePlaceData(string place)
    {
        PlayerPlaceData ppd = null;
        playerData.placeDataDic.TryGetValue(place, out ppd);
        if (ppd == null)
        {
            Debug.LogError("数据保存失败 " + place);
            return;
        }

        string mstArrayStr = string.Empty;
        int length = ppd.mstList.Count;
        for (int i = 0; i < length; i++)
        {
            // Monster amounts are rounded to two decimals, for example 3.456 is written as
            // "wolf:3.46,". The invariant culture keeps '.' as the decimal point.
            mstArrayStr += string.Format(CultureInfo.InvariantCulture, "{0}:{1},", ppd.mstList[i].hKey, System.Math.Round(ppd.mstList[i].hValue, 2));
        }

        string thingStr = string.Empty;
        length = ppd.thingsList.Count;
        for (int i = 0; i < length; i++)
        {
            thingStr += string.Format(CultureInfo.InvariantCulture, "{0}:{1},", ppd.thingsList[i].hKey, System.Math.Round(ppd.thingsList[i].hValue, 2));
        }

        string resArrayStr = string.Empty;
        length = ppd.resList.Count;
        for (int i = 0; i < length; i++)
        {
            // Resource amounts are written unrounded, also in the invariant culture.
            resArrayStr += string.Format(CultureInfo.InvariantCulture, "{0}:{1},", ppd.resList[i].hKey, ppd.resList[i].hValue);
        }
        // The flag comes last with no trailing '-', giving exactly the four parts the loader
        // requires.
        string str = string.Format("{0}-{1}-{2}-{3}", resArrayStr, mstArrayStr, thingStr, ppd.isNew);
        PlayerPrefs.SetString(string.Format("save:{0}place{1}", curSave, place), str);
        Debug.Log("地点数据存储成功 ：" + str);
    }

    private void InitTrapData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}trap"), string.Empty);
        // Each pair is a trap id and its state value, which HandleDayOver and CheckRedPoint
        // compare with UConst.Trap_Unfinished and the two Trap_Complete values. An empty key
        // returns before clearing.
        if(string.IsNullOrEmpty(str))
        {
            return;
        }

        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        int length = data.Count;
        playerData.trapDataList.Clear();
        for (int i = 0; i < length; i++)
        {
            playerData.trapDataList.Add(new HKeyValue<string, int>(data[i].Key, data[i].Value));
        }
        Debug.Log("陷阱数据初始化 ：" + str);
        
    }

    private void SaveTrapData()
    {
        string str = string.Empty;
        int length = playerData.trapDataList.Count;
        for (int i = 0; i < length; i++)
        {
            str += string.Format("{0}:{1},", playerData.trapDataList[i].hKey, playerData.trapDataList[i].hValue);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}trap"), str);
        Debug.Log("陷阱数据存储 " + str);
    }

    private void InitCropData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}crop"), string.Empty);
        if(string.IsNullOrEmpty(str))
        {
            return;
        }

        // Each pair is a crop id and its growth progress. AddTime adds to the progress and
        // compares it with the crop table's Timemax.
        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        int length = data.Count;
        playerData.cropDataList.Clear();
        for (int i = 0; i < length; i++)
        {
            playerData.cropDataList.Add(new HKeyValue<string, int>(data[i].Key, data[i].Value));
        }

    }

    private void SaveCropData()
    {
        string str = string.Empty;
        int length = playerData.cropDataList.Count;
        for (int i = 0; i < length; i++)
        {
            str += string.Format("{0}:{1},", playerData.cropDataList[i].hKey, playerData.cropDataList[i].hValue);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}crop"), str);
        Debug.Log("农田数据存储 " + str);
    }

    /// <summary>
    /// Same pair format as the crop list: brew id and progress, checked against the alco table's
    /// Timemax.
    /// </summary>
    private void InitAlcoData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}alco"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        int length = data.Count;
        playerData.alcoDataList.Clear();
        for (int i = 0; i < length; i++)
        {
            playerData.alcoDataList.Add(new HKeyValue<string, int>(data[i].Key, data[i].Value));
        }
        Debug.Log("酿酒桶数据初始化 ：" + str);
 
    }

    private void SaveAlcoData()
    {
        string str = string.Empty;
        int length = playerData.alcoDataList.Count;
        for (int i = 0; i < length; i++)
        {
            str += string.Format("{0}:{1},", playerData.alcoDataList[i].hKey, playerData.alcoDataList[i].hValue);
        }
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}alco"), str);
        Debug.Log("酿酒桶数据存储 " + str);
    }

    private void InitEvent()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}event"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        // Holds ids of finished events. InitThiefBoolList and InitTrampValue depend on this list,
        // so it is loaded before them.
        playerData.eventList.Clear();
        string[] strArray = str.Split(',');
        int length = strArray.Length;
        for (int i = 0; i < length; i++)
        {
            string tempStr = strArray[i].Trim();
            if (!string.IsNullOrEmpty(tempStr))
            {
                playerData.eventList.Add(tempStr);
            }
        }
        Debug.Log("事件任务初始化成功：" + str);
    }

    private void SaveEvent()
    {
        string str = string.Empty;
        // Nothing is written when no event has finished, which leaves any earlier stored list in
        // place.
        if (playerData.eventList.Count > 0)
        {
            int length = playerData.eventList.Count;
            for (int i = 0; i < length; i++)
            {
                str += string.Format("{0},", playerData.eventList[i]);
            }

            PlayerPrefs.SetString(GetCurSaveKey("save:{0}event"), str);
        }
        Debug.Log("任务事件数据 存储成功 ：" + str);
    }

    private void InitScience()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}science"), string.Empty);
        if(string.IsNullOrEmpty(str))
        {
            return;
        }
      
        // Learned science ids. GetScienceLevel counts how many of these belong to a given type.
        string[] strArray = str.Split(',');
        playerData.scienceList.Clear();
        int length = strArray.Length;
        for (int i = 0; i < length; i++)
        {
            string tempStr = strArray[i].Trim();
            if (!string.IsNullOrEmpty(tempStr))
            {
                playerData.scienceList.Add(tempStr);
            }
        }
        Debug.Log("科研数据初始化成功 :" + str);
    }

    private void SaveScience()
    {
        string str = string.Empty;
        // An empty list writes nothing, so the previous stored list remains.
        if (playerData.scienceList.Count > 0)
        {
            int length = playerData.scienceList.Count;
            for (int i = 0; i < length; i++)
            {
                str += string.Format("{0},", playerData.scienceList[i]);
            }

            PlayerPrefs.SetString(GetCurSaveKey("save:{0}science"), str);
        }
        Debug.Log("科技数据 存储成功 ：" + str);
    }

    private void InitPlayerStateAmount()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}playrestate"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            // A new save starts with temp 0 and the other five stats at 100. AddTime and
            // HandleDeath read these exact keys, and PlayerStateChange ignores any key missing
            // from this dictionary.
            str = "temp:0,full:100,moist:100,hp:100,ps:100,san:100";
        }

        var data = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(str);
        playerData.playerStateAmountDic.Clear();
        int length = data.Count;
        for (int i = 0; i < length; i++)
        {
            playerData.playerStateAmountDic.Add(data[i].hKey, data[i].hValue);
        }
        Debug.Log("玩家状态数据初始化成功 ： " + str);
    }

    private void SavePlayerStateAmount()
    {
        string str = string.Empty;
        if (playerData.playerStateAmountDic.Count > 0)
        {
            foreach (var kvp in playerData.playerStateAmountDic)
            {
                // Stats are saved to one decimal in the invariant culture, so a hunger value of
                // 57.26 is stored as "full:57.3,".
                str += string.Format(CultureInfo.InvariantCulture, "{0}:{1},", kvp.Key, System.Math.Round(kvp.Value, 1));
            }
          
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}playrestate"), str);
        }
  
        Debug.Log("玩家状态数据 存储成功 ：" + str);
    }

    private void InitBigBoxData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}bigbox"), string.Empty);
        if(string.IsNullOrEmpty(str))
        {
            //没有
            PlayerData.bigBoxItemCountList.Clear();
            return;
        }
        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        PlayerData.bigBoxItemCountList.Clear();
        foreach (var kvp in data)
        {
            PlayerData.bigBoxItemCountList.Add(new HKeyValue<string, int>(kvp.Key, kvp.Value));
        }
        Debug.Log("大箱子数据 读取成功 ："+str);

    }

    private void SaveBigBoxData()
    {
        string str = string.Empty;

        int length = PlayerData.bigBoxItemCountList.Count;
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                str += string.Format("{0}:{1},", PlayerData.bigBoxItemCountList[i].hKey, PlayerData.bigBoxItemCountList[i].hValue);
            }
          
        }

        // Always written, even as an empty string, so an emptied box reloads as empty.
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}bigbox"), str);
        Debug.Log("大箱子数据 存储成功 ："+str);
    }

    private void InitBgaData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}bag"), string.Empty);
        // An empty key only happens on a fresh save, which starts with the three starter items.
        if(string.IsNullOrEmpty(str))
        {
            Debug.LogError("首次进入游戏，哈哈哈");
            str = "axe:1,water:2,bread:2";
        }
        else if(str.Equals("0"))
        {
            PlayerData.bagItemCountList.Clear();
            Debug.Log("背包是空的呢 ：" + str);
            return;
        }

        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        PlayerData.bagItemCountList.Clear();
        foreach (var kvp in data)
        {
            PlayerData.bagItemCountList.Add(new HKeyValue<string, int>(kvp.Key, kvp.Value));
        }
        Debug.Log("背包数据 读取成功 ：" + str);
    }

    private void SaveBagData()
    {
        string str = string.Empty;

        int length = PlayerData.bagItemCountList.Count;
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                str += string.Format("{0}:{1},", PlayerData.bagItemCountList[i].hKey, PlayerData.bagItemCountList[i].hValue);
            }
           
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}bag"), str);
        }
        else
        {
            // The "0" marker is written instead of an empty string so InitBgaData can tell a saved
            // empty bag from a save that never existed.
            PlayerPrefs.SetString(GetCurSaveKey("save:{0}bag"), "0");

        }
       
        Debug.Log("背包数据 存储成功 ："+ str);
    }

    private void InitBuildingData()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}building"), string.Empty);
        if (string.IsNullOrEmpty(str))
        {
            // A new save has only the "build" entry at level 0. GetBuindingLevel returns 0 for any
            // building not present.
            str = "build:0";
        }

        var data = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(str);
        PlayerData.buildingUpdateDic.Clear();
        foreach (var kvp in data)
        {
            PlayerData.buildingUpdateDic.Add(kvp.Key, kvp.Value);
        }
        Debug.Log("建筑信息 读取成功 ：" + str);
    }

    private void SaveBuildingData()
    {
        string str = string.Empty;

        if (PlayerData.buildingUpdateDic.Count > 0)
        {
            foreach (var kvp in PlayerData.buildingUpdateDic)
            {
                str += string.Format("{0}:{1},", kvp.Key, kvp.Value);
            }
        }
        // Always written, so removed buildings stay removed after reload.
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}building"), str);
        Debug.Log("建筑信息 保存成功 ：" + str);
    }

    private void InitTime()
    {
        string str = PlayerPrefs.GetString(GetCurSaveKey("save:{0}time"), string.Empty);
        
        if(string.IsNullOrEmpty(str))
        {
            // A new save starts on day 1 at hour 6. Random.value lies in [0, 1], so seasonOffset
            // is 0 (spring) with chance about 0.6 and 2 (autumn) otherwise.
            if (Random.value > 0.4f)
            {
                str = "1,6,0";
            }
            else
            {
                str = "1,6,2";
            }
        }

        // The stored form is "day,hour,seasonOffset". A string with fewer than three fields throws
        // on indexing, and the hour is parsed with the invariant culture to match SaveCurTime.
        string[] strArray = str.Split(',');
        day = int.Parse(strArray[0]);
        hour = float.Parse(strArray[1], CultureInfo.InvariantCulture);
        seasonOffset = int.Parse(strArray[2]);
        curSeason = GetSeason(day);
        Debug.Log(string.Format("当前季节{0} day:{1} hour:{2} seasonOffset:{3}", curSeason, day, hour, seasonOffset));
        Debug.Log(str);

    }

	/// <summary>
	/// A save without a camp value gets "0".
	/// </summary>
	public void InitCamp(){
		playerData.camp = PlayerPrefs.GetString(GetCurSaveKey("save:{0}camp"), "0");
		Debug.Log ("初始化阵营:"+playerData.camp);
	}

	public void SaveCamp(){
		PlayerPrefs.SetString (GetCurSaveKey ("save:{0}camp"),playerData.camp);
	}

    private void SaveCurTime()
    {
        // The invariant culture keeps the decimal point as '.', so day 3 at hour 6.5 with offset 2
        // is written as "3,6.5,2".
        string str = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", day, hour, seasonOffset);
        PlayerPrefs.SetString(GetCurSaveKey("save:{0}time"), str);
        Debug.Log("时间存储成功：" + str);
    }

    public string GetSeason(int _day)
    {
        // Each season lasts 15 days and the offset shifts the start of the cycle. With offset 2,
        // day 1 gives (2 + 0) % 4 = 2 (autumn) and day 30 gives (2 + 2) % 4 = 0 (spring).
        seasonNumber = (seasonOffset + _day / UConst.SEASON_CIRCLE) % 4;
        // The result stays empty only if seasonNumber falls outside 0 to 3. C# % keeps the sign of
        // a negative sum, so only a negative day or offset can cause this.
        string season = string.Empty;
        switch (seasonNumber)
        {
            case 0:
                season = "spring";
                break;
            case 1:
                season = "summer";
                break;
            case 2:
                season = "autumn";
                break;
            case 3:
                season = "winter";
                break;
        }
        return season;
    }

    #endregion
    #endregion

    /// <summary>
    /// Runs after InitPlayerData because every size below reads the loaded science list or building
    /// levels, and the marsh gas tank reads the toilet level.
    /// </summary>
    private void InitGameData()
    {
        InitMarshGasTankData();
        InitBagSize();
        InitBigBoxSize();
        InitTrapSize();
        InitCropSize();
        InitAlcoSize();
    }

    public void InitBagSize()
    {
        // Each learned science entry of type "bagSizeBonus" adds one slot. AddScience reruns this
        // when such an entry is learned.
        bagSize = UConst.BAG_BASE_SIZE + GetScienceLevel("bagSizeBonus");
        Debug.Log("背包大小初始化完毕 : "+bagSize);
    }

    public void InitBigBoxSize()
    {
        // Each big box building level adds four slots, so level 2 gives UConst.BIG_BOX_BASE_SIZE +
        // 8.
        bigBoxSize = UConst.BIG_BOX_BASE_SIZE + GetBuindingLevel("bigBox") * 4;
        Debug.Log("大箱子容量初始化完毕 ："+bigBoxSize);
    }

    private void InitTrapSize()
    { 
        // Two trap slots plus one for each learned "trapSizeBonus" entry.
        trapSize = 2+GetScienceLevel("trapSizeBonus");
    }

    private void InitCropSize()
    {
        // Crops and brews use the same base, UConst.WAIT_MAKE_BASE_SIZE, with separate science
        // bonuses.
        cropSize = UConst.WAIT_MAKE_BASE_SIZE + GetScienceLevel("farmSizeBonus");
    }

    private void InitAlcoSize()
    {
        alcoSize = UConst.WAIT_MAKE_BASE_SIZE + GetScienceLevel("alcoSizeBonus");
    }

    public void UseItem(string id,int count,ItemUseSource itemUseSource = ItemUseSource.BagAndBox)
    {
        // Both indices are found before any change and reused for removal at the end. The two
        // lists are separate, so removing from one does not shift the other's index.
        int indexA = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bagItemCountList);
        int indexB = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bigBoxItemCountList);
        if (itemUseSource == ItemUseSource.Bag)
        {
            // A bag that holds too few leaves everything unchanged, with no partial use.
            if (indexA >= 0 && PlayerData.bagItemCountList[indexA].hValue >= count)
            {
                PlayerData.bagItemCountList[indexA].hValue -= count;
            }
          
        }
        else if (itemUseSource == ItemUseSource.BagAndBox)
        {
            // The bag is used first, then the box. When neither holds enough alone, the last
            // branch empties the bag entry and takes the rest from the box. With bag 2, box 5 and
            // count 4, the box drops to 3 and the bag entry is removed.
            if (indexA >= 0 && PlayerData.bagItemCountList[indexA].hValue >= count)
            {
                PlayerData.bagItemCountList[indexA].hValue -= count;
            }
            else if (indexB >= 0 && PlayerData.bigBoxItemCountList[indexB].hValue >= count)
            {
                PlayerData.bigBoxItemCountList[indexB].hValue -= count;
            }
            else
            {
                PlayerData.bigBoxItemCountList[indexB].hValue -= count - PlayerData.bagItemCountList[indexA].hValue;
                PlayerData.bagItemCountList[indexA].hValue = 0;
            }

        }
        else if (itemUseSource == ItemUseSource.Box)
        {
            if (indexB >= 0 && PlayerData.bigBoxItemCountList[indexB].hValue >= count)
            {
                PlayerData.bigBoxItemCountList[indexB].hValue -= count;
            }
        }

        // Entries at 0 or below are dropped. "Event_UpdateBag" is pushed afterwards even when
        // nothing changed.
        if (indexB >= 0 && PlayerData.bigBoxItemCountList[indexB].hValue < 1)
        {
            PlayerData.bigBoxItemCountList.RemoveAt(indexB);
        }
        if (indexA >= 0 && PlayerData.bagItemCountList[indexA].hValue < 1)
        {
            PlayerData.bagItemCountList.RemoveAt(indexA);
        }
        EventManager.Instance.PushEvent("Event_UpdateBag", null);
    }

    public bool CheckItem(string id,int count = 1,bool bagOnly = true)
    {
        int indexA = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bagItemCountList);
        int indexB = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bigBoxItemCountList);
        // With bagOnly, the big box is ignored. Otherwise the two stacks are summed, so bag 1 and
        // box 2 satisfy a count of 3.
        if (bagOnly)
        {
            if (indexA >= 0 && PlayerData.bagItemCountList[indexA].hValue >= count)
            {
                return true;
            }
        }
        else
        {
            int bagCount = 0;
            int bigBoxCount = 0;
            if (indexA >= 0)
            {
                bagCount = PlayerData.bagItemCountList[indexA].hValue;
            }
            if (indexB >= 0)
            {
                bigBoxCount = PlayerData.bigBoxItemCountList[indexB].hValue;
            }

            if (bigBoxCount + bagCount >= count)
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <param name="count">物品数量</param>
    /// <param name="isBag">添加到哪里</param>
    /// <returns></returns>
    public bool AddItem(string id,int count, bool isBag = true)
    {

        // An existing stack always grows with no slot check. A new id needs a free slot, and when
        // there is none the method shows a tip and returns false without adding anything.
        if (isBag)
        {
            int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bagItemCountList);
            if (index >= 0)
            {
                PlayerData.bagItemCountList[index].hValue += count;
            }
            else
            {
                if (PlayerData.bagItemCountList.Count < bagSize)
                {
                    PlayerData.bagItemCountList.Add(new HKeyValue<string, int>(id, count));
                }
                else
                {
                    Debug.LogError("背包已经满了,整理一下吧");
                    UIManager.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip(Localization.Instance.GetString("tip_bag_full"), 1);
                    return false;
                }
            }
            // Only the bag path pushes "Event_UpdateBag". The big box path raises no event.
            EventManager.Instance.PushEvent("Event_UpdateBag", null);
        }
        else
        {
            int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bigBoxItemCountList);
            if (index >= 0)
            {
                PlayerData.bigBoxItemCountList[index].hValue += count;
            }
            else
            {
                if (PlayerData.bigBoxItemCountList.Count < bigBoxSize)
                {
                    PlayerData.bigBoxItemCountList.Add(new HKeyValue<string, int>(id, count));
                }
                else
                {
                    Debug.LogError("大箱子已经满了,整理一下吧");
                    UIManager.Instance.GetPanel<MessageTipUI>("MessageTipUI").ShowTip(Localization.Instance.GetString("tip_box_full"), 1);
                    return false;
                }
            }
        }
        return true;   
    }

    public int GetItemCount(string id,bool bagOnly = true)
    {
        int bagCount = 0;
        // Missing ids count as 0. With bagOnly false, the big box stack is added to the bag count.
        int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bagItemCountList);
        if (index >= 0)
        {
            bagCount = PlayerData.bagItemCountList[index].hValue;
        }
        if (bagOnly)
        {
            return bagCount;
        }
        else
        {
            index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, PlayerData.bigBoxItemCountList);
            if (index >= 0)
            {
                bagCount += PlayerData.bigBoxItemCountList[index].hValue;
            }
            return bagCount;
        }
    }

    public void HandleClickItem(string id, ItemUseSource itemUseSource)
    {
        // Dispatches on the item table's Type. Unknown types fall through to the default branch
        // and do nothing.
        var data = Singleton<DBManager>.Instance.GetItemData(id);
        if (data == null)
        {
            Debug.LogError("item data is null  : "+id);
            return;
        }

        switch(data.Type)
        {
            case "cooked":
            case "food":
            case "poizon":
                // The item's Effect string is parsed as stat:amount pairs and added, because
                // isNegative is false. The sign of each amount decides whether the stat rises or
                // falls. One item is then taken from the chosen source.
                var tempList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(data.Effect);
                PlayerStateChange (tempList,false);

                UseItem(id, 1, itemUseSource);

                if(data.Type.Equals("cooked") || data.Type.Equals("food"))
                {
                    if (data.Isdrink)
                    {
                        SoundManager.Instance.PlayAudio("drink",false,1);
                    }
                    else
                    {
                        SoundManager.Instance.PlayAudio("eat",false,1);
                    }
                }
                else if (data.Type.Equals("poizon"))
                {
                    SoundManager.Instance.PlayAudio("drink", false, 1f);
                }
                break;
			case "tool":
                if (data.Id.Equals("scroll"))
                {
                    // A scroll cannot be used in battle. Outside a dungeon nothing happens and the
                    // scroll is kept. In a dungeon the scroll is always taken from the bag,
                    // whatever source was clicked.
                    if (BattleManager.Instance.inBattle)
                    {
                        GlobalFunction.Instance.ShowTip(Localization.Instance.GetString("tip_cant_use_scroll_inbattle"), 2);
                        return;
                    }

                    if (DungeonManager.Instance.InDungeon)
                    {
                        DungeonManager.Instance.ExitDungeon();
                        SoundManager.Instance.PlayAudio("scroll",false,1);
                        GameManager.Instance.UseItem("scroll", 1, ItemUseSource.Bag);
                    }
                }
                else if (data.Id.Equals("energyBall") || data.Id.Equals("durableBall"))
                {
                    // Every wear entry for an item whose Weapontype matches this item's Durablerec
                    // is deleted, which restores those items to full durability because GetDurable
                    // returns 0 for missing ids. The ids are collected first because a Dictionary
                    // cannot be changed inside its own foreach.
                    var removeList = new List<string>();
                    foreach (var kvp in playerData.durableDic)
                    {
                        var iData = Singleton<DBManager>.Instance.GetItemData(kvp.Key);
                        if (iData != null && iData.Weapontype.Equals(data.Durablerec))
                        {
                            removeList.Add(kvp.Key);
                        }
                    }

                    int removeCount = removeList.Count;
                    for (int i = 0; i < removeCount; i++)
                    {
                        playerData.durableDic.Remove(removeList[i]);
                    }
                    UseItem(id, 1, itemUseSource);
                    EventManager.Instance.PushEvent("Event_UpdateBag", null);

                    // A Sound value of "0" means the item has no sound of its own, and the generic
                    // "pick" sound plays instead.
                    if (!data.Sound.Equals("0"))
                    {
                        SoundManager.Instance.PlayAudio(data.Sound, false, 1f);
                    }
                    else
                    {
                        SoundManager.Instance.PlayAudio("pick",false,1);
                    }

                }
                break;
            case "equip":
                Debug.Log("打开装备穿戴界面");
                UICtrl.Instance.equip.Show();
                break;
            case "special":
                // An Upgrade of "0" means no skill. The item is used up only when it raises a
                // skill, but a sound plays either way.
                if(!data.Upgrade.Equals("0"))
                {
                    AddSkillLevel(data.Upgrade);
                    UseItem(id, 1, itemUseSource);
                }

                if (data.Isdrink)
                {
                    SoundManager.Instance.PlayAudio("drink",false,1);
                }
                else
                {
                    SoundManager.Instance.PlayAudio("scroll",false,1);
                }
                break;
            default :
           		break;
        }

    }

    public bool AddItemToMarshGas(string id, int amount)
    {
        // Adding to an existing tank entry always succeeds. A new id needs a free place under
        // UConst.Toilet_MarshGasThingsCount, and the method returns false when the tank is full.
        int length = PlayerData.marshGasTank.thingsList.Count;
        for (int i = 0; i < length; i++)
        {
            if (playerData.marshGasTank.thingsList[i].hKey.Equals(id))
            {
                playerData.marshGasTank.thingsList[i].hValue += amount;
                return true;
            }
        }

        if (length < UConst.Toilet_MarshGasThingsCount)
        {
            playerData.marshGasTank.thingsList.Add(new HKeyValue<string, int>(id, amount));
            return true;
        }

        return false;
    }

    public List<string> GetAllWeaponsIdInBag()
    {
        var list = new List<string>();
        // "noWeapon" is always first, so a weapon picker always has the empty choice. Only bag
        // items of Type "weapon" follow.
        list.Add("noWeapon");
        int length = playerData.bagItemCountList.Count;
        for (int i = 0; i < length; i++)
        {
            var data = Singleton<DBManager>.Instance.GetItemData(playerData.bagItemCountList[i].hKey);
            if (data != null && data.Type.Equals("weapon"))
            {
                list.Add(playerData.bagItemCountList[i].hKey);
            }
        }
        return list;
    }

    public void AddNewPlace(string placeId)
    {
        // Duplicates are not checked. InitPlaceData reloads an existing place from its save key,
        // or from the tables when no key exists.
        playerData.placeList.Add(placeId);
        InitPlaceData(placeId);
        Debug.Log("添加新的地点了 " + placeId);
    }

    public void AddSkillLevel(string id)
    {
        // An unknown skill starts at level 1. The skill red point is shown on every level gain.
        if (playerData.skillDic.ContainsKey(id))
        {
            playerData.skillDic[id]++;
        }
        else
        {
            playerData.skillDic.Add(id, 1);
        }
        UICtrl.Instance.building.ShowSkillRedPoint(true);
    }

    public void AddBuildingLevel(string id)
    {
        // Used for both the first build (level 1) and each upgrade.
        if (playerData.buildingUpdateDic.ContainsKey(id))
        {
            playerData.buildingUpdateDic[id]++;
        }
        else
        {
            playerData.buildingUpdateDic.Add(id, 1);
        }
    }

    /// <summary>
    /// Sends the same key:value list to stats and to durability. Stat keys change stats, and item
    /// ids with Durable above 0 gain wear. With the default isNegative true, {hp:5, axe:1} lowers
    /// hp by 5 and adds 1 wear to the axe.
    /// </summary>
    public void PlayerStateUse(List<HKeyValue<string, int>> kvpList,bool isNegative = true)
    {
        PlayerStateChange(kvpList, isNegative);
        DurableChange(kvpList, isNegative);
    }

    public void PlayerStateUse(string sKey, int sValue, bool isNegative)
    {
        PlayerStateChange(sKey, sValue, isNegative);
        DurableChange(sKey, sValue, isNegative);
    }

    public void DurableChange(List<HKeyValue<string,int>> kvList, bool isNegative = false)
    {
        if (kvList == null || kvList.Count < 1)
        {
            return;
        }
        int length = kvList.Count;
        for (int i = 0; i < length; i++)
        {
            DurableChange(kvList[i].hKey, kvList[i].hValue, isNegative);
        }
    }

    public void DurableChange(string sKey, int sValue, bool isNegative = false)
    {
        // The first use of an item that has durability creates its wear counter at 0. Ids without
        // durability never get an entry and are ignored below.
        if (!playerData.durableDic.ContainsKey(sKey))
        {
            ItemData tData = Singleton<DBManager>.Instance.GetItemData(sKey);
            if (tData!= null && tData.Durable > 0){
                PlayerData.durableDic.Add(sKey, 0);
            }
        }

        if (PlayerData.durableDic.ContainsKey(sKey))
        {
            // The sign is the reverse of PlayerStateChange: isNegative true adds wear and false
            // removes it.
            if (!isNegative)
            {
                PlayerData.durableDic[sKey] -= sValue;
            }
            else
            {
                PlayerData.durableDic[sKey] += sValue;
            }

            // When wear reaches the maximum, one item leaves the bag. If more remain, the counter
            // restarts at 0 for the next one and any excess is dropped. With max 10, wear 9 and
            // +2, one axe is used and a remaining axe starts again at 0.
            if (PlayerData.durableDic[sKey] >= GetMaxDurable(sKey))
            {
                UseItem(sKey, 1, ItemUseSource.Bag);
                if (!CheckItem(sKey, 1, true))
                {
                    PlayerData.durableDic.Remove(sKey);
                }
                else
                {
                    PlayerData.durableDic[sKey] = 0;
                }

            }

            EventManager.Instance.PushEvent("Event_UpdateBag", null);
        }
    }

    public void PlayerStateChange(List<HKeyValue<string, int>> kvList,bool isNegative)
    {
        if (kvList == null || kvList.Count < 1)
        {
            return;
        }
        int length = kvList.Count;
        for (int i = 0; i < length; i++)
        {
            // The integer amounts are passed to the float overload one by one, so each pair runs
            // its own death check and event.
            PlayerStateChange(kvList[i].hKey, kvList[i].hValue,isNegative);
        }
    }

    public void PlayerStateChange(string sKey,float sValue,bool isNegative)
    {
        // Keys not already in the dictionary are ignored entirely: there is no clamp, no death
        // check and no event.
        if (PlayerData.playerStateAmountDic.ContainsKey(sKey))
        {
            if (isNegative)
            {
                PlayerData.playerStateAmountDic[sKey] -= sValue;
            }
            else
            {
                PlayerData.playerStateAmountDic[sKey] += sValue;
            }

            // Every stat is capped at GetMaxState from above. Only "san" is held at 0 from below,
            // so hp, full, moist, ps and temp can go negative, which CheckDeath and AddTime rely
            // on.
            if (PlayerData.playerStateAmountDic[sKey] > GetMaxState(sKey))
            {
                PlayerData.playerStateAmountDic[sKey] = GetMaxState(sKey);
            }
            if(PlayerData.playerStateAmountDic["san"] < 0)
            {
                playerData.playerStateAmountDic["san"] = 0;
            }
            // Every single stat change runs the death check, so a death can be handled in the
            // middle of a longer update.
            CheckDeath();
            EventManager.Instance.PushEvent("Event_StateChange", null);
        }
    }

    /// <summary>
    /// Stats are read through GetPlayerStateAmount, which rounds up. A value of 0.2 counts as 1 and
    /// is alive, while -0.5 counts as 0 and is dead. The order is hp, then full, then moist.
    /// </summary>
    public bool CheckDeath()
    {
        if (Mode.Equals("DEBUG"))
        {
            return false;
        }
        //死亡
        if (GetPlayerStateAmount("hp") <= 0)
        {
            // Zero hp combined with zero ps in cold weather counts as freezing instead of health
            // loss. The first death reason found is the one shown.
            if (GetPlayerStateAmount("ps") == 0)
            {
                if (GetTempDesc().Equals("cold") || GetTempDesc().Equals("veryCold"))
                {
                    HandleDeath("frozen");
                    return true;
                }
            }
            HandleDeath("health");
            return true;
        }
        if (GetPlayerStateAmount("full") <= 0)
        {
            HandleDeath("hunger");
            return true;
        }
        if (GetPlayerStateAmount("moist") <= 0)
        {
            HandleDeath("thirsty");
            return true;
        }
        return false;
    }

    private void HandleDeath(string reason)
    {
        // The same localised death text is logged and passed to the game over screen.
        Debug.LogError(GlobalFunction.Instance.GetDeathReasonDesc(reason));
        UICtrl.Instance.gameOver.Show(GlobalFunction.Instance.GetDeathReasonDesc(reason));
    }

    public int GetBagEmptyCount()
    {
        // Counts free bag slots, which are distinct ids, not item amounts.
        int ret = bagSize - PlayerData.bagItemCountList.Count;
        return ret;
    }

    public int GetBigBoxEmptyCount(){
        int ret = bigBoxSize - PlayerData.bigBoxItemCountList.Count;
        return ret;
    }

    public void UseTime(float timeNeed,System.Action callBack = null, string actionDesc = "")
    {
        // Zero time runs the callback at once and changes no state.
        if (timeNeed == 0)
        {
            if (callBack != null)
            {
                callBack();
            }
            return;
        }

        // The waiting time shown is half the game hours, compressed logarithmically above 5. For
        // 20 hours, half is 10, giving 5 + ln 5, about 6.61. Just above 5 the log is negative, so
        // 11 hours maps to 5.5 and then to about 4.31.
        float time = timeNeed * 0.5f;
        if (time > 5)
        {
            time = 5 + Mathf.Log(time - 5);
        }

        System.Action handle = () =>
        {
            AddTime(timeNeed);
            if (callBack != null)
            {
                callBack();
            }
            
        };

        // A shown time under 1, which means under 2 game hours, is applied at once with no time
        // UI.
        if (time < 1)
        {
            handle();
        }
        else
        {
            UICtrl.Instance.uiTime.Show(time, handle, actionDesc);
        }
        
    }

    public void AddTime(float timeNeed)
    {
        Debug.Log("添加时间： " + timeNeed +" 当前时间："+hour);
        int manageLevel = GetSkillLevel("manage");
        float hourTemp = hour + timeNeed;
        // Night hours are measured from the hour before it changes. The end point may pass 24,
        // which GetTimeInNight wraps.
        float inNight = GetTimeInNight(hour, hourTemp);
        hour += timeNeed;

        // Handles jumps across several days. From hour 6, adding 50 runs HandleDayOver twice and
        // ends at hour 8. HandleDayOver receives the day that is ending.
        while (hour >= 24)
        {
            hour -= 24;
            HandleDayOver(day);
            day++;
            curSeason = GetSeason(day);
        }

        int itemsTemp = 0;
        // temp更新
        var upMul = new List<float>();
        var downMul = new List<float>();
        var belongList = PlayerData.GetEquipList();
        int length = belongList.Count;
        
        for (int i = 0; i < length; i++)
        {
            ItemData iData = belongList[i];

            // Equipment shifts the target temperature and collects multipliers for the warming and
            // cooling rates. Entries of 0 or less are ignored.
            itemsTemp += iData.Tempbuff;
            if (iData.Tempdownmul > 0)
            {
                downMul.Add(iData.Tempdownmul);
            }
            if (iData.Tempupmul > 0)
            {
                upMul.Add(iData.Tempupmul);
            }
            // A Rec of "0" means no recovery. Otherwise each key:value pair restores that stat per
            // hour, so "hp:2" over 3 hours adds 6 hp, capped at the maximum.
            if (!iData.Rec.Equals("0"))
            {
                var list  = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(iData.Rec);
                int recCount = list.Count;
                for (int j = 0; j < recCount; j++)
                {
                    PlayerStateChange(list[j].Key, timeNeed * list[j].Value, false);
                    int max = GetMaxState(list[j].Key);
                    if (PlayerData.playerStateAmountDic[list[j].Key] > max)
                    {
                        PlayerData.playerStateAmountDic[list[j].Key] = max;
                    }
                }
            }
        }

        // The target temperature is the seasonal environment value plus equipment bonuses plus the
        // current place's Temp.
        int t = GetEnviromentTempp(day);
        t += itemsTemp;
        t += GetCurPlaceData().Temp;
        int curTemp = GetPlayerStateAmount("temp");


        // The temperature moves toward the target at UConst.Temp_Mul per hour. When the current
        // value already equals the target, the move is negative and the clamp below puts it back
        // on the target.
        float change = t - curTemp > 0 ? timeNeed : -timeNeed;
        change *= UConst.Temp_Mul;

        // Cooling is scaled by every cooling multiplier and warming by every warming multiplier,
        // so two multipliers of 0.5 make cooling four times slower.
        if (change < 0)
        {
            length = downMul.Count;
            for (int i = 0; i < length; i++)
            {
                change *= downMul[i];
            }
        }

        if (change >0)
        {
            length = upMul.Count;
            for (int i = 0; i < length; i++)
            {
                change *= upMul[i];
            }
        }


        PlayerStateChange("temp",  change, false);

        // The value is clamped at the target so it cannot pass it, when warming and when cooling.
        if ((change > 0 && GetPlayerStateAmount("temp") > t) || (change < 0 && GetPlayerStateAmount("temp") < t))
        {
            PlayerData.playerStateAmountDic["temp"] = t;
        }


        // Below -20 degrees, stamina drains at one tenth of a point per degree below -20 per hour.
        // At -30 for 2 hours that costs 2 ps.
        if (GetPlayerStateAmount("temp") < -20)
        {
            PlayerStateChange("ps", timeNeed * (-20 - GetPlayerStateAmount("temp")) / 10, true);
        }
        // Stamina below 0 spills into hp: ps at -3 lowers hp by 3 and resets ps to 0. Because the
        // check rounds up, ps at -0.4 reads as 0 and does not spill.
        if (GetPlayerStateAmount("ps") < 0)
        {
            PlayerStateChange("hp", GetPlayerStateAmount("ps"), false);
            PlayerData.playerStateAmountDic["ps"] = 0;
        }

        // Above 20 degrees, moisture drains in the same way, one tenth of a point per degree over
        // 20 per hour.
        if (GetPlayerStateAmount("temp") > 20)
        {
            PlayerStateChange("moist", timeNeed * (GetPlayerStateAmount("temp") - 20) / 10, true);
        }

        PlayerStateChange("full", UConst.FULL_DESC_PER_HOUR * timeNeed, true);
        PlayerStateChange("moist", UConst.MOIST_DESC_PER_HOUR * timeNeed, true);
        // Away from home, sanity falls only for the night hours inside this step.
        if (!curPlaceId.Equals("home"))
        {
            PlayerStateChange("san", UConst.SAN_DESC_PER_HOUR * inNight, true);
        }

        // Sanity drifts by how full all stats are compared with their maxima. For temperature,
        // closeness to 0 counts: its term is max minus twice its absolute value. With every stat
        // at its maximum and temp 0 the ratio is 1, and san rises by 0.3 of its maximum divided by
        // 100. This amount does not scale with the elapsed time.
        float totalValueTemp = 0;
        int totalValueMax = 0;
        foreach (var kvp in PlayerData.playerStateAmountDic)
        {
            totalValueMax += GetMaxState(kvp.Key);
            if (kvp.Key.Equals("temp"))
            {
                totalValueTemp += GetMaxState(kvp.Key) - 2 * Mathf.Abs(GetPlayerStateAmount(kvp.Key));
            }
            else
            {
                totalValueTemp += GetPlayerStateAmount(kvp.Key);
            }
        }
        float totalPercentTemp = totalValueTemp * 1.0f / (totalValueMax * 1.0f);
        PlayerStateChange("san", (totalPercentTemp - 0.7f) * GetMaxState("san") / 100, false);
        if (PlayerData.playerStateAmountDic["san"] > GetMaxState("san"))
        {
            PlayerData.playerStateAmountDic["san"] = GetMaxState("san");
        }
        if (PlayerData.playerStateAmountDic["san"] < 0)
        {
            PlayerData.playerStateAmountDic["san"] = 0;
        }

        //更新冷却时间信息
        List<string> keyListTemp = new List<string>();
        foreach (var kvp in PlayerData.coolDownDic)
        {
            keyListTemp.Add(kvp.Key);
        }
        length = keyListTemp.Count;
        for (int i = 0; i < length; i++)
        {
            PlayerData.coolDownDic[keyListTemp[i]] -= timeNeed;
            if (PlayerData.coolDownDic[keyListTemp[i]] <= 0)
            {
                PlayerData.coolDownDic[keyListTemp[i]] = 0;
                if (keyListTemp[i].Equals("shit"))
                {
                    UICtrl.Instance.building.ShowRedPoint("toilet", true);
                }
            }
            else
            {
                if (keyListTemp[i].Equals("shit"))
                {
                    UICtrl.Instance.building.ShowRedPoint("toilet", false);
                }
            }
        }
        keyListTemp.Clear();

        foreach (var kvp in playerData.tradeDic)
        {
            keyListTemp.Add(kvp.Key);
        }
        length = keyListTemp.Count;
        for (int i = 0; i < length; i++)
        {
            // Trade timers drop by rounded hours. Mathf.RoundToInt rounds halves to even, so a 0.5
            // hour step takes nothing off and 1.5 takes 2. Steps under half an hour never expire
            // an offer.
            PlayerData.tradeDic[keyListTemp[i]] -= Mathf.RoundToInt(timeNeed);
            if (PlayerData.tradeDic[keyListTemp[i]] <= 0)
            {
                PlayerData.tradeDic.Remove(keyListTemp[i]);
                UICtrl.Instance.building.ShowTradeRedPoint();
            }
        }

        //更新农作物信息
        if (!curSeason.Equals("winter"))
        {
            length = playerData.cropDataList.Count;
            for (int i = 0; i < length; i++)
            {
                if (curSeason.Equals("spring"))
                {
                    PlayerData.cropDataList[i].hValue += Mathf.RoundToInt(timeNeed * 2 * (1 + manageLevel));
                }
                else
                {
                    PlayerData.cropDataList[i].hValue += Mathf.RoundToInt(timeNeed * (1 + manageLevel));
                }
                // A crop is ready once its progress reaches the crop table's Timemax, which turns
                // on the farm red point.
                if (PlayerData.cropDataList[i].hValue >= Singleton<DBManager>.Instance.GetCropData(PlayerData.cropDataList[i].hKey).Timemax)
                {
                    UICtrl.Instance.building.ShowRedPoint("farm",true);
                }
            }

            length = PlayerData.alcoDataList.Count;
            for (int i = 0; i < length; i++)
            {
                PlayerData.alcoDataList[i].hValue += Mathf.RoundToInt(timeNeed * (1 + manageLevel));
                if (PlayerData.alcoDataList[i].hValue >= Singleton<DBManager>.Instance.GetAlcoData(PlayerData.alcoDataList[i].hKey).Timemax)
                {
                    UICtrl.Instance.building.ShowRedPoint("alco", true);
                }
            }
        }

        // A final death check runs after all stats have settled, then listeners refresh state and
        // time.
        CheckDeath();
        EventManager.Instance.PushEvent("Event_StateChange", null);
        EventManager.Instance.PushEvent("Event_TimeChange", null);
    }

    /// <summary>
    /// The parameter is the day that is ending and hides the day field, so the trade timing, the
    /// season update and the robbery check below all use this value.
    /// </summary>
    public void HandleDayOver(int day)
    {
        int manageLevel = GetSkillLevel("manage");
        List<string> listTemp = new List<string>();
        //unity 5.3 foreach 表达式中不能改变其中的变量，所以建立一个list来存放key，采用for方式读取原字典中的数据，并赋值给现在的字典中的key value
        foreach (var kvp in PlayerData.placeDataDic)
        {
            listTemp.Add(kvp.Key);
        }
        int length = listTemp.Count;
        for (int i = 0; i < length; i++)
        {
            int resListCount = playerData.placeDataDic[listTemp[i]].resList.Count;
            for (int j = 0; j < resListCount; j++)
            {
                // Each resource regrows by the amount GetResCircle gives from its current value,
                // its table Initamount and its Circle.
                var resData = Singleton<DBManager>.Instance.GetPlaceResourceData(playerData.placeDataDic[listTemp[i]].resList[j].hKey);
                var res = Singleton<GlobalFunction>.Instance.GetResCircle(playerData.placeDataDic[listTemp[i]].resList[j].hValue, resData.Initamount, resData.Circle);
                playerData.placeDataDic[listTemp[i]].resList[j].hValue += res;
            }
            resListCount = playerData.placeDataDic[listTemp[i]].mstList.Count;
            for (int j = 0; j < resListCount; j++)
            {
                // Monster counts move by GetMstCircle from the current count and the place's
                // balanced amount, with a fixed factor of 1.
                float mst = Singleton<GlobalFunction>.Instance.GetMstCircle(
                    PlayerData.placeDataDic[listTemp[i]].mstList[j].hValue,
                    Singleton<DBManager>.Instance.GetPlaceMstBalancedAmount(listTemp[i], PlayerData.placeDataDic[listTemp[i]].mstList[j].hKey),
                    1);
                PlayerData.placeDataDic[listTemp[i]].mstList[j].hValue += mst;
            }
        }


        int mgLength = playerData.marshGasTank.thingsList.Count;
        listTemp.Clear();
        // Iterates backwards so RemoveAt does not skip the following entry. Each item in the tank
        // loses a day and adds 1 + manage fertilizer, so three items at manage 0 give 3.
        for (int i = mgLength - 1; i > -1; i--)
        {
            PlayerData.marshGasTank.thingsList[i].hValue -= 1;
            PlayerData.marshGasTank.fertilizerCount += 1 + manageLevel;
            if (PlayerData.marshGasTank.thingsList[i].hValue < 1)
            {
                PlayerData.marshGasTank.thingsList.RemoveAt(i);
            }
        }

        //灌溉  井，盆景，槽，水池
        if (playerData.buildingUpdateDic.ContainsKey("well"))
        {
            // Only a built well adds water each day: (level + 3) × (1 + manage), so level 2 at
            // manage 1 adds 10.
            int level = GetBuindingLevel("well");
            int waterAmount = level + 3;
            waterAmount *= (1 + manageLevel);
            PlayerData.wellWaterAmount += waterAmount;

            UICtrl.Instance.building.UpdateWellName();
        }

 //更新陷阱信息（猎人）
        if (playerData.buildingUpdateDic.ContainsKey("trap"))
        {
            length = playerData.trapDataList.Count;
            for (int i = 0; i < length; i++)
            {
                // Only traps still in the unfinished state roll for a catch.
                if (!playerData.trapDataList[i].hValue.Equals(UConst.Trap_Unfinished))
                {
                    continue;
                }
                var data = Singleton<DBManager>.Instance.GetTrapData(playerData.trapDataList[i].hKey);
                float trapGetChance = data.Chance;
                int trapChance = GetScienceLevel("trapChance");
                // Each trapChance science entry adds half of the base chance. A base of 0.2 with 2
                // entries becomes 0.4.
                trapGetChance *= (1 + 0.5f * trapChance);
                if (Random.value < trapGetChance)
                {
                    // 重置陷阱，获取物品
                    var itemData = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(data.Itemget);
                    int itemCount = itemData.Count;
                    // One reward option sets completion index 0, and two options pick either index
                    // at even odds. A trap with any other number of options stays unfinished.
                    if (itemCount == 1)
                    {
                        playerData.trapDataList[i].hValue = UConst.Trap_CompleteIndex0;
                    }
                    else if (itemCount == 2)
                    {
                        if (UnityEngine.Random.value > 0.5f)
                        {
                            playerData.trapDataList[i].hValue = UConst.Trap_CompleteIndex0;
                        }
                        else
                        {
                            playerData.trapDataList[i].hValue = UConst.Trap_CompleteIndex1;
                        }
                    }
                }
            }
        }

        //贸易信息
        int refreshTradeDay = playerData.scienceList.Contains("beacon") ? 1 : 2;
        int refreshTradeNum = playerData.scienceList.Contains("beacon_2") ? 3 : 2;
        if (day % refreshTradeDay == 0)
        {
            for (int count = 0; count < refreshTradeNum; count++)
            {
                UnityEngine.Debug.Log("设置一次贸易信息");
                TradeData tempData = null;
                int random;
                do
                {
                    do
                    {
                        random = Random.Range(0, Singleton<DBManager>.Instance.GetTradeDataArray().Length);
                        tempData = Singleton<DBManager>.Instance.GetTradeDataArray()[random];
                    } while (tempData.Type.Equals("upgrade"));
                } while (!tempData.Season.Equals("0") && !tempData.Season.Equals(curSeason));

                // An offer with a day limit is skipped once the ending day passes it, so that
                // round adds one offer fewer.
                if (tempData.Day != 0)
                {
                    if (day > tempData.Day)
                    {
                        continue;
                    }
                }
                // An offer that is already listed is left as it is, and its timer is not renewed.
                if (!playerData.tradeDic.ContainsKey(tempData.Id))
                {
                    playerData.tradeDic.Add(tempData.Id, tempData.Time);
                    UICtrl.Instance.building.ShowTradeRedPoint();
                    UnityEngine.Debug.Log("添加贸易，哈哈哈" + tempData.Name);
                }
            }
        }

        // This uses the ending day. AddTime recomputes the season after it increments day.
        curSeason = GetSeason(day);

        int lockLevel = GetScienceLevel("lockUpdate");
        int securityBoxLevel = GetScienceLevel("securityBox");
        // Each securityBox level keeps 90 percent of the theft strength, so two levels give 0.3 ×
        // 0.81 = 0.243.
        float stealStrength = 0.3f * Mathf.Pow(0.9f, securityBoxLevel);
        // The robbery interval is UConst.Pobber_Day plus one day per lockUpdate level, with up to
        // 3 days of random spread either way.
        float deltaDay = (UConst.Pobber_Day + lockLevel) + Random.value * 3 - Random.value * 3;
        if (day - playerData.robberData.lastData > deltaDay)
        {
            bool safe = false;
            // The last robbery day is updated whenever the interval passes, even at home where
            // nothing is stolen.
            playerData.robberData.lastData = day;
            if (!curPlaceId.Equals("home"))
            {
                length = playerData.trapDataList.Count;
                for (int i = 0; i < length; i++)
                {
                    // Every unfinished trap with a Science value other than "0" is sprung and
                    // marks the player safe, and each one that springs shows the trap red point.
                    if (!playerData.trapDataList[i].hValue.Equals(UConst.Trap_Unfinished))
                    {
                        continue;
                    }
                    var data = Singleton<DBManager>.Instance.GetTrapData(playerData.trapDataList[i].hKey);
                    if (data.Science.Equals("0"))
                    {
                        continue;
                    }
                    playerData.trapDataList[i].hValue = UConst.Trap_CompleteIndex0;
                    safe = true;
                    UICtrl.Instance.building.ShowRedPoint("trap",true);
                }
                if (!safe)
                {
                    length = playerData.bigBoxItemCountList.Count;
                    for (int i = 0; i < length; i++)
                    {
                        var dataItem = Singleton<DBManager>.Instance.GetItemData(playerData.bigBoxItemCountList[i].hKey);
                        // Only food, cooked and "met" items in the big box are at risk.
                        if (dataItem.Type.Equals("food") || dataItem.Type.Equals("cooked") || dataItem.Type.Equals("met"))
                        {
                            // The amount taken grows with the square root of the stack: 16 items
                            // at strength 0.3 give 1.2, times a random 0.5 to 1.5, which rounds to
                            // 1 or 2.
                            int steal = Mathf.RoundToInt(stealStrength * Mathf.Sqrt(playerData.bigBoxItemCountList[i].hValue) * (0.5f + Random.value));
                            if (steal > 0)
                            {
                                // 记录丢失信息放到存档里
                                if (playerData.robberData.stoledDic.ContainsKey(dataItem.Id))
                                {
                                    playerData.robberData.stoledDic[dataItem.Id] += steal;
                                }
                                else
                                {
                                    playerData.robberData.stoledDic.Add(dataItem.Id, steal);
                                }
                                // 玩家丢失物体
                                UseItem(dataItem.Id, steal, ItemUseSource.Box);
                            }
                        }
                    }
                }
            }
        }
    }

    public bool IsInNight(float time)
    {
        // The night spans midnight, so an hour counts as night if it is before NIGHT_END or after
        // NIGHT_BEGIN.
        return time < UConst.NIGHT_END || time > UConst.NIGHT_BEGIN;
    }

    /// <summary>
    /// This counts night hours between from and to in 0.1 hour steps, over the points in
    /// [from, to). Values past 24 wrap around.
    /// </summary>
    public float GetTimeInNight(float from, float to)
    {
        float ret = 0;
        float _from = from;
        while (_from < to)
        {
            if (IsInNight(_from % 24))
            {
                ret += 0.1f;
            }

            _from += 0.1f;
        }

        return ret;
    }

    public void SetDungeonDeepset(DungeonType dType, int deepset)
    {
        int index = (int)dType;
        // An index past the end of the list is ignored.
        if (index < playerData.dungeonDeepsetList.Count)
        {
            playerData.dungeonDeepsetList[index] = deepset;
        }
    }

    public int GetDungeonDeepset(DungeonType dType)
    {
        int index = (int)dType;
        // Returns depth 1 for a dungeon type with no stored entry.
        if (index < playerData.dungeonDeepsetList.Count)
        {
            return playerData.dungeonDeepsetList[index];
        }
        return 1;
    }

    public string GetSkillDesc(string skillId)
    {
        int lv = GetSkillLevel(skillId);
        var data = Singleton<DBManager>.Instance.GetSkillData(skillId);
        if (data == null)
        {
            Debug.LogError("技能数据错误：" + skillId);
            return string.Empty;

        }
        // The bonus is Buff × level. Most skills show it as a percentage.
        float bns = data.Buff * lv;
        string lvDesc = data.Desc + "\n";
        switch (skillId)
        {
            case "greedy":
            case "durable":
            case "physique":
            case "lucky":
            case "fighter":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_normal", bns * 100);
                break;
            case "magic":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_magic", bns * 100);
                break;
            case "melee":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_melee", bns * 100);
                break;
            case "shoot":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_shoot", bns * 100);
                break;
            case "alco":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_alco", bns * 100);
                break;
            case "farm":
                lvDesc += Localization.Instance.GetFormatString("skill_desc_farm", bns * 100);
                break;
            case "def":
                // For "def", the value is Buff raised to the level. With Buff 0.9 at level 2: 0.81
                // × 0.95 × 100 = 76.95, plus 0.05 × 10 / 12, about 0.04, rounds to 77, which shows
                // as 23. The small term is added inside Round.
                bns = 100 - Mathf.Round((Mathf.Pow(data.Buff, lv) * 0.95f * 100) + 0.05f * 10 / (10 + lv));
                lvDesc += Localization.Instance.GetFormatString("skill_desc_def", bns);
                break;
            case "agile":
                // The agile bonus is shown raw, without the ×100 used by the percentage skills.
                lvDesc += Localization.Instance.GetFormatString("skill_desc_agile", bns);
                break;
            // Other skills get only their description and a newline.
            default:
                break;
        }
        return lvDesc;
    }

    /// <summary>
    /// Farm and alco show a point when any entry reached its table Timemax. Trap shows one when any
    /// trap has left the unfinished state. Every other id returns false.
    /// </summary>
    public bool CheckRedPoint(string buildingId)
    {
        bool show = false;
        switch (buildingId)
        {
            case "farm":
                int length = playerData.cropDataList.Count;
                for (int i = 0; i < length; i++)
                {
                    if (playerData.cropDataList[i].hValue >= Singleton<DBManager>.Instance.GetCropData(playerData.cropDataList[i].hKey).Timemax)
                    {
                        show = true;
                        break;
                    }
                }
                break;
            case "alco":
                length = playerData.alcoDataList.Count;
                for (int i = 0; i < length; i++)
                {
                    if (playerData.alcoDataList[i].hValue >= Singleton<DBManager>.Instance.GetAlcoData(playerData.alcoDataList[i].hKey).Timemax)
                    {
                        show = true;
                        break;
                    }
                }
                break;
            case "trap":
                length = playerData.trapDataList.Count;
                for (int i = 0; i < length; i++)
                {
                    if (!playerData.trapDataList[i].hValue.Equals(UConst.Trap_Unfinished))
                    {
                        show = true;
                        break;
                    }
                }
                break;
        }
        return show;
    }

    //最多可以用多少时间
    public int GetMaxTimeCanUse()
    {
        int ret = 0;
        int full = Mathf.FloorToInt(Singleton<GameManager>.Instance.GetPlayerStateAmount("full"));
        int moist = Mathf.FloorToInt(Singleton<GameManager>.Instance.GetPlayerStateAmount("moist"));
        if (full > moist)
        {
            ret = moist;
        }
        else
        {
            ret = full;
        }
        ret--;
        return ret;
    }

    public void InitDefaultTradeData()
    {
        // Sets six fixed offers with a counter of 200 each, overwriting the timer of any offer
        // that is already listed.
        List<HKeyValue<string, int>> data = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue("wood:200,iron:200,part:200,wood_ads:200,water_ads:200,wheat_ads:200");
        
        int count = data.Count;
        for (int i = 0; i < count; i++)
        {
            if (!playerData.tradeDic.ContainsKey(data[i].hKey))
            {
                playerData.tradeDic.Add(data[i].hKey, data[i].hValue);
            }
            else
            {
                playerData.tradeDic[data[i].hKey] = data[i].hValue;
            }
        }
    }

    public int GetDurable(string id)
    {
        int ret = 0;
        // Items with no wear entry count as 0.
        PlayerData.durableDic.TryGetValue(id, out ret);
        return ret;
    }

    public int GetSkillLevel(string id)
    {
        int ret = 0;
        // Unlearned skills report level 0.
        PlayerData.skillDic.TryGetValue(id, out ret);
        return ret;
    }

    public string GetTempDesc()
    {
        string ret = string.Empty;
        // The bands use the rounded-up temperature with exclusive lower bounds: 30 is "hot", -30
        // is "veryCold", and everything from -9 to 10 is "nice". CheckDeath reads "cold" and
        // "veryCold", which cover -20 and below.
        int temp = GetPlayerStateAmount("temp");
        if (temp > 30)
        {
            ret = "veryHot";
        }
        else if (temp > 20)
        {
            ret = "hot";
        }
        else if (temp > 10)
        {
            ret = "warm";
        }
        else if (temp > 0)
        {
            ret = "nice";
        }
        else if (temp > -10)
        {
            ret = "nice";
        }
        else if (temp > -20)
        {
            ret = "cool";
        }
        else if (temp > -30)
        {
            ret = "cold";
        }
        else
        {
            ret = "veryCold";
        }
        return ret;
    }

    public int GetPlayerStateAmount(string id)
    {
        float ret = 0;
        PlayerData.playerStateAmountDic.TryGetValue(id, out ret);
        // Stats are stored as floats but reported rounded up: 0.1 gives 1, -0.9 gives 0, and a
        // missing key gives 0.
        return Mathf.CeilToInt(ret);
    }

    public int GetMaxState(string id)
    {
        int ret = 0;
        float bns = 0;
        // "ps" and "san" scale with the "durable" skill, and "hp", "full" and "moist" with
        // "physique". Each level adds a whole UConst.MAX_STATE, so level 1 doubles the maximum.
        // Other keys, such as "temp", get the base value.
        switch (id)
        {
            case "ps":
            case "san":
                bns += GetSkillLevel("durable");
                break;
            case "hp":
            case "full":
            case "moist":
                bns += GetSkillLevel("physique");
                break;
            default:
                break;
        }
        
        ret = UConst.MAX_STATE;
        ret = Mathf.RoundToInt(ret * (1 + bns));
        // Logs every call, and AddTime calls this many times per step.
        Debug.Log(string.Format("状态{0}最大值:{1}", id, ret));
        return ret;
    }

    public int GetMaxDurable(string id)
    {
        var data = Singleton<DBManager>.Instance.GetItemData(id);
        if (data == null)
        {
            Debug.LogError("data is null :" + id);
            // Unknown items log an error and report 0.
            return 0;
        }
        // Each science level adds a quarter of the table durability, so 20 at level 2 becomes 30.
        // Magic weapons count "magicDurableUpdate" and all other items count "durableUpdate".
        var max = Singleton<DBManager>.Instance.GetItemData(id).Durable;
       
        int level = 0;
        if (data.Weapontype == "magic")
        {
            level = GetScienceLevel("magicDurableUpdate");
        }
        else
        {
            level = GetScienceLevel("durableUpdate");
        }
        max = Mathf.RoundToInt(max * (1 + level * 0.25f));
        return max;
    }

    public int GetBuindingLevel(string id)
    {
        int ret = 0;
        PlayerData.buildingUpdateDic.TryGetValue(id, out ret);
        return ret;
    }

    public int GetScienceLevel(string type)
    {
        int level = 0;
        // The level is the number of learned science ids of that type, so learning two entries of
        // one type gives level 2.
        List<ScienceTableData> scienceList = Singleton<DBManager>.Instance.GetScienceTableDataListByType(type);
        if (scienceList != null && scienceList.Count > 0)
        {
            int count = scienceList.Count;
            for (int i = 0; i < count; i++)
            {
                if (playerData.scienceList.Contains(scienceList[i].Id))
                {
                    level++;
                }
            }
        }
        return level;
    }

    public void AddScience(string scienceId)
    {
        // Duplicates are not checked. Only the bag size is recomputed here, and the other sizes
        // change on the next InitGameData.
        playerData.scienceList.Add(scienceId);
        var data = Singleton<DBManager>.Instance.GetScienceTableData(scienceId);
        if (data.Type.Equals("bagSizeBonus"))
        {
            InitBagSize();
        }
    }

    public int GetEnviromentTempp(int day)
    {
        float temp = 0;

        // The temperature curve follows sin(pi * (day + dayAdd) / 30), which repeats every 60
        // days, the length of the four seasons; the season offset shifts it as it shifts the
        // seasons, so summer is warmest and winter coldest.
        float dayAdd = seasonOffset * UConst.SEASON_CIRCLE - 7.5f;
        // With dayAdd shifting the phase, each season's middle falls on a peak, a trough or a zero
        // of the curve.
        temp = Mathf.Sin(Mathf.PI * (day + dayAdd) / 30);
        // The fourth power keeps the sign and flattens the middle of the range, so temperatures
        // stay within ±50. A sine of 0.5 gives 50 × 0.0625 = 3.125, which the int cast truncates
        // toward zero to 3.
        temp = 50 * (temp > 0 ? 1 : -1) * Mathf.Pow(temp, 4);
        Debug.Log("temp :" + temp);

        return (int)temp;
    }

    private string GetCurSaveKey( string strKey)
    {
        // "save:{0}bag" becomes "save:TestSavebag" with the field's starting value.
        return string.Format(strKey, curSave);
    }

    public PlaceData GetCurPlaceData()
    {
        // The place row is looked up every time; AddTime reads its Temp.
        return Singleton<DBManager>.Instance.GetPlaceData(curPlaceId);
    }

    public int GetTradeMaxAmount(TradeData tradeData)
    {
        int maxAmount = 0;
        int sellerLv = Singleton<GameManager>.Instance.GetSkillLevel("seller");
        int beaconLv = Singleton<GameManager>.Instance.GetScienceLevel("beaconMax");
        // The trade cap is scaled by half again per beaconMax level and by one more multiple per
        // seller level. Max 10 with beaconMax 2 and seller 1 gives 10 × 2 × 2 = 40.
        maxAmount = Mathf.RoundToInt(tradeData.Max * (0.5f * beaconLv + 1) * (1 + sellerLv));
        return maxAmount;
    }

    public void PlaceChange(string id)
    {
        // The id is set before the event fires, so listeners read the new place.
        curPlaceId = id;
        EventManager.Instance.PushEvent("Event_PlaceChange", null);
        if (curPlaceId.Equals("home"))
        {
            SoundManager.Instance.PlayAudio("door_closed",false,1);
            // Returning home shows the robber panel whenever any stolen items are recorded.
            if (playerData.robberData.stoledDic.Count > 0)
            {
                UICtrl.Instance.robber.Show();
            }
        }
        else
        {
            SoundManager.Instance.PlayAudio("door", false, 1);
        }
    }
}
