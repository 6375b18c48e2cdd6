/*
 * Collects the game's shared named values in one class. These are tuning numbers; string ids for
 * items, places, missions, skills, buildings, sounds and events; rich-text color formats; save-key
 * format strings; and initial save values. Nearly every member is const. The four season colors
 * are static fields instead, because a Color value cannot be const. Several ids share the same
 * text, and the list constants embed ids defined elsewhere in the class, so changing one string
 * can require matching changes in the others.
 */
using UnityEngine;

public class UConst {
    #region 基础

    public const string MODE_DEBUG = "DEBUG";
    public const string MODE_RELEASE = "RELEASE";
    public const int TrampMaxFood = 50;
    public const string Place_New = "new";
    public const string Place_Old = "old";

    public const int MAX_DISCOVER = 45; //最大冒险度
    public const float UPPER_CHANCE = 0.1f; //发现几率系数
    /// <summary>
    /// Same 100 that InitValue_PlayerStateAmount gives full, moist, hp, ps and san; temp starts at
    /// 0 there instead.
    /// </summary>
    public const int MAX_STATE = 100; //一些状态最大值
    /// <summary>
    /// Four Season_* ids are defined, so at 15 days each a full cycle takes 60 days.
    /// </summary>
    public const int SEASON_CIRCLE = 15; //季节切换天数
    /// <summary>
    /// The start hour is greater than the end hour, so night crosses midnight. A single begin &lt;=
    /// hour &lt; end test would match no hour; it takes hour &gt;= 22 or hour &lt; 2.
    /// </summary>
    public const int NIGHT_BEGIN = 22; //夜晚时间开始
    public const int NIGHT_END = 2; //夜晚时间结束
    public const int BAG_BASE_SIZE = 12; //背包基础大小
    public const int BIG_BOX_BASE_SIZE = 16; //大箱子基础大小
    public const int WAIT_MAKE_BASE_SIZE = 2; //待制作列表基础大小

    /// <summary>
    /// Applied once per hour from the starting value of 100, full and moist reach 0 after 100
    /// hours. San, losing 3 an hour, is at 1 after 33 hours and hits 0 in the 34th.
    /// </summary>
    public const int FULL_DESC_PER_HOUR = 1; //饥饿值每小时下降
    public const int MOIST_DESC_PER_HOUR = 1; //口渴值每小时下降
    public const int SAN_DESC_PER_HOUR = 3; //san值每小时下降

    /// <summary>
    /// The marker is the one-character text "0", not an empty string. TestAri's checks on Mst and
    /// Chanceget compare against the same literal.
    /// </summary>
    public const string ValueNull = "0"; //空字符串
    public const float Trade_Mul = 0.75f; //搬运倍率
    public const float Delay_Mul = 0.5f; //制作延迟倍率
    public const float Delay_Min = 1;
    public const float Temp_Mul = 2f; //调整温度倍率
    /// <summary>
    /// Written in the same "id:amount" form as the initial value lists, keyed by the ps state id
    /// PlayerStateType_Ps.
    /// </summary>
    public const string Pick_Require = "ps:3";
    public const float Pick_Time = 3f;

    #endregion

    #region 任务相关

    public const string Thief_Event_Robber_MstId = "robberHead";
    public const string Thief_Event_Thief_MstId = "thief";
    public const string Thief_Event_Give_ItemId = "ninjaJacket";

    /// <summary>
    /// The two complete values are 0 and 1 and the unfinished marker is 2, so all three stay
    /// distinct.
    /// </summary>
    public const int Trap_CompleteIndex0 = 0;
    public const int Trap_CompleteIndex1 = 1;
    public const int Trap_Unfinished = 2;

    #endregion

    #region 各种类型

    /// <summary>
    /// Numbered 1 to 4, so 0 matches none of the studio types.
    /// </summary>
    public const int StudioType_Make = 1;
    public const int StudioType_Magic = 2;
    public const int StudioType_Alchemy = 3;
    public const int StudioType_Science = 4;

