/*
 * Shows a read-only panel with five buttons, each labelled with the name of one stone item that
 * UIStone expects in slots 1 to 5, in the same order. Show sets the title from the "stoneScroll3"
 * mission name through the "quest_name" format string and refreshes the labels. Each button press
 * raises an "Event_ShowDetial" event through EventManager carrying that item's id, and the back
 * button only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoneScroll : MonoBehaviour
{
    public Text nameText;
    public Text dialogText;
    public Button point1Btn;
    public Text point1Text;
    public Button point2Btn;
    public Text point2Text;
    public Button point3Btn;
    public Text point3Text;
    public Button point4Btn;
    public Text point4Text;
    public Button point5Btn;
    public Text point5Text;
    public Button backBtn;
    public Text backBtnText;
    public GameObject uiStoneScrollRoot;

    // Use this for initialization
    void Start()
    {
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        BtnEvent();
    }

    void BtnEvent()
    {
        backBtn.onClick.AddListener(BackBtnPress);
        // Each lambda captures a fixed item id, so all five buttons share one handler.
        point1Btn.onClick.AddListener(() => { PointBtnPress("stoneSky"); });
        point2Btn.onClick.AddListener(() => { PointBtnPress("stoneWater"); });
        point3Btn.onClick.AddListener(() => { PointBtnPress("stoneDeep"); });
        point4Btn.onClick.AddListener(() => { PointBtnPress("stoneSoul"); });
        point5Btn.onClick.AddListener(() => { PointBtnPress("stoneFire"); });
    }

    public void Show()
    {
        uiStoneScrollRoot.gameObject.SetActive(true);
        MissionData missionData = Singleton<DBManager>.Instance.GetMissionData("stoneScroll3");
        nameText.text = Singleton<Localization>.Instance.GetFormatString("quest_name", missionData.Name);
        InitPoint();
        this.transform.SetAsLastSibling();
    }

    void Hide()
    {
        uiStoneScrollRoot.gameObject.SetActive(false);
    }

    void InitPoint()
    {
        InitPoint("stoneSky", point1Text);
        InitPoint("stoneWater", point2Text);
        InitPoint("stoneDeep", point3Text);
        InitPoint("stoneSoul", point4Text);
        InitPoint("stoneFire", point5Text);
    }

    void InitPoint(string id, Text itemText)
    {
        ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
        // An unknown id leaves the label unchanged.
        if (itemData != null)
        {
            itemText.text = itemData.Name;
        }
    }

    void BackBtnPress()
    {
        Hide();
    }

    void PointBtnPress(string itemId)
    {
        // The payload array carries the string "item", the item id and 0, in that order, for
        // whichever listener handles the event.
        Singleton<EventManager>.Instance.PushEvent("Event_ShowDetial", null, new object[] { "item", itemId, 0 });
    }
}
