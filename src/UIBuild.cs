/*
 * Lists the buildings the player can still construct, using pooled UIBuildItem views. Show fills
 * the list from the building table, and Hide deactivates every view so that a later Show starts
 * with none visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBuild : MonoBehaviour
{
    public Text titleNameText;
    public Text titleRequireText;
    public Text titleRequreTime;

    public Transform tsfGrid;
    private List<UIBuildItem> itemList = new List<UIBuildItem>();

    public Button backBtn;


    public Transform uiRoot;

    void Start()
    {
        backBtn.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayAudio("pick", false, 1);
            Hide();  
            Debug.Log("返回主界面");
        });
    }

    public void Hide()
    {
        uiRoot.gameObject.SetActive(false);
        int max = itemList.Count;
        for (int i = 0; i < max; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        uiRoot.gameObject.SetActive(true);
        BuildingData[] dataArray = DBManager.Instance.GetBuildingDataArray();
        int dataCount = dataArray.Length;
        int itemCount = 0;
        for (int i = 0; i < dataCount; i++)
        {
            BuildingData data = dataArray[i];
            // Skips buildings already owned, and those whose prerequisite in Building is neither
            // "0" nor owned; for example, a building needing bigBox is listed only after bigBox is
            // built.
            if (GameManager.Instance.PlayerData.buildingUpdateDic.ContainsKey(data.Id))
            {
                continue;
            }
            else if (!data.Building.Equals("0"))
            {
                if (!GameManager.Instance.PlayerData.buildingUpdateDic.ContainsKey(data.Building))
                {
                    continue;
                }
            }

            UIBuildItem item;

            // Views are reused by position; new ones are fetched from UICtrl only when the list
            // runs short.
            if (itemCount < itemList.Count)
            {
                item = itemList[itemCount];
            }
            else
            {
                item = UICtrl.Instance.GetBuildItem();
                item.transform.SetParent(tsfGrid);
                item.transform.localScale = UnityEngine.Vector3.one;
                itemList.Add(item);
            }
            item.Init(data.Id);
            // Views beyond itemCount stay as Hide left them, which is why Hide switches every one
            // off.
            item.gameObject.SetActive(true);
            itemCount++;        
        }
        transform.SetAsLastSibling();
    }

}
