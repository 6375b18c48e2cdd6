/*
 * Lists the places the player can travel to, using UIPlaceListItem rows under gridTsf. UpdateUI
 * walks every place from DBManager, skips those not yet unlocked, out of season or home, and fills
 * one row per remaining place. Hide only deactivates rows, keeping them in itemList for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPlaceList : MonoBehaviour
{
    public Text nameText;
    public Text resourceText;
    public Text timeText;
    public Transform gridTsf;
    public Button backBtn;
    public GameObject uiPlaceRoot;

    List<UIPlaceListItem> itemList = new List<UIPlaceListItem>();

    // Use this for initialization
    void Start()
    {
        nameText.text = Singleton<Localization>.Instance.GetString("place");
        resourceText.text = Singleton<Localization>.Instance.GetString("resource");
        timeText.text = Singleton<Localization>.Instance.GetString("requiretime");
        backBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("pick");
            Hide();
        });
    }

    public void Show()
    {
        uiPlaceRoot.SetActive(true);
        UpdateUI();
        transform.SetAsLastSibling();
    }
    public void Hide()
    {
        uiPlaceRoot.SetActive(false);
        int length = itemList.Count;
        for (int i = 0; i < length; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }
    public void UpdateUI()
    {
        PlaceData[] placeList = Singleton<DBManager>.Instance.GetPlaceDataArray();
        int curIndex = 0;
        int listCount = itemList.Count;
        int placeCount = placeList.Length;
        for (int i = 0; i < placeCount; i++)
        {
            PlaceData data = placeList[i];
            // Places already in the player's placeList skip the unlock checks; others need their
            // Science researched and their Requireevent done, with "0" meaning no requirement.
            if (!Singleton<GameManager>.Instance.PlayerData.placeList.Contains(data.Id))
            {
                if (!data.Science.Equals("0") && !Singleton<GameManager>.Instance.PlayerData.scienceList.Contains(data.Science))
                {
                    continue;
                }
                if (!data.Requireevent.Equals("0") && !Singleton<GameManager>.Instance.PlayerData.eventList.Contains(data.Requireevent))
                {
                    continue;
                }
            }
            // Season applies to every place, known or not: a value other than "0" must equal the
            // current season.
            if (!data.Season.Equals("0") && (!Singleton<GameManager>.Instance.curSeason.Equals(data.Season)))
            {
                continue;
            }
            if (data.Id.Equals("home"))
            {
                continue;
            }
            UIPlaceListItem item;
            if (curIndex < listCount)
            {
                item = itemList[curIndex];
                curIndex++;
            }
            else
            {
                item = GetNewPlaceItem();
            }
            // Rows are reactivated here because Hide deactivated them.
            item.gameObject.SetActive(true);
            item.Init(data.Id);
        }
    }

    UIPlaceListItem GetNewPlaceItem()
    {
        UIPlaceListItem item = Singleton<UICtrl>.Instance.GetplaceListItem();
        item.transform.SetParent(gridTsf);
        item.transform.localScale = Vector3.one;
        itemList.Add(item);
        return item;
    }
}