    public const string EquipType_Head = "head";
    public const string EquipType_Neck = "neck";
    public const string EquipType_Body = "body";
    public const string EquipType_Hand = "hand";
    public const string EquipType_Foot = "foot";

    #endregion

    public const int Pobber_Day = 10;
    /// <summary>
    /// 0.05 is a 1-in-20 chance.
    /// </summary>
    public const float Stole_Chance = 0.05f; //被偷概率
    /// <summary>
    /// A fraction, not a percent number: 0.3 of a stack of 200 is 60.
    /// </summary>
    public const float Stole = 0.3f; //被偷了百分之30的东西
    /// <summary>
    /// Camp ids are strings, and Camp_None uses the same "0" text as ValueNull.
    /// </summary>
    public const string Camp_Fire = "1";
    public const string Camp_Ice = "2";
    public const string Camp_None = "0";

    #region 物品常量

    public const string ItemId_Wood = "wood";
    public const string ItemId_Water = "water";
    public const string ItemId_Fertilizer = "fertilizer";
    public const string ItemId_Shit = "shit";
    public const string ItemId_HumanMeat = "humanMeat";

    public const string ItemId_FlyKnife = "flyKnife"; //飞刀
    public const string ItemId_NoWeapon = "noWeapon"; //徒手拳
    public const string ItemId_Key = "dungeonKey"; //地牢钥匙
    public const string ItemId_DungeonRope = "dungeonRope"; //地牢绳索
    public const string ItemId_Scroll = "scroll"; //传送卷轴
    public const string ItemId_Traces = "traces";

    #endregion

    #region 温度描述

    public const string TempData_VeryHot = "veryHot"; //非常热
    public const string TempData_Hot = "hot"; //热
    public const string TempData_Warm = "warm"; //暖和
    public const string TempData_Nice = "nice"; //好
    public const string TempData_Cool = "cool"; //凉快
    public const string TempData_Cold = "cold"; //冷
    public const string TempData_VeryCold = "veryCold"; //非常冷

    #endregion

    #region 建筑类型

    /// <summary>
    /// InitValue_Building starts with this "build" id at 0. TestAri.TestDataBase looks up
    /// BuildingType_MakeTable.
    /// </summary>
    public const string BuildingType_Build = "build"; //建筑本身
    public const string BuildingType_MakeTable = "makeTable"; //工作台
    public const string BuildingType_Trap = "trap"; //陷阱
    public const string BuildingType_AlchemyTable = "alchemyTable"; //炼金术桌
    public const string BuildingType_MagicTable = "magicTable"; //魔法研究桌
    public const string BuildingType_ScienceTable = "scienceTable"; //科学研究桌
    public const string BuildingType_Alco = "alco";
    public const string BuildingType_Cooker = "cooker";
    public const string BuildingType_Well = "well";
    public const string BuildingType_Farm = "farm";
    public const string BuildingType_Toilet = "toilet";
    public const string BuildingType_SleepPlace = "sleepPlace";
    public const string BuildingType_BigBox = "bigBox";

    #endregion

    #region 按钮类型

    /// <summary>
    /// These six ids are exactly the keys in InitValue_PlayerStateAmount.
    /// </summary>
    public const string PlayerStateType_Temp = "temp";
    public const string PlayerStateType_Hp = "hp";
    public const string PlayerStateType_Full = "full";
    public const string PlayerStateType_Moist = "moist";
    public const string PlayerStateType_Ps = "ps";
    public const string PlayerStateType_San = "san";

    #endregion

    #region 武器

    //武器类型
    public const string WeaponType_Magic = "magic";
    public const string WeaponType_Melee = "melee";
    public const string WeaponType_Shoot = "shoot";

    //死魔法杖，添加魔法属性到武器上
    public const string SpecialWeaponID_KnifeStaff = "knifeStaff";
    public const string SpecialWeaponID_DeadStaff = "deadStaff";

    #endregion

