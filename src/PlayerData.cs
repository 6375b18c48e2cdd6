/*
 * Serializable save data for one player: counters, progress lists, per-place data, bag and storage
 * stacks as HKeyValue pairs of item id and count, equipment, cooldowns and several station states.
 * Other classes read and change the public fields directly, e.g. Bag reads the bag list and Detial
 * edits equipDic. GetEquipList is the only method with lookups: it turns equipped ids into
 * ItemData through DBManager. The small classes after it hold robber, place, gas tank and cooker
 * state and are held in PlayerData's fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
	//数值
	public int trampValue;

	/// <summary>
	/// 蓝矿值
	/// </summary>
	public int wellWaterAmount;

	/// <summary>
	/// 粉尘值
	/// </summary>
	public int toiletShitAmount;

	/// <summary>
	/// 世代数
	/// </summary>
	public int generation = 1;

	/// <summary>
	/// 地牢最深层数
	/// </summary>
	public List<int> dungeonDeepsetList = new List<int>();

	public string camp = "0";

	/// <summary>
	/// 已升级建筑字典 K:建筑id V:等级
	/// </summary>
	public Dictionary<string,int> buildingUpdateDic = new Dictionary<string, int>();

	/// <summary>
	/// 已掌握科技列表
	/// </summary>
	public List<string> scienceList = new List<string>();

	public List<string> eventList = new List<string>();

	/// <summary>
	/// 已在地图上显示的地点id
	/// </summary>
	public List<string> placeList = new List<string>();

	/// <summary>
	/// K:地点id
	/// </summary>
	public Dictionary<string,PlayerPlaceData> placeDataDic = new Dictionary<string,PlayerPlaceData>();



	//背包数据
	public List<HKeyValue<string,int>> bagItemCountList = new List<HKeyValue<string,int>>();

	//仓库数据
	public List<HKeyValue<string,int>> bigBoxItemCountList = new List<HKeyValue<string,int>>();

	//玩家状态字典
	public Dictionary<string,float> playerStateAmountDic = new Dictionary<string, float>();

	//状态各级技能 K:skillMstId
	public Dictionary<string,int> skillDic = new Dictionary<string, int>();

	//交易记录 k:id v:day
	public Dictionary<string,int> tradeDic = new Dictionary<string, int>();

	//陷阱数据 key:uid v:gridIndex
	public List<HKeyValue<string,int>> trapDataList = new List<HKeyValue<string,int>>();

	//农田数据 key:ArrableId v:seedMstAmount
	public List<HKeyValue<string,int>> cropDataList = new List<HKeyValue<string, int>>();

    //酿酒缸数据 key:Fermentervat v:finishDay
    public List<HKeyValue<string, int>> alcoDataList = new List<HKeyValue<string, int>>();

	//装备耐久度
	public Dictionary<string,int> durableDic = new Dictionary<string, int>();

	/// <summary>
	/// Reused buffer: every GetEquipList call clears and refills this same list, so a list returned
	/// earlier changes on the next call.
	/// </summary>
	private List<ItemData> equipList = new List<ItemData>();

	/// <summary>
	/// K:装备类型 V:装备MstId
	/// </summary>
	public Dictionary<string,HKeyValue<string,int>> equipDic = new Dictionary<string, HKeyValue<string, int>>();

	public List<ItemData> GetEquipList()
	{
		equipList.Clear();
		foreach(var pair in equipDic)
		{
			var item = DBManager.Instance.GetItemData(pair.Value.hKey);
			// Ids with no item data are skipped, so the result can be shorter than equipDic.
			if(item != null)
				equipList.Add(item);
		}

		return equipList;
	}

    /// <summary>
    /// K:mstId V:冷却剩余小时
    /// </summary>
    public Dictionary<string, float> coolDownDic = new Dictionary<string, float>();

	//沼泽气罐
    public MarshGasTank marshGasTank = new MarshGasTank();

	//料理台
    public CookerData cookerData = new CookerData();

    public RobberData robberData = new RobberData();

    /// <summary>
    /// Both weapon slots start as the id "noWeapon" rather than null or empty.
    /// </summary>
    public string weapon1 = "noWeapon";
    public string weapon2 = "noWeapon";
    public List<bool> thiefBoolList = new List<bool>();
}

/// <summary>
/// 强盗数据
/// </summary>
[System.Serializable]
public class RobberData
{
    public int lastData;
    public string robberMstId;
    /// <summary>
    /// 已被偷物品 key:itemMstId,value:多少天后归还
    /// </summary>
    public Dictionary<string,int> stoledDic = new Dictionary<string, int>();
}

[System.Serializable]
public class PlayerPlaceData
{
	//探索度
	public string isNew;

	public List<HKeyValue<string,float>> resList = new List<HKeyValue<string, float>>();

	public List<HKeyValue<string,float>> mstList = new List<HKeyValue<string, float>>();

	/// <summary>
	/// 地点资源物件数据 K：uid V:gridInd
	/// </summary>
	public List<HKeyValue<string,float>> thingsList = new List<HKeyValue<string, float>>();

	/// <summary>
	/// Resets the three lists but leaves isNew as it is.
	/// </summary>
	public void Clear()
	{
		resList.Clear();
		mstList.Clear();
		thingsList.Clear();
	}
}

/// <summary>
/// 沼泽气罐数据
/// </summary>
[System.Serializable]
public class MarshGasTank
{
	public int fertilizerCount;
	public List<HKeyValue<string,int>> thingsList = new List<HKeyValue<string, int>>();
}

/// <summary>
/// 炊具数据
/// </summary>
[System.Serializable]
public class CookerData
{
	/// <summary>
	/// Each cooker slot starts as id "0" with count 0 rather than null.
	/// </summary>
	public HKeyValue<string,int> material1KV = new HKeyValue<string, int>("0",0);
	public HKeyValue<string,int> material2KV = new HKeyValue<string, int>("0",0);
	public HKeyValue<string,int> finishKV = new HKeyValue<string, int>("0",0);

	/// <summary>
    /// 已习得料理列表
    /// </summary>
    public List<string> learnedList = new List<string>();
}
