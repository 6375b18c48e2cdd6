using System.Collections.Generic;
using UnityEngine;

public class DungeonManager : Singleton<DungeonManager>
{
    public bool InDungeon
    {
        get { return inDungeon; }
    }

    public void ComeDungeon(DungeonType _dungeonType)
    {
        dungeonType = _dungeonType;
        inDungeon = true;
        stairCount = 1;
        roomCount = 1;
        Singleton<UICtrl>.Instance.dungeon.Show();
        Singleton<UICtrl>.Instance.dungeon.ShowComeDungeonUI();
        Singleton<GameManager>.Instance.PlaceChange("dunguen");
    }

    public void ExitDungeon()
    {
        inDungeon = false;
        Singleton<UICtrl>.Instance.dungeon.Hide(true);
        Singleton<GameManager>.Instance.PlaceChange("home");
    }

    public void HandleChoice(string choice)
    {
        Debug.Log("handle choice : " + choice);
        if (choice == "search" || choice == "sneak")
        {
            float battleChance = GetBattleChance(choice);
            if (Random.value < battleChance)
            {
                Singleton<UICtrl>.Instance.dungeon.ShowLayerInfo();
                Singleton<UICtrl>.Instance.dungeon.Hide(false);
                Singleton<BattleManager>.Instance.StartBattle(GetDungeonBattle(), null);
            }
            else
            {
                GetNewRoom(choice);
            }
            Singleton<GameManager>.Instance.UseTime(2f, null, string.Empty);
            return;
        }
        if (choice == "downStair")
        {
            Singleton<GameManager>.Instance.UseItem("dungeonKey", 1, ItemUseSource.Bag);
            GetNewStair(-1);
            Singleton<GameManager>.Instance.UseTime(UConst.Dungeon_Step_Time, null, string.Empty);
            return;
        }
        if (choice != "dungeonRope")
        {
            return;
        }
        Singleton<UICtrl>.Instance.dungeon.ShowRopeGo();
    }

    public int GetDungeonLayer()
    {
        return Singleton<GlobalFunction>.Instance.GetDungeonLayer(dungeonType);
    }

    private MonsterData GetDungeonBattle()
    {
        int level = 0;
        bool upper = false;
        if (stairCount >= GetDungeonLayer())
        {
            level = 0;
        }
        else
        {
            level = Mathf.CeilToInt(stairCount / 10f);
            upper = Random.value < UConst.UPPER_CHANCE;
        }
        if (upper)
        {
            level++;
        }
        List<HKeyValue<string, float>> list = null;
        while (list == null)
        {
            ParseDungeonData dungeonData = Singleton<DBManager>.Instance.GetDungeonData(level, dungeonType);
            if (dungeonData != null)
            {
                list = dungeonData.mstList;
            }
            level--;
        }
        string randomThing = Singleton<GlobalFunction>.Instance.GetRandomThing(list);
        MstData mstData = Singleton<DBManager>.Instance.GetMstData(randomThing);
        MonsterData monsterData = new MonsterData(mstData);
        float stairInLevel = stairCount % 10 / 10f;
        int prefixCount = Mathf.FloorToInt(Random.value * stairInLevel * 5f);
        if (upper)
        {
            prefixCount--;
            monsterData.prefixList.Add("upper");
        }
        if (prefixCount > 0)
        {
            PrefixData[] prefixDataArray = Singleton<DBManager>.Instance.GetPrefixDataArray();
            int length = prefixDataArray.Length;
            for (int i = 0; i < prefixCount; i++)
            {
                int index = Random.Range(0, length);
                if (!monsterData.prefixList.Contains(prefixDataArray[index].Id))
                {
                    monsterData.prefixList.Add(prefixDataArray[index].Id);
                }
            }
        }
        return monsterData;
    }