    #region 物品类型

    /// <summary>
    /// Type texts match against an item's Type field, the same field TestAri.OrderMakeTable groups
    /// by. The potion type's text is "poizon", so potion data must carry that exact spelling to
    /// match.
    /// </summary>
    public const string ItemType_Weaapon = "weapon";
    public const string ItemType_Equip = "equip";
    public const string ItemType_Bullet = "bullet";
    public const string ItemType_Potion = "poizon";
    public const string ItemType_Cooked = "cooked";
    public const string ItemType_Food = "food"; //食物
    public const string ItemType_Met = "met"; //食材
    public const string ItemType_Special = "special"; //特殊材料
    public const string ItemType_Tool = "tool"; //工具
    public const string ItemType_Art = "art"; //装饰品
    public const string ItemType_Quest = "quest"; //任务道具
    public const string ItemType_Unknown = "?"; //问号

    //颜色
    public const string ItemTypeColor_Quest = "#ADAD73";
    /// <summary>
    /// Hex #RRGGBB strings for the {0} slot of ColorStr. Quest and special share one color, and
    /// unknown is black.
    /// </summary>
    public const string ItemTypeColor_Special = "#ADAD73";
    public const string ItemTypeColor_Equip = "#7E3558";
    public const string ItemTypeColor_Food = "#9694D8"; //食物
    public const string ItemTypeColor_Weaapon = "#DD6820";
    public const string ItemTypeColor_Cooked = "#A67575";
    public const string ItemTypeColor_Bullet = "#CBCB7D";
    public const string ItemTypeColor_Met = "#74AB6A";
    public const string ItemTypeColor_Potion = "#AB6DAB";
    public const string ItemTypeColor_Tool = "#222222";
    public const string ItemTypeColor_Art = "#116666";
    public const string ItemTypeColor_Unknown = "#000000";

    #endregion

    #region 颜色

    /// <summary>
    /// Unity rich-text wrapper: string.Format(ColorStr, ItemTypeColor_Met, "x") gives
    /// "&lt;color=#74AB6A&gt;x&lt;/color&gt;".
    /// </summary>
    public const string ColorStr = "<color={0}>{1}</color>";
    /// <summary>
    /// A ready-made red "!" mark in the same rich-text form.
    /// </summary>
    public const string RedPoint = "<color=#FF0000>!</color>";
    public const string MissionNameColor = "#9694D8";

    #endregion

    #region 时间

    public const string Season_Spring = "spring";
    public const string Season_Summer = "summer";
    public const string Season_Autumn = "autumn";
    public const string Season_Winter = "winter";
    /// <summary>
    /// Static fields rather than const, and with no readonly, so any code can reassign them at
    /// runtime. Components are 0–1 floats with alpha 1. Autumn uses Unity's built-in yellow.
    /// </summary>
    public static Color SeasonColor_Spring = new Color(0.45f, 0.67f, 0.41f, 1);
    public static Color SeasonColor_Summer = new Color(0.69f, 0.32f, 0.26f, 1);
    public static Color SeasonColor_Autumn = Color.yellow;
    public static Color SeasonColor_Winter = new Color(0.8f, 0.8f, 0.5f, 1);

    #endregion

    #region 存档KEY

    /// <summary>
    /// Has no {0} placeholder, so it yields the same key whatever value the other keys are
    /// formatted with.
    /// </summary>
    public const string Key_Save_GoOut_Save = "gooutsavegame";
    /// <summary>
    /// Format strings: string.Format(Key_Save_Camp, 1) gives "save:1camp". Changing any of these
    /// texts changes the key, so data stored under the old text is no longer found through it.
    /// </summary>
    public const string Key_Save_Camp = "save:{0}camp";
    public const string Key_Save_Time = "save:{0}time";
    public const string Key_Save_PlayerStateAmount = "save:{0}playrestate";
    public const string Key_Save_Building = "save:{0}building";
    public const string Key_Save_Bag = "save:{0}bag";
    public const string Key_Save_BigBox = "save:{0}bigbox";

