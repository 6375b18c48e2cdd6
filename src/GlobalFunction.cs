/*
 * Helpers that turn table data and game progress into display text, colours and numbers, reached
 * through the GlobalFunction singleton. Most lookups build a localization key by convention and
 * pass it to the Localization singleton. Item and recipe data come from DBManager, and current
 * progress comes from GameManager. Comma-separated "key:value" strings from tables are parsed into
 * lists by the Split methods. The description, valuation and random-draw methods then read those
 * lists, and some of them write new counts back into the caller's entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mutable key/value pair, serializable so Unity can store it. Because it is a class, a change to
/// hValue through any list that holds it is seen by every holder; HKeyValueListMul and
/// GetRandomThings rely on this to update the caller's data.
/// </summary>
[System.Serializable]
public class HKeyValue<T, V>
{
    public T hKey;
    public V hValue;

    public HKeyValue(T _hKey, V _hValue)
    {
        hKey = _hKey;
        hValue = _hValue;
    }
}

/// <summary>
/// 全局方法
/// </summary>
public class GlobalFunction : Singleton<GlobalFunction>
{
    static Dictionary<string, int> cv;


    public void ShowTip(string tip, float showTime = 2.0f)
    {
        // Null or empty text opens no panel at all.
        if (string.IsNullOrEmpty(tip))
        {
            return;
        }
        // The panel is looked up by its registered name on each call, so the UIManager must
        // already know "MessageTipUI".
        MessageTipUI ui = Singleton<UIManager>.Instance.GetPanel<MessageTipUI>("MessageTipUI");
        ui.ShowTip(tip, showTime);
    }


    #region 地牢相关

    /// <summary>
    /// Unlisted dungeon types return 1 layer. The depths are UConst's Dungeon_Layer values, which
    /// GetDungeonName shows too.
    /// </summary>
    public int GetDungeonLayer(DungeonType dType)
    {
        int result = 1;
        switch (dType)
        {
            case DungeonType.Dark:
                result = UConst.Dungeon_Layer_Dark;
                break;
            case DungeonType.Deep:
                result = UConst.Dungeon_Layer_Deep;
                break;
            case DungeonType.Fire:
                result = UConst.Dungeon_Layer_Fire;
                break;
            case DungeonType.Sky:
                result = UConst.Dungeon_Layer_Sky;
                break;
            case DungeonType.Soul:
                result = UConst.Dungeon_Layer_Soul;
                break;
            case DungeonType.Water:
                result = UConst.Dungeon_Layer_Water;
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// 获取地牢名字
    /// </summary>
    public string GetDungeonName(DungeonType dType)
    {
        // For an unlisted type the name stays empty and the depth stays 0, so the result reads
        // like "(2/0)".
        string name = string.Empty;
        int layer = 0;
        switch (dType)
        {
            case DungeonType.Dark:
                name = Singleton<Localization>.Instance.GetString("dungeon_dark");
                layer = UConst.Dungeon_Layer_Dark;
                break;
            case DungeonType.Deep:
                name = Singleton<Localization>.Instance.GetString("dungeon_deep");
                layer = UConst.Dungeon_Layer_Deep;
                break;
            case DungeonType.Fire:
                name = Singleton<Localization>.Instance.GetString("dungeon_fire");
                layer = UConst.Dungeon_Layer_Fire;
                break;
            case DungeonType.Sky:
                name = Singleton<Localization>.Instance.GetString("dungeon_sky");
                layer = UConst.Dungeon_Layer_Sky;
                break;
            case DungeonType.Soul:
                name = Singleton<Localization>.Instance.GetString("dungeon_soul");
                layer = UConst.Dungeon_Layer_Soul;
                break;
            case DungeonType.Water:
                name = Singleton<Localization>.Instance.GetString("dungeon_water");
                layer = UConst.Dungeon_Layer_Water;
                break;
            default:
                break;
        }
        // The current depth comes from the player's progress, so the result reads as
        // name(reached/maximum), e.g. a reached depth of 3 of 10 gives "Name(3/10)".
        int curLayer = Singleton<GameManager>.Instance.GetDungeonDeepset(dType);
        return string.Format("{0}({1}/{2})", name, curLayer, layer);
    }
    #endregion


    #region 武器相关

    public string GetWeaponAttackDesc(string weaponType)
    {
        string result = string.Empty;
        // Any weapon type other than these three yields an empty string.
        switch (weaponType)
        {
            //魔法
            case "magic":
                result = Singleton<Localization>.Instance.GetString("weapon_attack_magic");
                break;
            //近战
            case "melee":
                result = Singleton<Localization>.Instance.GetString("weapon_attack_melee");
                break;
            //远程
            case "shoot":
                result = Singleton<Localization>.Instance.GetString("weapon_attack_shoot");
                break;
            default:
                break;
        }

        return result;
    }

    #endregion

    public string GetItemAmountDescAll(List<HKeyValue<string, float>> amountList)
    {
        string result = string.Empty;

        // Entries are grouped by the item's type, not by item id, so two different foods with 6
        // and 8 merge into one food line of 14, described as amountdesc_2.
        Dictionary<string, float> tempDic = new Dictionary<string, float>();

        for (int i = 0, iMax = amountList.Count; i < iMax; ++i)
        {
            ItemData itemInfo = DBManager.Instance.GetItemData(amountList[i].hKey);
            if (tempDic.ContainsKey(itemInfo.Type))
            {
                tempDic[itemInfo.Type] += amountList[i].hValue;
            }
            else
            {
                tempDic.Add(itemInfo.Type, amountList[i].hValue);
            }
        }

        // Lines follow the dictionary's enumeration order, and a newline is put before every line
        // except the first.
        foreach (KeyValuePair<string, float> kv in tempDic)
        {
            if (string.IsNullOrEmpty(result))
            {
                result += string.Format("{0}{1}",
                    GetItemTypeName(kv.Key),
                    GetAmountDesc(kv.Value));
            }
            else
            {
                result += string.Format("\n{0}{1}",
                    GetItemTypeName(kv.Key),
                    GetAmountDesc(kv.Value));
            }
        }

        return result;
    }

    public string GetMstAmountDescAll(List<HKeyValue<string, float>> amountList)
    {
        string result = string.Empty;

        // Unlike the item version, nothing is grouped: each list entry gives its own line, in list
        // order.
        for (int i = 0, iMax = amountList.Count; i < iMax; ++i)
        {
            MstData mstInfo = DBManager.Instance.GetMstData(amountList[i].hKey);
            if (string.IsNullOrEmpty(result))
            {
                result += string.Format("{0}{1}",
                    mstInfo.Name,
                    GetAmountDesc(amountList[i].hValue));
            }
            else
            {
                result += string.Format("\n{0}{1}",
                    mstInfo.Name,
                    GetAmountDesc(amountList[i].hValue));
            }
        }

        return result;
    }

    public string GetAmountDesc(float amount)
    {
        string result = string.Empty;
        // Five bands of width 10. For example, 25 falls in [20,30) and gives amountdesc_3; a
        // negative value or a value below 10 gives amountdesc_1, and 40 or more gives
        // amountdesc_5.
        if (amount < 10)
        {
            result = Singleton<Localization>.Instance.GetString("amountdesc_1");
        }
        else if (amount < 20)
        {
            result = Singleton<Localization>.Instance.GetString("amountdesc_2");
        }
        else if (amount < 30)
        {
            result = Singleton<Localization>.Instance.GetString("amountdesc_3");
        }
        else if (amount < 40)
        {
            result = Singleton<Localization>.Instance.GetString("amountdesc_4");
        }
        else
        {
            result = Singleton<Localization>.Instance.GetString("amountdesc_5");
        }
        return result;
    }

    /// <summary>
    /// Finds an item's worth in one of three ways: a fixed table value, a sum of its effect values,
    /// or a sum over its recipe ingredients.
    /// </summary>
    public int GetValue(string id)
    {
        int result = 0;
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
        // A positive table value wins outright, and the other two ways are not tried.
        if (itemData.Valueof > 0)
        {
            Debug.LogError(itemData.Name + "__11 value : " + itemData.Valueof);
            return itemData.Valueof;
        }
        else if (!itemData.Effect.Equals("0"))
        {
            // Effect values are summed. A "ps" effect counts half and a "temp" effect counts
            // nothing, e.g. "hp:10,ps:5,temp:20" gives 10 + (int)2.5 + 0 = 12.
            List<KeyValuePair<string, int>> effects = GlobalFunction.Instance.SplitStringKeyValue(itemData.Effect);
            foreach (var item in effects)
            {
                float mul = 1;
                if (item.Key.Equals("ps"))
                {
                    mul *= 0.5f;
                }
                if (item.Key.Equals("temp"))
                {
                    mul = 0;
                }
                result += (int)(item.Value * mul);
            }
            Debug.LogError(itemData.Name + "__22 value : " + result);
        }
        else
        {
            // Recipes are looked up in magic, alchemy and make tables, in that order, and the
            // first match is used. With no recipe, require stays empty, splits into no pairs, and
            // the value is 0.
            string require = string.Empty;
            if (Singleton<DBManager>.Instance.GetMagicTableData(id) != null)
            {
                require = Singleton<DBManager>.Instance.GetMagicTableData(id).Require;
            }
            else if (Singleton<DBManager>.Instance.GetAlchemyTableData(id) != null)
            {
                require = Singleton<DBManager>.Instance.GetAlchemyTableData(id).Require;
            }
            else if (Singleton<DBManager>.Instance.GetMakeTableData(id) != null)
            {
                require = Singleton<DBManager>.Instance.GetMakeTableData(id).Require;
            }
            List<KeyValuePair<string, int>> requireItemKvList = GlobalFunction.Instance.SplitStringKeyValue(require);
            foreach (var kv in requireItemKvList)
            {
                // Each ingredient's value is found by calling this method again, then multiplied
                // by the count the recipe needs.
                result += GetValue(kv.Key) * kv.Value;
            }
            Debug.LogError(itemData.Name + "__33 value : " + result);
        }
        return result;
    }

    public int GetTotalValue(Dictionary<string, int> itemDic)
    {
        int result = 0;
        foreach (KeyValuePair<string, int> kv in itemDic)
        {
            result += GetValue(kv.Key) * kv.Value;
        }

        // Three quarters of the summed worth, rounded; for example, items worth 40 in total give
        // 30.
        return Mathf.RoundToInt(result * 0.75f);
    }

    public string GetTimeDiplay(float time)
    {
        string result = string.Empty;
        // The time is floored before the bands are checked, so 12.9 counts as 12 and gives
        // time_13.
        int value = (int)Mathf.Floor(time);
        if (value < 2)
        {
            result = Singleton<Localization>.Instance.GetString("time_2");
        }
        else if (value < 5)
        {
            result = Singleton<Localization>.Instance.GetString("time_5");
        }
        else if (value < 10)
        {
            result = Singleton<Localization>.Instance.GetString("time_10");
        }
        else if (value < 13)
        {
            result = Singleton<Localization>.Instance.GetString("time_13");
        }
        else if (value < 17)
        {
            result = Singleton<Localization>.Instance.GetString("time_17");
        }
        else if (value < 22)
        {
            result = Singleton<Localization>.Instance.GetString("time_22");
        }
        else
        {
            result = Singleton<Localization>.Instance.GetString("time_else");
        }

        return result;
    }

    /// <summary>
    /// Shades by distance from noon in either direction, so hours 9 and 15 give the same colour.
    /// </summary>
    public Color GetTimeColor(float hour)
    {
        Color result;
        float value = Mathf.Abs(12 - hour);
        float r = 0;
        float g = 0;
        float b = 0;
        // Within two hours of noon the colour is pure white.
        if (value < 2)
        {
            r = 1;
            b = 1;
            g = 1;
        }
        else if (value < 4)
        {
            // For example, hour 15 gives a distance of 3, so r = floor(-76.5 + 255) / 255 =
            // 178/255, g = 204/255 and b = 229/255, which is warmer than noon.
            r = Mathf.Floor((2.0f - value) * 153 / 2 + 255) / 255;
            g = Mathf.Floor((2.0f - value) * 102 / 2 + 255) / 255;
            b = Mathf.Floor((2.0f - value) * 51 / 2 + 255) / 255;
        }
        else if (value < 7)
        {
            // At a distance of 6 (hours 6 or 18), the terms that depend on the distance drop to 0,
            // giving 102/255, 153/255 and 204/255.
            r = Mathf.Floor((6.0f - value) * 36 / 4 + 102) / 255;
            g = Mathf.Floor((6.0f - value) * 132 / 4 + 153) / 255;
            b = Mathf.Floor((6.0f - value) * 204 / 4 + 204) / 255;
        }
        else if (value < 8)
        {
            // For example, a distance of 7.5 gives r = floor(33 + 66) / 255 = 99/255, g =
            // floor(10.5 + 21) / 255 = 31/255 and b = 0.
            r = Mathf.Floor((9.0f - value) * 66 / 3 + 66) / 255;
            g = Mathf.Floor((9.0f - value) * 21 / 3 + 21) / 255;
            b = Mathf.Floor((9.0f - value) * 0 / 3 + 0) / 255;
        }
        else
        {
            // Eight or more hours from noon is black.
            r = 0;
            g = 0;
            b = 0;
        }
        result = new Color(r, g, b, 1);
        return result;
    }

    public string GetTempDataName(string temp)
    {
        string result = string.Empty;

        // The localization key is the temp id with "_name" added; the desc method below adds
        // "_desc".
        result = Singleton<Localization>.Instance.GetString(string.Format("{0}_name", temp));
        return result;
    }

    public string GetTempDataDesc(string temp)
    {
        string result = string.Empty;

        result = Singleton<Localization>.Instance.GetString(string.Format("{0}_desc", temp));
        return result;
    }

    public string GetPlayerStateName(string playerState)
    {
        string result = string.Empty;
        // GetRequireItemDesc and GetGetDesc take a non-empty result here as the sign that a key is
        // a player state.
        result = Singleton<Localization>.Instance.GetString(string.Format("{0}_name", playerState));
        return result;
    }

    public string GetPlayerStateDesc(string playerState)
    {
        string result = string.Empty;
        result = Singleton<Localization>.Instance.GetString(string.Format("{0}_desc", playerState));
        return result;
    }

    public string GetItemTypeName(string itemType)
    {
        string result = string.Empty;
        // The item type string is used directly as its localization key.
        result = Singleton<Localization>.Instance.GetString(itemType);
        return result;
    }

    public string GetItemColor(string itemType)
    {
        string result = string.Empty;
        // Returns a hex colour string that can be used in rich-text tags. Quest and special share
        // a colour, and any unlisted type gives black.
        switch (itemType)
        {
            case "quest":
                result = "#ADAD73";
                break;
            case "special":
                result = "#ADAD73";
                break;
            case "equip":
                result = "#7E3558";
                break;
            case "food":
                result = "#9694D8";
                break;
            case "weapon":
                result = "#DD6820";
                break;
            case "cooked":
                result = "#A67575";
                break;
            case "bullet":
                result = "#CBCB7D";
                break;
            case "met":
                result = "#74AB6A";
                break;
            case "poizon":
                result = "#AB6DAB";
                break;
            case "tool":
                result = "#222222";
                break;

            case "art":
                result = "#116666";
                break;
            default:
                result = "#000000";
                break;
        }
        return result;
    }

    /// <summary>
    /// 切割一个字符串，用来表示K:V形式的列表 
    /// </summary>
    public List<KeyValuePair<string, int>> SplitStringKeyValue(string str)
    {
        List<KeyValuePair<string, int>> result = new List<KeyValuePair<string, int>>();
        string[] items = str.Split(',');
        foreach (var tempStr in items)
        {
            int indexOfSplit = tempStr.IndexOf(':');
            if (indexOfSplit == -1)
            {
                continue;
            }
            string key = tempStr.Substring(0, indexOfSplit).Trim();
            string value = tempStr.Substring(indexOfSplit + 1, tempStr.Length - indexOfSplit - 1).Trim();
            result.Add(new KeyValuePair<string, int>(key, int.Parse(value)));
        }
        return result;
    }

    /// <summary>
    /// Same parsing as SplitStringKeyValue, but it returns mutable HKeyValue entries that callers
    /// can rescale or decrement in place.
    /// </summary>
    public List<HKeyValue<string, int>> SplitStringHKeyValue(string str)
    {
        List<HKeyValue<string, int>> result = new List<HKeyValue<string, int>>();
        string[] items = str.Split(',');
        foreach (var tempStr in items)
        {
            int indexOfSplit = tempStr.IndexOf(':');
            if (indexOfSplit == -1)
            {
                continue;
            }
            string key = tempStr.Substring(0, indexOfSplit).Trim();
            string value = tempStr.Substring(indexOfSplit + 1, tempStr.Length - indexOfSplit - 1).Trim();
            result.Add(new HKeyValue<string, int>(key, int.Parse(value)));
        }
        return result;
    }

    /// <summary>
    /// Same parsing again, but with float values.
    /// </summary>
    public List<HKeyValue<string, float>> SplitStringHKeyValueFloat(string str)
    {
        List<HKeyValue<string, float>> result = new List<HKeyValue<string, float>>();
        string[] items = str.Split(',');
        foreach (var tempStr in items)
        {
            int indexOfSplit = tempStr.IndexOf(':');
            if (indexOfSplit == -1)
            {
                continue;
            }
            string key = tempStr.Substring(0, indexOfSplit).Trim();
            string value = tempStr.Substring(indexOfSplit + 1, tempStr.Length - indexOfSplit - 1).Trim();
            // Saves and tables write a decimal point, whatever the culture.
            result.Add(new HKeyValue<string, float>(key, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)));
        }
        return result;
    }

    /// <summary>
    /// 得到死亡原因描述
    /// </summary>
    public string GetDeathReasonDesc(string reason)
    {
        // The localization key is "reason_" plus the reason id.
        string result = Singleton<Localization>.Instance.GetString(string.Format("reason_{0}", reason));
        return result;
    }

    #region 季节、室温相关

    public string GetSeasonName(string season)
    {
        string result = Singleton<Localization>.Instance.GetString(season);
        return result;
    }

    public Color GetSeasonColor(string season)
    {
        // Any season other than the four listed stays white.
        Color result = Color.white;
        switch (season)
        {
            case "spring":
                result = UConst.SeasonColor_Spring;
                break;

            case "summer":
                result = UConst.SeasonColor_Summer;
                break;

            case "autumn":
                result = UConst.SeasonColor_Autumn;
                break;

            case "winter":
                result = UConst.SeasonColor_Winter;
                break;
        }
        return result;
    }
    public string GetSleepPlaceLevelName(int level)
    {
        // The localization key is "bed_" plus the level number, e.g. level 2 reads "bed_2".
        string result = Singleton<Localization>.Instance.GetString(string.Format("bed_{0}", level));
        return result;
    }

    /// <summary>
    /// 获取体质变化平衡圈
    /// </summary>
    public float GetMstCircle(float amount, int balancedAmount, float speed)
    {
        float basicSpeed = 0.1f;
        // A speed of 0 is treated as 1, so a caller passing 0 still gets movement.
        float magNum = speed != 0 ? speed : 1;

        // The rate is 0 above the balance point. Up to half the balance point it rises from the
        // 0.1 base; from half up to the balance point it falls linearly to 0. With balance 100 and
        // speed 1: amount 30 gives 0.4, amount 50 gives 0.6, amount 80 gives 0.2 and amount 120
        // gives 0.
        if (amount > balancedAmount)
        {
            return 0;
        }
        else if (amount > balancedAmount * 0.5f)
        {
            return magNum * (balancedAmount - amount) / balancedAmount;
        }
        else
        {
            return basicSpeed + magNum * amount / balancedAmount;
        }
    }

    public float GetResCircle(float amount, int balancedAmount, float _speed)
    {
        // The season scales the base rate: spring ×5, autumn ×0.5, winter ×0, and summer or
        // anything else leaves it unchanged. For example, spring with a base of 0.4 gives 2.0.
        float speed = GetMstCircle(amount, balancedAmount, _speed);
        if (Singleton<GameManager>.Instance.curSeason.Equals("spring"))
        {
            speed *= 5;
        }
        else if (Singleton<GameManager>.Instance.curSeason.Equals("autumn"))
        {
            speed *= 0.5f;
        }
        else if (Singleton<GameManager>.Instance.curSeason.Equals("winter"))
        {
            speed *= 0;
        }
        return speed;
    }

    public string GetSpeedDesc(float speed)
    {
        string result = string.Empty;

        // Each band includes its upper bound, so 0.4 gives speed_desc_0_4. Anything above 1, such
        // as a spring-boosted 2.0, gives speed_desc_11.
        if (speed <= 0)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0");
        }
        else if (speed > 0 && speed <= 0.1f)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0_1");
        }
        else if (speed > 0.1f && speed <= 0.2f)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0_2");
        }
        else if (speed > 0.2f && speed <= 0.3f)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0_3");
        }
        else if (speed > 0.3f && speed <= 0.4f)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0_4");
        }
        else if (speed > 0.4f && speed <= 0.5f)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_0_5");
        }
        else if (speed > 0.5f && speed <= 1)
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_1");
        }
        else
        {
            result = Singleton<Localization>.Instance.GetString("speed_desc_11");
        }
        return result;
    }

    #endregion

    /// <summary>
    /// Builds one entry per requirement as a name followed by the needed count, green if it is met
    /// and red if not. Optionally it adds "/have", the amount on hand.
    /// </summary>
    public string GetRequireItemDesc(List<HKeyValue<string, int>> kvList, bool bagOnly, bool needTotalCount, out bool conform, out string notConformTip, bool newLine = false)
    {
        conform = true;
        notConformTip = string.Empty;
        string result = string.Empty;
        int iMax = kvList.Count;
        string splitStr = string.Empty;
        for (int i = 0; i < iMax; ++i)
        {
            // The separator is empty for the first entry and stays "\n" from then on when newLine
            // is set. Without newLine the entries run together with no separator.
            if (i != 0 && newLine)
            {
                splitStr = "\n";
            }

            // A key is checked as an item first. If no item matches, it is treated as a player
            // state, compared against the player's current state amount.
            ItemData item = Singleton<DBManager>.Instance.GetItemData(kvList[i].hKey);
            if (item != null)
            {
                if (Singleton<GameManager>.Instance.CheckItem(kvList[i].hKey, kvList[i].hValue, bagOnly))
                {
                    result += (splitStr + string.Format("{0}<color=#00FF00>{1}</color>", item.Name, kvList[i].hValue));
                }
                else
                {
                    result += (splitStr + string.Format("{0}<color=#FF0000>{1}</color>", item.Name, kvList[i].hValue));
                    // Only the last unmet requirement's tip survives, because each failure
                    // overwrites the earlier one. conform stays true for an empty list.
                    notConformTip = Singleton<Localization>.Instance.GetFormatString("tip_not_conform_2", item.Name);
                    conform = false;
                }
                if (needTotalCount)
                {
                    result += ("/" + Singleton<GameManager>.Instance.GetItemCount(item.Id, bagOnly));
                }
            }
            else
            {
                // A key that is neither an item nor a named state adds no text and does not affect
                // conform.
                string state = GetPlayerStateName(kvList[i].hKey);
                if (!string.IsNullOrEmpty(state))
                {
                    if (Singleton<GameManager>.Instance.GetPlayerStateAmount(kvList[i].hKey) >= kvList[i].hValue)
                    {
                        result += (splitStr + string.Format("{0}<color=#00FF00>{1}</color>", state, kvList[i].hValue));
                    }
                    else
                    {
                        result += (splitStr + string.Format("{0}<color=#FF0000>{1}</color>", state, kvList[i].hValue));
                        notConformTip = Singleton<Localization>.Instance.GetFormatString("tip_not_conform_2", state);
                        conform = false;
                    }
                    if (needTotalCount)
                    {
                        result += ("/" + Singleton<GameManager>.Instance.GetPlayerStateAmount(kvList[i].hKey));
                    }
                }
            }
        }
        return result;
    }

    public string GetRequireItemDesc(string requireStr, bool bagOnly, bool needTotalCount, out bool conform, out string notConformTip, bool newLine = false)
    {
        conform = true;
        // The string is parsed with the int pair parser and handed to the list overload, which
        // also sets both out values.
        List<HKeyValue<string, int>> kvList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValue(requireStr);
        string result = GetRequireItemDesc(kvList, bagOnly, needTotalCount, out conform, out notConformTip, newLine);
        return result;
    }

    public List<HKeyValue<string, int>> HKeyValueListMul(List<HKeyValue<string, int>> kvList, float mul)
    {
        for (int i = 0, iMax = kvList.Count; i < iMax; ++i)
        {
            // Changes the caller's entries in place and returns the same list, e.g. a count of 3
            // scaled by 0.5 rounds to 2.
            kvList[i].hValue = Mathf.RoundToInt(mul * kvList[i].hValue);
        }
        return kvList;
    }

    public string GetGetDesc(List<HKeyValue<string, int>> kvList)
    {
        string result = string.Empty;
        // Same item-then-state lookup as GetRequireItemDesc, but every count is green and entries
        // are joined with no separator.
        for (int i = 0, iMax = kvList.Count; i < iMax; ++i)
        {
            ItemData item = Singleton<DBManager>.Instance.GetItemData(kvList[i].hKey);
            if (item != null)
            {
                result += (string.Format("{0}<color=#00FF00>{1}</color>", item.Name, kvList[i].hValue));
            }
            else
            {
                string state = GetPlayerStateName(kvList[i].hKey);
                if (!string.IsNullOrEmpty(state))
                {
                    result += (string.Format("{0}<color=#00FF00>{1}</color>", state, kvList[i].hValue));
                }
            }
        }
        return result;
    }

    public string GetGetDesc(string getStr)
    {
        List<HKeyValue<string, int>> kvList = GlobalFunction.Instance.SplitStringHKeyValue(getStr);
        string result = GetGetDesc(kvList);
        return result;
    }

    /// <summary>
    /// Returns the first recipe, in dictionary order, that contains both ids. If both ids are the
    /// same, only a recipe listing that id twice matches.
    /// </summary>
    public CookData JudgeCookerCondition(string item1ID, string item2ID)
    {
        foreach (var kv in DBManager.Instance.CookDataDic)
        {
            if (kv.Value.Contains(item1ID) && kv.Value.Contains(item2ID) && (item1ID != item2ID || kv.Value.IndexOf(item1ID) != kv.Value.LastIndexOf(item1ID)))
            {
                // The recipe is fetched again by its dictionary key through GetCookData, rather
                // than taken from the matched entry's value.
                return DBManager.Instance.GetCookData(kv.Key);
            }
        }
        return null;
    }

    public int HKeyValueListIndex<T>(string key, List<HKeyValue<string, T>> hkvList)
    {
        int result = -1;
        for (int i = 0, iMax = hkvList.Count; i < iMax; ++i)
        {
            // Returns the index of the first entry with a matching key, or -1 if none matches. It
            // is generic so both int and float lists can use it.
            if (hkvList[i].hKey.Equals(key))
            {
                result = i;
                break;
            }
        }
        return result;
    }

    public float GetThingsTotalAmout(List<HKeyValue<string, float>> things)
    {
        float result = 0;
        for (int i = 0, iMax = things.Count; i < iMax; ++i)
        {
            result += things[i].hValue;
        }
        return result;
    }

    public int GetThingsTotalAmout(List<HKeyValue<string, int>> things)
    {
        int result = 0;
        for (int i = 0, iMax = things.Count; i < iMax; ++i)
        {
            result += things[i].hValue;
        }
        return result;
    }

    //概率随机 内含扣除
    public Dictionary<string, float> GetRandomThings(List<HKeyValue<string, float>> things, int amount)
    {
        Dictionary<string, float> result = new Dictionary<string, float>();
        // The list given in is changed: drawn stock is subtracted from the caller's entries.
        float totalAmount = GetThingsTotalAmout(things);
        int count = things.Count;
        // Example: stocks a:3, b:1 with amount 5 give a total of 4, which is not above 5, so a is
        // returned as 3 and b as 1, and both drop to 0.
        if (totalAmount <= amount)
        {
            for (int i = 0; i < count; ++i)
            {
                if (things[i].hValue > 0)
                {
                    result.Add(things[i].hKey, things[i].hValue);
                    things[i].hValue = 0;
                }
            }
            return result;
        }
        else
        {
            // Otherwise it draws one unit at a time, weighted by remaining stock. Each draw takes
            // one unit from the chosen entry, so later draws see less of it; for example, stocks
            // a:3, b:1 with amount 2 give two such draws.
            for (int i = 0; i < amount; ++i)
            {
                string oneResult = GetRandomThing(things);
                if (!string.IsNullOrEmpty(oneResult))
                {
                    if (result.ContainsKey(oneResult))
                    {
                        result[oneResult]++;
                    }
                    else
                    {
                        result.Add(oneResult, 1);
                    }
                    // The drawn key is taken from this same list, so the index lookup finds it.
                    int index = HKeyValueListIndex(oneResult, things);
                    things[index].hValue--;
                }
            }
        }

        return result;
    }

    public string GetRandomThing(List<HKeyValue<string, float>> things)
    {
        string result = string.Empty;
        float totalAmons = GetThingsTotalAmout(things);
        // Random.value scales the total to a roll between 0 and the total. Weights are then
        // subtracted in list order, and the first entry that brings the roll to 0 or below wins.
        // For example, stocks a:3, b:1 with a roll of 3.2 leave 0.2 after a and -0.8 after b, so b
        // is chosen.
        totalAmons *= Random.value;
        int count = things.Count;
        int index = -1;
        for (int i = 0; i < count; ++i)
        {
            totalAmons -= things[i].hValue;
            if (totalAmons <= 0)
            {
                index = i;
                break;
            }
        }
        // An empty list leaves the index at -1 and returns an empty string, which GetRandomThings
        // skips.
        if (index >= 0)
        {
            result = things[index].hKey;
        }
        return result;
    }
}
