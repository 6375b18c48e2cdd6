/*
 * Loads every game data table from its ScriptableObject asset once, in Awake, and copies the rows
 * into dictionaries keyed by each row's Id, so most later lookups are hash lookups rather than
 * array scans. Most getters return null for an unknown id. A few getters scan the raw arrays
 * instead, for lookups by name, by building and level, or by place or type. Two derived tables are
 * built while loading: per-place key/amount pairs parsed from each place's Mst string, and
 * per-cook-row requirement lists split on commas. Every table field must be assigned before Awake
 * runs.
 */
using System.Collections.Generic;

using UnityEngine;

public class DBManager : Singleton<DBManager>

{

	/// <summary>
	/// The array getters below return these assets' own arrays, not copies, so a change a caller
	/// makes to an array or a row is seen by every other reader.
	/// </summary>
	public AlchemyTable alchemyTable;
	public MagicTable magicTable;
	public MakeTable makeTable;
	public Building building;
	public BuildingUpdate buildingUpdate;
	public Item item;
	public Mission mission;
	public Place place;
	public PlaceResource placeResource;
	public Mst mst;
	public ScienceTable scienceTable;
	public Trap trap;
	public Crop crop;
	public Alco alco;
	public Skill skill;
	public Trade trade;
	public Cook cook;
	public Prefix prefix;
	public Dungeon dungeon;
	public Tips tips;

	/// <summary>
	/// Filled by InitDateBase; a repeated Id within one table makes Dictionary.Add throw, which
	/// stops loading and leaves every table after it empty.
	/// </summary>
	Dictionary<string, AlchemyTableData> alchemyTaableDataDic = new Dictionary<string, AlchemyTableData>();
	Dictionary<string, MagicTableData> magicTableDataDic = new Dictionary<string, MagicTableData>();
	Dictionary<string, MakeTableData> makeTableDataDic = new Dictionary<string, MakeTableData>();
	Dictionary<string, BuildingData> buildingDataDic = new Dictionary<string, BuildingData>();
	Dictionary<string, BuildingUpdateData> buildingDataUpdateDataDic = new Dictionary<string, BuildingUpdateData>();
	Dictionary<string, ItemData> itemDataDic = new Dictionary<string, ItemData>();
	Dictionary<string, MissionData> missionDataDic = new Dictionary<string, MissionData>();
	Dictionary<string, PlaceData> placeDataDic = new Dictionary<string, PlaceData>();
	Dictionary<string, PlaceResourceData> placeResourceDataDic = new Dictionary<string, PlaceResourceData>();
	Dictionary<string, MstData> mstDataDic = new Dictionary<string, MstData>();
	Dictionary<string, ScienceTableData> scienceTableDataDic = new Dictionary<string, ScienceTableData>();
	Dictionary<string, SkillData> skillDataDic = new Dictionary<string, SkillData>();
	Dictionary<string, TradeData> tradeDataDic = new Dictionary<string, TradeData>();
	/// <summary>
	/// Crop, alco and trap rows are keyed by int, so their string-taking getters parse the id
	/// first.
	/// </summary>
	Dictionary<int, CropData> cropDataDic = new Dictionary<int, CropData>();
	Dictionary<int, AlcoData> alcoDataDic = new Dictionary<int, AlcoData>();
	Dictionary<int, TrapData> trapDataDic = new Dictionary<int, TrapData>();
	/// <summary>
	/// Holds only each cook row's Require entries, not the CookData row itself, which is why
	/// GetCookData scans the array instead.
	/// </summary>
	Dictionary<int, List<string>> cookDataDic = new Dictionary<int, List<string>>();
	Dictionary<string, PrefixData> prefixDataDic = new Dictionary<string, PrefixData>();

	List<ParseDungeonData> dungeonDataList = new List<ParseDungeonData>();