    //陷阱znpc数据
    public const string Key_Save_Trap = "save:{0}trap";
    public const string Key_Save_Crop = "save:{0}crop"; //农田
    public const string Key_Save_Alco = "save:{0}alco"; //酿酒台
    public const string Key_Save_Well = "save:{0}well"; //水井
    public const string Key_Save_Science = "save:{0}science"; //科技树
    public const string Key_Save_Event = "save:{0}event"; //事件
    public const string Key_Save_PlaceOpen = "save:{0}placeopen"; //解锁事件
    /// <summary>
    /// Takes a second argument after "place": formatted with 1 and "forest" it gives
    /// "save:1placeforest".
    /// </summary>
    public const string Key_Save_Place = "save:{0}place{1}"; //地点已完成的事件
    public const string Key_Save_Durable = "save:{0}durable";
    public const string Key_Save_Skill = "save:{0}skill";
    public const string Key_Save_Trade = "save:{0}trade";
    public const string Key_Save_Equip = "save:{0}equip";
    public const string Key_Save_CoolDown = "save:{0}cooldown";
    public const string Key_Save_MarshGasTank = "save:{0}marshgastank";
    public const string Key_Save_ToiletShitCount = "save:{0}toiletshitcount";
    public const string Key_Save_Cooker = "save:{0}cooker";
    public const string Key_Save_Weapon = "save:{0}weapon";
    public const string Key_Save_DungeonDeepset = "save:{0}dungeonDeepset";
    public const string Key_Save_ThiefEvent_Bool = "save:{0}te_bool"; //盗贼任务
    public const string Key_Save_Robber = "save:{0}robber";
    public const string Key_Save_Tramp = "save:{0}tramp"; //流浪商人

    /// <summary>
    /// Holds two plain comma-separated numbers. Most other initial values use comma-separated
    /// "id:amount" pairs.
    /// </summary>
    public const string InitValue_Robber = "50,0"; //盗贼初始化数据
    /// <summary>
    /// "water" here is the same text as ItemId_Water.
    /// </summary>
    public const string InitValue_Bag = "axe:1,water:2,bread:2";
    public const string InitValue_BigBox = "";
    /// <summary>
    /// The two time starts differ only in their third field, 0 versus 2.
    /// </summary>
    public const string InitValue_Time_Spring = "1,6,0";
    public const string InitValue_Time_Autumn = "1,6,2";
    public const string InitValue_Building = "build:0";
    public const string InitValue_PlayerStateAmount = "temp:0,full:100,moist:100,hp:100,ps:100,san:100";
    public const string InitValue_Place = "camp";
    public const string InitValue_Trade = "wood:200,iron:200,part:200,wood_ads:200,water_ads:200,wheat_ads:200";
    /// <summary>
    /// Keys match CoolDown_Shit and CoolDown_Shower, and both start at 0.
    /// </summary>
    public const string InitValue_CoolDown = "shit:0,shower:0";
    public const int InitValue_WellWaterAmount = 10;

    #endregion

    #region 科技

    //起飞技能类型
    public const string ScienceType_BagSizeBonus = "bagSizeBonus"; //背包扩大
    public const string ScienceType_FarmSizeBonus = "farmSizeBonus"; //农田扩大
    public const string ScienceType_AlcoSizeBonus = "alcoSizeBonus"; //酿酒台扩大
    public const string ScienceType_TrapSizeBonus = "trapSizeBonus"; //陷阱扩大
    public const string ScienceType_TrapChance = "trapChance"; //陷阱获得成功成功率修正
    public const string ScienceType_TrapGet = "trapGet"; //陷阱获得额外物品
    public const string ScienceType_DurableUpdate = "durableUpdate"; //装备耐久消耗减少
    public const string ScienceType_MagicDurableUpdate = "magicDurableUpdate"; //魔法装备耐久消耗减少
    public const string ScienceType_BeaconMax = "beaconMax"; //烽火召回次数增加
    public const string ScienceType_CollectDec = "collectDec"; //搜集成功率增加
    public const string ScienceType_LockUpdate = "lockUpdate"; //锁提升等级
    public const string ScienceType_SecurityBox = "securityBox"; //保险柜
    public const string ScienceType_MakeSpeed = "makeSpeed"; //加速制作，加速烹饪 ,加速升级

