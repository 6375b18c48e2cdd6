/*
 * Drives one row of the travel list. Init ensures the player has data for the place, then shows
 * its name (tagged new until UIPlace.Show marks it old), travel time and things. The go button
 * opens the place panel, spends the travel time and hides the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlaceListItem : MonoBehaviour
{
    public Text nameText;
    public Text resourceText;
    public Text timeText;
    public Button goBtn;
    private string placeId;
    private PlaceData placeData;
    // Use this for initialization
    void Start()
    {
        goBtn.onClick.AddListener(() =>
        {
            Debug.Log("go btn press");
            Singleton<UICtrl>.Instance.OpenPlace(placeId);
            // UseTime gets no callback: the place panel is already open when the travel time is
            // spent.
            Singleton<GameManager>.Instance.UseTime(placeData.Timeneed, null,Singleton<Localization>.Instance.GetString("time_on_my_way"));
            Singleton<UICtrl>.Instance.placeList.Hide();
        });
    }
    public void Init(string id)
    {
        placeId = id;
        placeData = Singleton<DBManager>.Instance.GetPlaceData(placeId);
        // A place reached for the first time gets its player data here, before the lookups below
        // need it.
        if (!Singleton<GameManager>.Instance.PlayerData.placeDataDic.ContainsKey(id))
        {
            Debug.LogError("新地点开启，初始化地点数据" + id);
            Singleton<GameManager>.Instance.AddNewPlace(id);
        }
        if (Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].isNew.Equals("new"))
        {//如果是新的地点 使用new标示
            nameText.text = string.Format("{0}<color=#00ff00>new</color>", placeData.Name);
        }
        else
        {
            nameText.text = placeData.Name;
        }
        timeText.text = placeData.Timeneed.ToString();
        resourceText.text = Singleton<GlobalFunction>.Instance.GetItemAmountDescAll(Singleton<GameManager>.Instance.PlayerData.placeDataDic[placeId].thingsList);
    }
}