    public Dictionary<string, int> GetReward(int stairCount)
    {
        Dictionary<string, int> rewardDic = new Dictionary<string, int>();
        int level = Mathf.CeilToInt(stairCount / 10f);
        List<ParseDungeonThingsData> list = new List<ParseDungeonThingsData>();
        for (int i = level; i > 0; i--)
        {
            ParseDungeonData dungeonData = Singleton<DBManager>.Instance.GetDungeonData(i, dungeonType);
            if (dungeonData != null && dungeonData.thingsList.Count > 0)
            {
                list.AddRange(dungeonData.thingsList);
            }
        }
        int count = list.Count;
        for (int j = 0; j < count; j++)
        {
            int k = 0;
            while (k < list[j].amount)
            {
                if (Random.value < list[j].chance)
                {
                    string itemId = list[j].itemId;
                    if (rewardDic.ContainsKey(itemId))
                    {
                        rewardDic[itemId]++;
                    }
                    else
                    {
                        rewardDic.Add(itemId, 1);
                    }
                }
                k++;
            }
        }
        return rewardDic;
    }

    private void DiscoverInc(int amount)
    {
    }

    public float GetRewardChance(string choice)
    {
        float chance = 0f;
        if (choice.Equals("sneak"))
        {
            chance = 0.3f;
        }
        else if (choice.Equals("search"))
        {
            chance = 0.4f;
        }
        float equipMul = 1f;
        List<ItemData> equipList = Singleton<GameManager>.Instance.PlayerData.GetEquipList();
        for (int i = 0, count = equipList.Count; i < count; i++)
        {
            if (equipList[i].Rewardchancemul != 0f)
            {
                equipMul *= equipList[i].Rewardchancemul;
            }
        }
        return (1f - (1f - chance) * equipMul) * (1f - stairCount * 1f / UConst.MAX_DISCOVER);
    }

    public float GetBattleChance(string choice)
    {
        float chance = 0f;
        if (choice.Equals("sneak"))
        {
            chance = 0.1f;
        }
        else if (choice.Equals("search"))
        {
            chance = 0.6f;
        }
        float equipMul = 1f;
        List<ItemData> equipList = Singleton<GameManager>.Instance.PlayerData.GetEquipList();
        for (int i = 0, count = equipList.Count; i < count; i++)
        {
            if (equipList[i].Battlechancemul != 0f)
            {
                equipMul *= equipList[i].Battlechancemul;
            }
        }
        return (1f - (1f - chance) * equipMul) * (1f - stairCount * 1f / UConst.MAX_DISCOVER);
    }

    public void GetNewRoom(string choice)
    {
        roomCount++;
        string roomAct = string.Empty;
        float rewardChance = GetRewardChance(choice);
        if (Random.value < rewardChance)
        {
            roomAct = "reward";
        }
        else
        {
            if (randomActList.Count < 1)
            {
                randomActList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat("empty:5,home:1,seller:2,getkey:2,usekey:2,trap:1");
            }
            do
            {
                do
                {
                    roomAct = Singleton<GlobalFunction>.Instance.GetRandomThing(randomActList);
                }
                while (roomAct.Equals("usekey") && !Singleton<GameManager>.Instance.CheckItem("dungeonKey", 1, true));
            }
            while (roomAct.Equals("getkey") && Singleton<GameManager>.Instance.CheckItem("dungeonKey", 1, true));
            if (Random.value < roomCount * 1f / UConst.MAX_DISCOVER)
            {
                if (Singleton<GameManager>.Instance.CheckItem("dungeonKey", 1, true))
                {
                    roomAct = "empty";
                }
                else
                {
                    roomAct = "getkey";
                }
            }
        }
        Debug.Log("roomAct " + roomAct);
        switch (roomAct)
        {
            case "reward":
                Singleton<UICtrl>.Instance.dungeon.ShowReward(GetReward(stairCount));
                break;
            case "empty":
                Singleton<UICtrl>.Instance.dungeon.ShowEmpty();
                break;
            case "getkey":
                Singleton<UICtrl>.Instance.dungeon.ShowGetKey();
                break;
            case "home":
                Singleton<UICtrl>.Instance.dungeon.ShowHome();
                break;
            case "seller":
                Singleton<UICtrl>.Instance.dungeon.ShowSeller(GetRandomSeller());
                break;
            case "trap":
                ActTrap();
                break;
            case "usekey":
                Singleton<UICtrl>.Instance.dungeon.ShowUseKey();
                break;
        }
    }