    //科技Id
    public const string ScienceId_Beacon = "beacon"; //烽火
    public const string ScienceId_Beacon_2 = "beacon_2"; //烽火2
    public const string ScienceId_heatedBed = "heatedBed"; //加温床
    public const string ScienceId_antiRogue = "antiRogue"; //防盗

    #endregion

    #region 任务Id

    public const string MissionId_Trade = "trade"; //交易
    public const string MissionId_Tramp = "tramp"; //流浪商人
    public const string MissionId_Ice = "iceTownEvent";
    public const string MissionId_Fire = "fireTownEvent";
    /// <summary>
    /// The mission id "thief_2" is different text from the monster id Thief_Event_Thief_MstId.
    /// </summary>
    public const string MissionId_ThiefEvent = "thief_2"; //盗贼事件
    public const string MissionId_GraveEvent = "graveEvent"; //墓地
    public const string MissionId_Guide = "guide"; //新手引导任务
    public const string MissionId_Pastor = "pastor"; //牧师
    public const string MissionId_Blacksmith = "blacksmith"; //铁匠铺
    public const string MissionId_StoneScroll = "stoneScroll3"; //石头背后的卷轴
    public const string MissionId_Stone = "stone"; //石头
    public const string MissionId_Santa = "santa"; //圣诞

    public const string MissionId_NewYear = "newYear"; //新年
    public const string MissionId_ChinaNewYear30 = "chinaNewYear30"; //除夕
    public const string MissionId_ChinaNewYear1 = "chinaNewYear1"; //正月初一
    #endregion

    #region 音效
    public const string Sound_AllIn = "all_in";
    public const string Sound_Bell = "bell";
    public const string Sound_Build = "build";
    public const string Sound_DeathValley = "deathValley";
    public const string Sound_Door ="door";
    public const string Sound_DoorClosed = "door_closed";
    public const string Sound_Drink = "drink";
    public const string Sound_Eat = "eat";
    public const string Sound_Exchange = "exchange";
    public const string Sound_Forest = "forest";
    public const string Sound_Home = "home";
    public const string Sound_Open = "open";
    public const string Sound_Pick = "pick";
    public const string Sound_Pickall = "pickall";
    public const string Sound_Scroll = "scroll";
    public const string Sound_Swamp = "swamp";
    public const string Sound_Wear = "wear";

    /// <summary>
    /// Defined as Sound_Pick, so button clicks play "pick", and changing Sound_Pick changes both.
    /// </summary>
    public const string Sound_BtnClick = Sound_Pick;
    #endregion

    //交易类型
    public const string TradeType_Upgrade = "upgrade";
    public const string TradeType_Ad = "ad";

    //死亡原因
    public const string DeathReason_Frozen = "frozen";
    public const string DeathReason_Hunger = "hunger";
    public const string DeathReason_Thirsty = "thirsty";
    public const string DeathReason_Health = "health";

    #region 技能类型

    public const string Skill_Greedy = "greedy";
    public const string Skill_Lucky = "lucky";
    public const string Skill_Durable = "durable";
    public const string Skill_Physique = "physique";
    public const string Skill_Seller = "seller";
    public const string Skill_Manage = "manage";
    public const string Skill_Fighter = "fighter";
    public const string Skill_Blood = "blood";
    public const string Skill_Absorb = "absorb";
    public const string Skill_Melee = "melee";
    public const string Skill_Shoot = "shoot";
    public const string Skill_Def = "def";
    public const string Skill_Agile = "agile";
    public const string Skill_Farm = "farm";
    public const string Skill_Alco = "alco";
    public const string Skill_Magic = "magic";