	/// <summary>
	/// Maps a place id to its parsed key-to-amount pairs from PlaceData.Mst; places whose Mst
	/// yields no pairs get no entry here.
	/// </summary>
	Dictionary<string, Dictionary<string, int>> placeMstBalancedAmountDic = new Dictionary<string, Dictionary<string, int>>();

	/// <summary>
	/// Returns the live dictionary rather than a copy, so callers can add or remove entries.
	/// </summary>
	public Dictionary<int, List<string>> CookDataDic
	{
		get
		{
			return cookDataDic;
		}
	}

	/// <summary>
	/// Unity runs Awake before any Start in the scene, so lookups made from Start see filled
	/// tables; a null table field throws at its dataArray access and stops the remaining loading.
	/// </summary>
	void Awake()
	{
		InitDateBase();
	}

	/// <summary>
	/// Each section clears its dictionary before filling it, so a second call rebuilds the entries
	/// instead of failing on duplicates.
	/// </summary>
	void InitDateBase()
	{
		int len = 0;

		alchemyTaableDataDic.Clear();
		len = alchemyTable.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			alchemyTaableDataDic.Add(alchemyTable.dataArray[i].Id, alchemyTable.dataArray[i]);
		}

		Debug.Log("alchemyTable init success" + len);

		magicTableDataDic.Clear();
		len = magicTable.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			magicTableDataDic.Add(magicTable.dataArray[i].Id, magicTable.dataArray[i]);
		}

		Debug.Log("magicTable init success" + len);

		makeTableDataDic.Clear();
		len = makeTable.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			makeTableDataDic.Add(makeTable.dataArray[i].Id, makeTable.dataArray[i]);
		}

		Debug.Log("makeTable init success" + len);

		buildingDataDic.Clear();
		len = building.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			buildingDataDic.Add(building.dataArray[i].Id, building.dataArray[i]);
		}

		Debug.Log("building init success" + len);

		buildingDataUpdateDataDic.Clear();
		len = buildingUpdate.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			buildingDataUpdateDataDic.Add(buildingUpdate.dataArray[i].Id, buildingUpdate.dataArray[i]);
		}

		Debug.Log("buildingUpdate init success" + len);

		itemDataDic.Clear();
		len = item.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			itemDataDic.Add(item.dataArray[i].Id, item.dataArray[i]);
		}

		Debug.Log("item init success" + len);

		missionDataDic.Clear();
		len = mission.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			// Turns each literal backslash-n pair typed in the sheet text into a real newline. The
			// result is written back into the asset's rows, so GetMissionDataArray also returns
			// the converted text.
			mission.dataArray[i].D_1 = mission.dataArray[i].D_1.Replace("\\n", "\n");
			mission.dataArray[i].D_2 = mission.dataArray[i].D_2.Replace("\\n", "\n");

			missionDataDic.Add(mission.dataArray[i].Id, mission.dataArray[i]);
		}

		Debug.Log("mission init success" + len);

		placeDataDic.Clear();
		len = place.dataArray.Length;
		// Cleared here because it is filled in the same loop as placeDataDic.
		placeMstBalancedAmountDic.Clear();

		for (int i = 0; i < len; i++)
		{
			PlaceData data = place.dataArray[i];
			placeDataDic.Add(data.Id, data);

			// SplitStringKeyValue turns the Mst string into key/amount pairs; each pair becomes an
			// entry for this place, and a repeated key within one place makes Add throw.
			List<KeyValuePair<string, int>> temp = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(data.Mst);
			// Places with no pairs get no entry, so GetPlaceMstBalancedAmount's ContainsKey check
			// fails for them and it returns 0.
			if (temp.Count > 0)
			{
				placeMstBalancedAmountDic.Add(data.Id, new Dictionary<string, int>());

				for (int j = 0; j < temp.Count; j++)
				{
					placeMstBalancedAmountDic[data.Id].Add(temp[j].Key, temp[j].Value);
				}
			}
		}

		Debug.Log("place init success" + len);

		placeResourceDataDic.Clear();
		len = placeResource.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			placeResourceDataDic.Add(placeResource.dataArray[i].Id, placeResource.dataArray[i]);
		}

		Debug.Log("placeResource init success" + len);

		mstDataDic.Clear();
		len = mst.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			mstDataDic.Add(mst.dataArray[i].Id, mst.dataArray[i]);
		}

		Debug.Log("mst init success" + len);

		scienceTableDataDic.Clear();
		len = scienceTable.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			scienceTableDataDic.Add(scienceTable.dataArray[i].Id, scienceTable.dataArray[i]);
		}

		Debug.Log("scienceTable init success" + len);

		skillDataDic.Clear();
		len = skill.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			skillDataDic.Add(skill.dataArray[i].Id, skill.dataArray[i]);
		}

		Debug.Log("skill init success" + len);

		tradeDataDic.Clear();
		len = trade.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			tradeDataDic.Add(trade.dataArray[i].Id, trade.dataArray[i]);
		}

		Debug.Log("trade init success" + len);

		alcoDataDic.Clear();
		len = alco.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			alcoDataDic.Add(alco.dataArray[i].Id, alco.dataArray[i]);
		}

		Debug.Log("alco init success" + len);

		cropDataDic.Clear();
		len = crop.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			cropDataDic.Add(crop.dataArray[i].Id, crop.dataArray[i]);
		}

		Debug.Log("crop init success" + len);

		trapDataDic.Clear();
		len = trap.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			trapDataDic.Add(trap.dataArray[i].Id, trap.dataArray[i]);
		}

		Debug.Log("trap init success" + len);

		// Goes through the CookDataDic property, which returns the same dictionary as the
		// cookDataDic field.
		CookDataDic.Clear();
		len = cook.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			// Splitting on commas keeps order and empty parts: "a,b" gives [a, b], and an empty
			// Require gives a list with one empty string rather than an empty list.
			string[] strArrayTemp = cook.dataArray[i].Require.Split(',');
			CookDataDic.Add(cook.dataArray[i].Id, new List<string>());

			for (int j = 0; j < strArrayTemp.Length; j++)
			{
				CookDataDic[cook.dataArray[i].Id].Add(strArrayTemp[j]);
			}
		}

		Debug.Log("cook init success " + len);

		prefixDataDic.Clear();
		len = prefix.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			prefixDataDic.Add(prefix.dataArray[i].Id, prefix.dataArray[i]);
		}

		dungeonDataList.Clear();
		len = dungeon.dataArray.Length;

		for (int i = 0; i < len; i++)
		{
			// Each row is wrapped in a ParseDungeonData; GetDungeonData searches these wrappers,
			// while GetDungeonDataArray returns the raw rows.
			dungeonDataList.Add(new ParseDungeonData(dungeon.dataArray[i]));
		}

		Debug.Log("dungeonDataList init success " + len);
	}

	/// <summary>
	/// Linear scan in asset order that returns the first wrapper whose level and dungeon type both
	/// match, or null when none does.
	/// </summary>
	public ParseDungeonData GetDungeonData(int level, DungeonType dungeonType)
	{
		ParseDungeonData data = null;
		int totalNum = dungeonDataList.Count;

		for (int i = 0; i < totalNum; i++)
		{
			if (dungeonDataList[i].level == level && dungeonDataList[i].dungeonType == dungeonType)
			{
				data = dungeonDataList[i];
				break;
			}
		}

		return data;
	}
	/// <summary>
	/// Returns null for an unknown id; a null id makes TryGetValue throw.
	/// </summary>
	public PrefixData GetPrefixData(string id)
	{
		PrefixData data = null;
		prefixDataDic.TryGetValue(id, out data);

		return data;
	}

	public PrefixData[] GetPrefixDataArray()
	{
		return prefix.dataArray;
	}

	/// <summary>
	/// Scans the raw cook array because the cook dictionary stores requirement lists, not rows; the
	/// first row with a matching Id wins, and null is returned if none matches.
	/// </summary>
	public CookData GetCookData(int id)
	{
		int totalNum = cook.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (cook.dataArray[i].Id == id)
			{
				return cook.dataArray[i];
			}
		}

		return null;
	}

	public SkillData GetSkillData(string id)
	{
		SkillData data = null;
		skillDataDic.TryGetValue(id, out data);

		return data;
	}

	public TradeData GetTradeData(string id)
	{
		TradeData data = null;
		tradeDataDic.TryGetValue(id, out data);

		return data;
	}

	public TradeData[] GetTradeDataArray()
	{
		return trade.dataArray;
	}

	public MissionData GetMissionData(string id)
	{
		MissionData data = null;
		missionDataDic.TryGetValue(id, out data);

		return data;
	}

	public MissionData[] GetMissionDataArray()
	{
		return mission.dataArray;
	}

	/// <summary>
	/// Unlike most lookups here, a miss logs the requested id before returning null.
	/// </summary>
	public ItemData GetItemData(string id)
	{
		ItemData data = null;

		if (itemDataDic.TryGetValue(id, out data))
		{
			return data;
		}
		else
		{
			Debug.Log("item 数据不存在 id 为" + id);
		}

		return null;
	}

	/// <summary>
	/// Matches Name exactly and case-sensitively over the whole array; the first match wins, and
	/// null is returned when none matches.
	/// </summary>
	public ItemData GetItemDataByName(string itemName)
	{
		int totalNum = item.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (item.dataArray[i].Name.Equals(itemName))
			{
				return item.dataArray[i];
			}
		}

		return null;
	}

	public DungeonData[] GetDungeonDataArray()
	{
		return dungeon.dataArray;
	}
	public BuildingData[] GetBuildingDataArray()
	{
		return building.dataArray;
	}
	/// <summary>
	/// A miss is logged as an error rather than a plain message, then null is returned.
	/// </summary>
	public BuildingData GetBuildingData(string id)
	{
		BuildingData data = null;

		if (buildingDataDic.TryGetValue(id, out data))
		{
			return data;
		}
		else
		{
			Debug.LogError("buildingData 数据不存在 id 为" + id);
		}

		return null;
	}

	/// <summary>
	/// The string id is parsed into the int key, so a non-numeric id throws FormatException instead
	/// of returning null; for example "12" looks up key 12.
	/// </summary>
	public CropData GetCropData(string id)
	{
		CropData data = null;
		cropDataDic.TryGetValue(int.Parse(id), out data);

		return data;
	}

	/// <summary>
	/// Same parsing rule as GetCropData.
	/// </summary>
	public TrapData GetTrapData(string id)
	{
		TrapData data = null;
		trapDataDic.TryGetValue(int.Parse(id), out data);

		return data;
	}

	/// <summary>
	/// Same parsing rule as GetCropData.
	/// </summary>
	public AlcoData GetAlcoData(string id)
	{
		AlcoData data = null;
		alcoDataDic.TryGetValue(int.Parse(id), out data);

		return data;
	}


	/// <summary>
	/// Returns the first row whose Building equals the given string and whose Level matches; for
	/// example ("b1", 2) passes over a ("b1", 1) row. Returns null if no row has that pair.
	/// </summary>
	public BuildingUpdateData GetBuildingUpdateData(string building, int level)
	{
		BuildingUpdateData data = null;
		int totalNum = buildingUpdate.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (buildingUpdate.dataArray[i].Building.Equals(building) && buildingUpdate.dataArray[i].Level == level)
			{
				data = buildingUpdate.dataArray[i];
				return data;
			}
		}

		return null;
	}


	public MakeTableData[] GetMakeTableDataArray()
	{
		return makeTable.dataArray;
	}

	public MakeTableData GetMakeTableData(string id)
	{
		MakeTableData data = null;
		makeTableDataDic.TryGetValue(id, out data);

		return data;
	}

	public AlchemyTableData[] GetAlchemyTableDataArray()
	{
		return alchemyTable.dataArray;
	}

	public AlchemyTableData GetAlchemyTableData(string id)
	{
		AlchemyTableData data = null;
		alchemyTaableDataDic.TryGetValue(id, out data);

		return data;
	}

	public MagicTableData[] GetMagicTableDataArray()
	{
		return magicTable.dataArray;
	}

	public MagicTableData GetMagicTableData(string id)
	{
		MagicTableData data = null;
		magicTableDataDic.TryGetValue(id, out data);

		return data;
	}


	public PlaceData GetPlaceData(string id)
	{
		PlaceData data = null;
		placeDataDic.TryGetValue(id, out data);

		return data;
	}

	public PlaceData[] GetPlaceDataArray()
	{
		return place.dataArray;
	}

	public PlaceResourceData GetPlaceResourceData(string id)
	{
		PlaceResourceData data = null;
		placeResourceDataDic.TryGetValue(id, out data);

		return data;
	}

	public MstData GetMstData(string id)
	{
		MstData data = null;
		mstDataDic.TryGetValue(id, out data);

		return data;
	}

	/// <summary>
	/// Collects every row whose Place equals placeId, in asset order; it returns an empty list,
	/// never null, when none match.
	/// </summary>
	public List<PlaceResourceData> GetPlaceResourceDataList(string placeId)
	{
		List<PlaceResourceData> placeResourceDataList = new List<PlaceResourceData>();

		int totalNum = placeResource.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (placeResource.dataArray[i].Place.Equals(placeId))
			{
				placeResourceDataList.Add(placeResource.dataArray[i]);
			}
		}

		return placeResourceDataList;
	}

	/// <summary>
	/// Linear search by Id; returns null when no tip matches.
	/// </summary>
	public TipsData GetTipData(int id)
	{
		int totalNum = tips.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (tips.dataArray[i].Id.Equals(id))
			{
				return tips.dataArray[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so with 5 tips the index is 0 to 4 and
	/// any tip can be chosen.
	/// </summary>
	public TipsData GetRandomTipData()
	{
		int totalNum = tips.dataArray.Length;
		int random = Random.Range(0, totalNum);

		return tips.dataArray[random];
	}
	public ScienceTableData[] GetScienceTableDataArray()
	{
		return scienceTable.dataArray;
	}
	/// <summary>
	/// Like GetPlaceResourceDataList, this builds a new list filtered by an exact Type match, empty
	/// rather than null when nothing matches.
	/// </summary>
	public List<ScienceTableData> GetScienceTableDataListByType(string type)
	{
		List<ScienceTableData> scienceTableDataList = new List<ScienceTableData>();

		int totalNum = scienceTable.dataArray.Length;

		for (int i = 0; i < totalNum; i++)
		{
			if (scienceTable.dataArray[i].Type.Equals(type))
			{
				scienceTableDataList.Add(scienceTable.dataArray[i]);
			}
		}

		return scienceTableDataList;
	}

	public ScienceTableData GetScienceTableData(string id)
	{
		ScienceTableData data = null;
		scienceTableDataDic.TryGetValue(id, out data);

		return data;
	}

	public TrapData[] GetTrapDataArray()
	{
		return trap.dataArray;
	}

	public CropData[] GetCropDataArray()
	{
		return crop.dataArray;
	}

	public AlcoData[] GetAlcoDataArray()
	{
		return alco.dataArray;
	}

	/// <summary>
	/// TryGetValue leaves amout at 0 on a miss, so an unknown place and an unknown key both give 0;
	/// for example, a place parsed to {m1: 3} gives 3 for m1 and 0 for m2.
	/// </summary>
	public int GetPlaceMstBalancedAmount(string placeid, string mstId)
	{
		int amout = 0;

		if (placeMstBalancedAmountDic.ContainsKey(placeid))
		{
			placeMstBalancedAmountDic[placeid].TryGetValue(mstId, out amout);
		}

		return amout;
	}
}
