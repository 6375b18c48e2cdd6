/*
 * One entry in the base screen's building list. It shows a building's name, with a red mark when
 * GameManager reports one, and opens that building on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuildingItem : MonoBehaviour {
    public Text nameText;
	public Text tipText;
    public Button itemBtn;

    private string buildingId;
    private BuildingData buildingData;

    public string BuildingId{
        get { return buildingId; }
    }

    void Start(){
        itemBtn.onClick.AddListener(() => {
            SoundManager.Instance.PlayAudio("pick", false, 1);
            UICtrl.Instance.OpenBuilding(buildingId);
        });
    }

    /// <summary>
    /// Must run before RedPoint, which reads the buildingData set here. The GameObject is renamed
    /// to the id because UIBuilding.SortItem finds views by name.
    /// </summary>
    public void Init(string _buildingId){
        buildingId = _buildingId;
        buildingData = DBManager.Instance.GetBuildingData(buildingId);
        if(GameManager.Instance.CheckRedPoint(buildingId)){
            nameText.text = buildingData.Name + "<color=#FF0000>!</color>";
        }else{
            nameText.text = buildingData.Name;
        }

		// The tip is cleared on every Init; UIBuilding.UpdateWellName refills it for the well.
		tipText.text = string.Empty;

        name = buildingId;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps the id to a fixed position from 1 to 12, or 0 for any other id, and moves the view
    /// there. It also renames the GameObject to that number, so SortItem can no longer find the
    /// view by id.
    /// </summary>
    public void SetSiblingIndex(){
        int index = 0;
        switch (buildingId)
        {
            case "sleepPlace":
                index = 1;                
                break;
            case "bigBox":
                index = 2;              
                break;
            case "makeTable":
                index = 3;              
                break;
            case "alchemyTable":
                index = 4;              
                break;
            case "magicTable":
                index = 5;              
                break;
            case "scienceTable":
                index = 6;              
                break;
            case "trap":
                index = 7;              
                break;
            case "farm":
                index = 8;              
                break;
            case "alco":
                index = 9;              
                break;
            case "cooker":
                index = 10;              
                break;
            case "well":
                index = 11;              
                break;

			case "toilet":
				index = 12;
				break;
			
			default:
                break;

        }
        name = index.ToString();
        transform.SetSiblingIndex(index);
        Debug.Log("index : " + index + "  SetSiblingIndex" + transform.GetSiblingIndex());
    }

    /// <summary>
    /// Rebuilds the label from the loaded name, so repeated calls never stack marks.
    /// </summary>
    public void RedPoint(bool show){
        if(show){
            nameText.text = buildingData.Name + "<color=#FF0000>!</color>";
        }else{
            nameText.text = buildingData.Name;
        }
    }

}
