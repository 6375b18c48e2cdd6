/*
 * Shows one buildable entry from the building table and builds it when its button is pressed. Init
 * looks up the BuildingData for an id, fills the texts, and gets two values back from
 * GetRequireItemDesc: whether the required items are held, and a message for when they are not.
 * The click handler re-runs Init and then either calls Build, hides the build panel and refreshes
 * the building panel, or shows that message as a tip. Build adds the id to buildingUpdateDic with
 * 0, spends the required items and the time, and queues any mission that this building triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//建造物item
public class UIBuildItem : MonoBehaviour
{
    public Text nameText;
    public Text requireText;
    public Text requireTimeText;
    public Text descText;
    //建造
    public Button btn;
    public Text btnText;
    private string buildingId;
    private BuildingData buildingData;
    /// <summary>
    /// Written only by Init through the out parameter. noConformStr holds the tip that is shown
    /// when conform is false.
    /// </summary>
    bool conform;
    string noConformStr;

    void Start()
    {
        // The closure reads buildingId when the button is clicked. A click therefore uses whatever
        // id the latest Init call stored.
        btn.onClick.AddListener(() =>
        {
            // Init runs again so conform follows the items held now, not those of an older Init.
            Init(buildingId);
            if (conform)
            {
                Build();
                // The build panel is hidden first, and then the building panel is refreshed so it
                // shows the new building.
                Singleton<UICtrl>.Instance.build.Hide();
                Singleton<UICtrl>.Instance.building.UpdateBuildingUI();
                Debug.Log("建造：" + buildingId);
            }
            else
            {
                Debug.LogError("物品不足，不能建造");
                // The tip is skipped when GetRequireItemDesc returned no message.
                if(!string.IsNullOrEmpty(noConformStr))
                Singleton<GlobalFunction>.Instance.ShowTip(noConformStr, 1F);
            }
        });
        btnText.text = Singleton<Localization>.Instance.GetString("build");
    }

    public void Init(string id)
    {
        buildingId = id;
        buildingData = Singleton<DBManager>.Instance.GetBuildingData(buildingId);
        nameText.text = buildingData.Name;
        requireTimeText.text = buildingData.Timeneed.ToString();
        requireText.text = Singleton<GlobalFunction>.Instance.GetRequireItemDesc(buildingData.Require,false,false,out conform,out noConformStr,false);
        descText.text = buildingData.Desc;
    }

    private void Build()
    {
        Singleton<GameManager>.Instance.PlayerData.buildingUpdateDic.Add(buildingId, 0);
        // Require is split into item-id and amount pairs. Each pair is taken from bag and box
        // together.
        List<KeyValuePair<string,int>> materialList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(buildingData.Require);
        int length = materialList.Count;
        for (int i = 0; i < length; i++)
        {
            Singleton<GameManager>.Instance.UseItem(materialList[i].Key, materialList[i].Value, ItemUseSource.BagAndBox);
        }

        Singleton<GameManager>.Instance.UseTime(buildingData.Timeneed, null, Singleton<Localization>.Instance.GetString("time_building"));
        // Only builds with a Timeneed above 2 play the build sound. A Timeneed of 2 is silent and
        // a Timeneed of 3 plays it.
        if(buildingData.Timeneed > 2)
        {
            Singleton<SoundManager>.Instance.PlayAudio("build");
        }
  //      这个地点是不是有任务，有没有触发过这个任务，如果有，添加到地图的事件队列
        MissionData[] missionDatas = DBManager.Instance.GetMissionDataArray();
        length = missionDatas.Length;
        for (int i = 0; i < length; i++)
        {
            // A trigger of "0" is skipped, so missions with no building trigger never match.
            if(!missionDatas[i].Buildingtrigger.Equals("0")&&missionDatas[i].Buildingtrigger.Equals(buildingId))
            {
                // The Contains check keeps a mission id from being queued twice.
                if (!GameManager.Instance.PlayerData.eventList.Contains(missionDatas[i].Id))
                {
                    GameManager.Instance.PlayerData.eventList.Add(missionDatas[i].Id);
                    Debug.LogError("地点触发了任务 ： " + buildingId + "   " + missionDatas[i].Id);
                }
            }
        }
    }
}