    #endregion

    #region 地点

    public const string Place_Home = "home";
    public const string Place_Town = "town";
    public const string Place_UpgradePlace = "upgradePlace";
    public const string Place_Forest = "forest";
    public const string Place_River = "river";
    public const string Place_RobberPlace = "robberPlace";
    public const string Place_Den = "den";
    public const string Place_Mine = "mine";
    public const string Place_Mountain = "mountain";
    public const string Place_SpiderPlace = "spiderPlace";
    public const string Place_BlackForest = "blackForest";
    public const string Place_IceBerg = "iceberg";
    public const string Place_Swamp = "swamp";
    public const string Place_GoblinTown = "goblinTown";
    public const string Place_Grave = "grave";
    public const string Place_Ice = "ice";
    public const string Place_Fire = "fire";
    public const string Place_Ruins = "ruins";
    public const string Place_Dragon = "dragon";
    public const string Place_Gulf = "gulf";
    public const string Place_Dunguen = "dunguen";

    #endregion

    #region 冷却

    /// <summary>
    /// Same texts as Toilet_Shit and Toilet_Shower, kept as separate constants.
    /// </summary>
    public const string CoolDown_Shit = "shit";
    public const string CoolDown_Shower = "shower";

    #endregion

    #region 事件类型

    /// <summary>
    /// Each value repeats its own constant name, which keeps the event texts distinct from one
    /// another.
    /// </summary>
    public const string Event_StateChange = "Event_StateChange";
    public const string Event_TimeChange = "Event_TimeChange";
    public const string Event_PlaceChange = "Event_PlaceChange";
    public const string Event_BuildingAdd = "Event_BuildingAdd";
    public const string Event_ShowDetial = "Event_ShowDetial";
    public const string Event_UpdateBag = "Event_UpdateBag";

    #endregion

    #region 详情类型

    /// <summary>
    /// DetialType_Equip has the same "equip" text as ItemType_Equip.
    /// </summary>
    public const string DetialType_Item = "item";
    public const string DetialType_PlayerState = "state";
    public const string DetialType_Equip = "equip";
    public const string DetialType_Tip = "tip";
    public const string DetialTip = "<color=#00FF00>Tips:</color>";
    /// <summary>
    /// With string.Format, {0} stays uncolored and {1} is shown in green. NotConform_Str does the
    /// same in red.
    /// </summary>
    public const string Conform_Str = "{0}<color=#00FF00>{1}</color>";
    public const string NotConform_Str = "{0}<color=#FF0000>{1}</color>";

    #endregion

    #region 厕所

    public const string Toilet_Shit = "shit";
    public const string Toilet_Shower = "shower";
    public const int Toilet_MarshGasThingsCount = 5;

    #endregion

    #region 烹饪

    public const float Cooker_Time_Need = 0.5f;

    #endregion

    #region 制作给台克制

    /// <summary>
    /// Same 0.8 as COOK_SPEED_MUL but a separate constant, so each can be tuned alone.
    /// </summary>
    public const float MAKE_SPEED_MUL = 0.8f;

    #endregion

    #region 烹饪桌

    public const float COOK_SPEED_MUL = 0.8f;

    #endregion

    #region 地下城

    /// <summary>
    /// Same "dunguen" text as Place_Dunguen. PlaceId_Ice and PlaceId_Fire likewise equal Place_Ice
    /// and Place_Fire, so each pair must change together.
    /// </summary>
    public const string PlaceId_Dungeon = "dunguen";
    public const string PlaceId_Ice = "ice";
    public const string PlaceId_Fire = "fire";
    public const int Dungeon_Step_Time = 2; //下一层花费的时间
    public const string Dungeon_Act_Reward = "reward";
    public const string Dungeon_Act_Empty = "empty";
    public const string Dungeon_Act_Home = "home";
    public const string Dungeon_Act_Seller = "seller";
    public const string Dungeon_Act_Getkey = "getkey";
    public const string Dungeon_Act_Usekey = "usekey";
    public const string Dungeon_Act_Trap = "trap";

