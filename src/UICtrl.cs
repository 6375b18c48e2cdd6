/*
 * Singleton that holds the UI panels and the list-row prefabs, opens panels by id, and pools row
 * objects for reuse. ShowUI sets the canvas scaling for the screen shape, initialises the
 * always-visible panels, and opens the guide quest until "guide" is in the event list.
 * OpenBuilding maps a building id to the panel that handles it. Recycle and the Get methods share
 * itemsPoolDic, which is keyed by GameObject name. Recycle parks an object under poolRoot. Each
 * getter takes the first pooled object with its prefab's name, or else instantiates a new one
 * named like the prefab so it can later be pooled under that key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UICtrl : Singleton<UICtrl>
{
    //分辨率比例
    public CanvasScaler canvasScaler;
    /// <summary>
    /// Assigned only in SetCanvasScaler, so CanvasWidth and CanvasHeight need ShowUI to have run
    /// first.
    /// </summary>
    private RectTransform canvasRectTransform;
    /// <summary>
    /// The threshold for the height-to-width ratio in SetCanvasScaler. Screens below it match
    /// height and screens at or above it match width.
    /// </summary>
    private float ScreenMiddleRate = 1.778f;

    public GameObject uiRoot;

    public Transform poolRoot;

    //玩家状态
    public PlayerState playerState;
    //季节
    public Season season;
    //背包
    public Bag bag;
    //大箱子
    public UIBigBox bigBox;
    //建筑
    public UIBuilding building;
    //详细信息
    public Detial detial;
    //建造
    public UIBuild build;
    //加工建筑
    public Studio studio;
    //睡觉地点
    public UIBed bed;
    //水井
    public UIWell well;
    //待加工面板
    public UIWaitMake waitMake;
    //建筑列表
    public UIPlaceList placeList;
    //公共厕所
    public UIToilet toilet;
    //厨房
    public UICooker cooker;
    //陷阱
    public UITrap trap;
    //交易
    public UITrade trade;
    //交易列表
    public UITradeList tradeList;
    //遗迹
    public UIPlace place;
    //蹦床
    public UITramp tramp;
    //资源足够，挖掘或者伐木
    public UIPlaceResource placeResource;
    //主线任务
    public UIQuest quest;
    //装备背包
    public UIEquip equip;
    //战斗面板
    public UIBattle battle;
    //地牢面板
    public UIDungeon dungeon;
    //城镇事件
    public UITownEvent townEvent;
    //游戏结束
    public UIGameOver gameOver;
    //强盗
    public UIRobber robber;
    //技能
    public UISkill skill;
    //设置
    public UISetting setting;
    //开宝箱
    public UIBox box;
    //牧师面板
    public UIPastor pastor;
    //铁匠铺
    public UIBlacksmith blacksmith;
    //石碑
    public UIStone stone;
    //石碑信轴
    public UIStoneScroll stoneScroll;
    //时间
    public UITime uiTime;
    //调试面板
    public UIDebug debug;

    //UI item
    public UIItem uiItem;
    public UIBuildingItem buildingItem;
    public UIBuildItem buildItem;
    public StudioItem studioItem;
    public UIPlaceListItem placeListItem;
    public UIWaitMakeItem waitMakeItem;
    public UIWaitMakeTopItem waitMakeTopItem;
    public UITrapItem trapItem;
    public UITrapTopItem trapTopItem;
    public UITradeItem tradeItem;
    public UIPlaceItem placeItem;
    public UISkillItem skillItem;

    /// <summary>
    /// Maps a prefab name to its idle instances. Every getter renames new instances to the prefab
    /// name, so Recycle later files them under the same key.
    /// </summary>
    private Dictionary<string, List<GameObject>> itemsPoolDic = new Dictionary<string, List<GameObject>>();

    public float CanvasWidth()
    {
        return canvasRectTransform.sizeDelta.x;
    }

    public float CanvasHeight()
    {
        return canvasRectTransform.sizeDelta.y;
    }

    public void ShowUI()
    {
        // InitUI runs before the root is activated, so the panels are set up before they first
        // appear.
        InitUI();
        uiRoot.SetActive(true);
    }

    /// <summary>
    /// 根据不同的分辨率比例调整Canvas的缩放方式
    /// </summary>
    private void SetCanvasScaler()
    {
        canvasRectTransform = canvasScaler.transform.GetComponent<RectTransform>();
        // The cast to float avoids integer division. Without it, 1080/1920 would give 0.
        float deviceR = (float)Screen.height / Screen.width;
        // A 1920×1080 landscape screen gives 0.5625 and matches height. A 1080×1920 portrait
        // screen gives 1.7777…, which is still below 1.778, so it also matches height. A 1080×2340
        // screen gives about 2.17 and matches width.
        if (deviceR < ScreenMiddleRate)
        {
            canvasScaler.matchWidthOrHeight = 1;   //匹配高度
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;   //匹配宽度
        }
    }


private void InitUI()
    {
        SetCanvasScaler();
        playerState.Init();
        season.Init();
        bag.Init();
        building.Init();
        detial.Init();
        // The building panel is moved to last sibling so it draws above the other panels
        // initialised here.
        building.transform.SetAsLastSibling();

        //新手指引
        ShowGuide();
    }

    private void ShowGuide()
    {
        // The guide quest opens on every ShowUI call until "guide" appears in the player's event
        // list.
        if (!Singleton<GameManager>.Instance.PlayerData.eventList.Contains("guide"))
        {
            Singleton<UICtrl>.Instance.quest.Show("guide");
        }
    }

    public void OpenPlace(string placeId)
    {
        place.Show(placeId);
    }

    public void OpenPlaceList()
    {
        placeList.Show();
    }

    public void OpenTradeList()
    {
        tradeList.Show();
    }

    public void OpenTrade(string id)
    {
        trade.Show(id);
    }

    public void OpenTramp(string eventid)
    {
        tramp.Show(eventid);
    }

    public void OpenBuilding(string buildingId)
    {
        Debug.Log("打开建筑 ：" + buildingId);
        // An id not listed here opens nothing. "alco" and "farm" share the waitMake panel and pass
        // their id on to it.
        switch (buildingId)
        {
            // 建造
            case "build":
                build.Show();
                break;
            case "alchemyTable":
                studio.Show(UConst.StudioType_Alchemy);
                break;
            case "magicTable":
                studio.Show(UConst.StudioType_Magic);
                break;
            case "makeTable":
                studio.Show(UConst.StudioType_Make);
                break;
            case "scienceTable":
                studio.Show(UConst.StudioType_Science);
                break;
            // 生活
            case "bigBox":
                bigBox.Show();
                break;
            case "sleepPlace":
                bed.Show();
                break;
            case "well":
                well.Show();
                break;
            case "alco":
            case "farm":
                waitMake.Show(buildingId);
                break;
            case "toilet":
                toilet.Show();
                break;
            case "cooker":
                cooker.Show();
                break;
            case "trap":
                trap.Show();
                break;
        }
    }

    public void Recycle(GameObject obj)
    {
        // Assigning the parent directly keeps the object's world position. It is deactivated
        // before being stored.
        obj.transform.parent = poolRoot;
        obj.SetActive(false);

        // The list for a name is created the first time an object with that name is recycled.
        if(!itemsPoolDic.ContainsKey(obj.name))
            itemsPoolDic.Add(obj.name,new List<GameObject>());
        itemsPoolDic[obj.name].Add(obj);
    }

    public UIItem GetUIItem()
    {
        GameObject obj = null;

        // Reuse takes the oldest entry, index 0, and removes it from the list so it cannot be
        // handed out twice.
        if (itemsPoolDic.ContainsKey(uiItem.name) && itemsPoolDic[uiItem.name].Count > 0)
        {
            obj = itemsPoolDic[uiItem.name][0];
            itemsPoolDic[uiItem.name].RemoveAt(0);
        }
        else
        {
            // Instantiate names the copy with a "(Clone)" suffix. Renaming it to the prefab name
            // keeps it under the prefab's pool key.
            obj = Instantiate(uiItem.gameObject);
            obj.name = uiItem.name;
        }

        // Pooled objects were deactivated by Recycle, so every returned object is switched on
        // here.
        obj.gameObject.SetActive(true);
        UIItem item = obj.GetComponent<UIItem>();
        return item;
    }

    /// <summary>
    /// The same pool-or-instantiate steps as GetUIItem, keyed by the buildingItem prefab name.
    /// </summary>
    public UIBuildingItem GetBuildingItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(buildingItem.name) && itemsPoolDic[buildingItem.name].Count > 0)
        {
            obj = itemsPoolDic[buildingItem.name][0];
            itemsPoolDic[buildingItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(buildingItem.gameObject);
            obj.name = buildingItem.name;
        }

        obj.gameObject.SetActive(true);
        UIBuildingItem item = obj.GetComponent<UIBuildingItem>();
        return item;
    }

    /// <summary>
    /// Returns UIBuildItem rows. Their caller still has to call Init with a building id.
    /// </summary>
    public UIBuildItem GetBuildItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(buildItem.name) && itemsPoolDic[buildItem.name].Count > 0)
        {
            obj = itemsPoolDic[buildItem.name][0];
            itemsPoolDic[buildItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(buildItem.gameObject);
            obj.name = buildItem.name;
        }

        obj.gameObject.SetActive(true);
        UIBuildItem item = obj.GetComponent<UIBuildItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps, keyed by the studioItem prefab name.
    /// </summary>
    public StudioItem GetStudioItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(studioItem.name) && itemsPoolDic[studioItem.name].Count > 0)
        {
            obj = itemsPoolDic[studioItem.name][0];
            itemsPoolDic[studioItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(studioItem.gameObject);
            obj.name = studioItem.name;
        }

        obj.gameObject.SetActive(true);
        StudioItem item = obj.GetComponent<StudioItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps for place-list rows.
    /// </summary>
    public UIPlaceListItem GetplaceListItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(placeListItem.name) && itemsPoolDic[placeListItem.name].Count > 0)
        {
            obj = itemsPoolDic[placeListItem.name][0];
            itemsPoolDic[placeListItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(placeListItem.gameObject);
            obj.name = placeListItem.name;
        }

        obj.gameObject.SetActive(true);
        UIPlaceListItem item = obj.GetComponent<UIPlaceListItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps for waitMake rows. The top-row variant below keeps a separate list,
    /// because its prefab name differs.
    /// </summary>
    public UIWaitMakeItem GetWaitMakeItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(waitMakeItem.name) && itemsPoolDic[waitMakeItem.name].Count > 0)
        {
            obj = itemsPoolDic[waitMakeItem.name][0];
            itemsPoolDic[waitMakeItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(waitMakeItem.gameObject);
            obj.name = waitMakeItem.name;
        }

        obj.gameObject.SetActive(true);
        UIWaitMakeItem item = obj.GetComponent<UIWaitMakeItem>();
        return item;
    }

    public UIWaitMakeTopItem GetWaitMakeTopItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(waitMakeTopItem.name) && itemsPoolDic[waitMakeTopItem.name].Count > 0)
        {
            obj = itemsPoolDic[waitMakeTopItem.name][0];
            itemsPoolDic[waitMakeTopItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(waitMakeTopItem.gameObject);
            obj.name = waitMakeTopItem.name;
        }

        obj.gameObject.SetActive(true);
        UIWaitMakeTopItem item = obj.GetComponent<UIWaitMakeTopItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps for trap rows. The trap top rows that follow use their own key.
    /// </summary>
    public UITrapItem GetTrapItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(trapItem.name) && itemsPoolDic[trapItem.name].Count > 0)
        {
            obj = itemsPoolDic[trapItem.name][0];
            itemsPoolDic[trapItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(trapItem.gameObject);
            obj.name = trapItem.name;
        }

        obj.gameObject.SetActive(true);
        UITrapItem item = obj.GetComponent<UITrapItem>();
        return item;
    }

    public UITrapTopItem GetTrapTopItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(trapTopItem.name) && itemsPoolDic[trapTopItem.name].Count > 0)
        {
            obj = itemsPoolDic[trapTopItem.name][0];
            itemsPoolDic[trapTopItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(trapTopItem.gameObject);
            obj.name = trapTopItem.name;
        }

        obj.gameObject.SetActive(true);
        UITrapTopItem item = obj.GetComponent<UITrapTopItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps for trade rows.
    /// </summary>
    public UITradeItem GetTradeItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(tradeItem.name) && itemsPoolDic[tradeItem.name].Count > 0)
        {
            obj = itemsPoolDic[tradeItem.name][0];
            itemsPoolDic[tradeItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(tradeItem.gameObject);
            obj.name = tradeItem.name;
        }

        obj.gameObject.SetActive(true);
        UITradeItem item = obj.GetComponent<UITradeItem>();
        return item;
    }

    public UIPlaceItem GetPlaceItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(placeItem.name) && itemsPoolDic[placeItem.name].Count > 0)
        {
            obj = itemsPoolDic[placeItem.name][0];
            itemsPoolDic[placeItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(placeItem.gameObject);
            obj.name = placeItem.name;
        }

        obj.gameObject.SetActive(true);
        UIPlaceItem item = obj.GetComponent<UIPlaceItem>();
        return item;
    }

    /// <summary>
    /// The same pooling steps for skill rows, keyed by the skillItem prefab name.
    /// </summary>
    public UISkillItem GetSkillItem()
    {
        GameObject obj = null;

        if (itemsPoolDic.ContainsKey(skillItem.name) && itemsPoolDic[skillItem.name].Count > 0)
        {
            obj = itemsPoolDic[skillItem.name][0];
            itemsPoolDic[skillItem.name].RemoveAt(0);
        }
        else
        {
            obj = Instantiate(skillItem.gameObject);
            obj.name = skillItem.name;
        }

        obj.gameObject.SetActive(true);
        UISkillItem item = obj.GetComponent<UISkillItem>();
        return item;
    }
}