    public void GetNewStair(int stairNum = -1)
    {
        if (stairNum > 0)
        {
            stairCount = stairNum;
        }
        else
        {
            stairCount++;
        }
        if (Singleton<GameManager>.Instance.GetDungeonDeepset(dungeonType) < stairCount)
        {
            Singleton<GameManager>.Instance.SetDungeonDeepset(dungeonType, stairCount);
        }
        roomCount = 0;
        GetNewRoom("sneak");
    }

    public bool CanUseRope()
    {
        if (!Singleton<GameManager>.Instance.CheckItem("dungeonRope", 1, true))
        {
            return false;
        }
        if (Singleton<GameManager>.Instance.GetDungeonDeepset(dungeonType) <= stairCount)
        {
            return false;
        }
        return true;
    }

    private TradeData GetRandomSeller()
    {
        TradeData[] tradeDataArray = Singleton<DBManager>.Instance.GetTradeDataArray();
        List<TradeData> list = new List<TradeData>();
        int length = tradeDataArray.Length;
        for (int i = 0; i < length; i++)
        {
            if (tradeDataArray[i].Type.Equals("dungeon"))
            {
                list.Add(tradeDataArray[i]);
            }
        }
        int index = Random.Range(0, list.Count);
        return list[index];
    }

    private void ActTrap()
    {
        if (randomTrapList.Count < 1)
        {
            randomTrapList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat("gem:200,gold:200");
        }
        string randomThing = Singleton<GlobalFunction>.Instance.GetRandomThing(randomTrapList);
        int rewardNum = 0;
        if (Random.value < 0.5f)
        {
            rewardNum = Mathf.CeilToInt(Random.value * (1f - Mathf.Pow(0.9f, stairCount)) * 100f);
        }
        int battleNum = Mathf.CeilToInt(Mathf.Pow(stairCount, 0.2f) + 1f);
        Singleton<UICtrl>.Instance.dungeon.ShowTrap(randomThing, rewardNum, battleNum);
    }

    public int stairCount;
    public int roomCount;
    public DungeonType dungeonType;
    private bool inDungeon;
    private List<HKeyValue<string, float>> randomActList = new List<HKeyValue<string, float>>();
    private List<HKeyValue<string, float>> randomTrapList = new List<HKeyValue<string, float>>();
}

public class ParseDungeonData
{
    public ParseDungeonData(DungeonData dungeonData)
    {
        id = dungeonData.Id;
        level = dungeonData.Level;
        dungeonType = dungeonData.DUNGEONTYPE;
        mstList = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(dungeonData.Mst);
        if (!dungeonData.Reward.Equals("0"))
        {
            string[] rewardArray = dungeonData.Reward.Split(',');
            int length = rewardArray.Length;
            for (int i = 0; i < length; i++)
            {
                if (!string.IsNullOrEmpty(rewardArray[i]))
                {
                    string[] rewardParts = rewardArray[i].Split(':');
                    if (rewardParts.Length < 3)
                    {
                        Debug.Log("奖励数据错误");
                    }
                    else
                    {
                        ParseDungeonThingsData item;
                        item.itemId = rewardParts[0];
                        item.amount = int.Parse(rewardParts[1]);
                        item.chance = float.Parse(rewardParts[2], System.Globalization.CultureInfo.InvariantCulture);
                        thingsList.Add(item);
                    }
                }
            }
        }
    }

    public int id;
    public int level;
    public DungeonType dungeonType;
    public List<HKeyValue<string, float>> mstList = new List<HKeyValue<string, float>>();
    public List<ParseDungeonThingsData> thingsList = new List<ParseDungeonThingsData>();
}