    public const string Dungeon_Choice_Search = "search";
    public const string Dungeon_Choice_Sneak = "sneak";
    public const string Dungeon_Choice_DownStair = "downStair";
    public const string Dungeon_Choice_DungeonRope = "dungeonRope";
    /// <summary>
    /// Weights sum to 13. Read as weights, empty has 5/13, about 38%, while home and trap have 1/13
    /// each. Its six keys are the Dungeon_Act_* texts other than reward.
    /// </summary>
    public const string DungeonRandomThing = "empty:5,home:1,seller:2,getkey:2,usekey:2,trap:1"; //非随机事件
    /// <summary>
    /// Both entries carry 200, so read as weights gem and gold are equally likely.
    /// </summary>
    public const string DungeonTrapRandomThing = "gem:200,gold:200"; //非随机事件
    public const string Dungeon_TradeType = "dungeon";

    //地牢层数
    public const int Dungeon_Layer_Sky = 50;
    /// <summary>
    /// Fire and water share 60 layers. Dark, at 99, is the deepest of the six.
    /// </summary>
    public const int Dungeon_Layer_Fire = 60;
    public const int Dungeon_Layer_Water = 60;
    public const int Dungeon_Layer_Deep = 40;
    public const int Dungeon_Layer_Soul = 50;
    public const int Dungeon_Layer_Dark = 99;

    #endregion

    #region 前缀

    /// <summary>
    /// The agile, magic and def prefix ids share their texts with Skill_Agile, Skill_Magic and
    /// Skill_Def.
    /// </summary>
    public const string PrefixId_Upper = "upper"; //卓越的
    public const string PrefixId_Atk = "atk"; //强大的
    public const string PrefixId_Agile = "agile"; //迅捷的
    public const string PrefixId_Fat = "fat"; //肥美的
    public const string PrefixId_Magic = "magic"; //神奇的
    public const string PrefixId_Def = "def"; //坚硬的

    #endregion


    #region Ice 冰城

    /// <summary>
    /// These skill texts equal Skill_Blood and Skill_Absorb. The give lists below use the
    /// "id:amount" form.
    /// </summary>
    public const string TownEvent_GetSkill_Ice = "blood"; //冰城任务解锁技能
    public const string TownEvent_GetSkill_Fire = "absorb"; //火城任务解锁技能
    public const string TownEvent_Give_Ice = "healPotion:4,psPotion:4,iceBumb:20"; //完成任务后给与物品
    public const string TownEvent_Give_Fire = "smallSanPotion:4,bighpPotion:2,fireBumb:2"; //完成任务后给与物品

    #endregion

    //--------------------------------石头碎片 itemid-------------------------------------
    public const string Stone_1_ItemId = "stoneSky"; //空
    public const string Stone_2_ItemId = "stoneWater"; //水
    public const string Stone_3_ItemId = "stoneDeep"; //深渊
    public const string Stone_4_ItemId = "stoneSoul"; //灵魂
    public const string Stone_5_ItemId = "stoneFire"; //火
    //--------------------------------石头碎片 itemid-------------------------------------
    // 存放图片路径
    public const string TipDataImagePath = "UI/Art/AdsImage/";

    /// <summary>
    /// Both resource paths end in "/", so a file name can be appended without a separator.
    /// </summary>
    public const string BriveBexIconPath = "UI/Art/ICON/";

    #region BriveBex

    public const string EnterGameNumber = "EnterGameNumber_u";
    public const string APP_ID = "";
    public const string AdsPanel_PrefabName = "AdsPanel";
    public const string MessageBoxUI_PrefabName = "MessageBoxUI";
    public const string MessageTipUI_PrefabName = "MessageTipUI";
    public const string Item_BriveBexItem = "BriveBexItem";

    #endregion
}
