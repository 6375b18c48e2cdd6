/*
 * Workbench panel with four modes picked by the int passed to Show: make, magic, alchemy and
 * science. Each mode reads its table from DBManager, keeps rows whose science, event and (for
 * science) building requirements the player meets, and shows one StudioItem per row. StudioItems
 * are pooled in itemList: each refresh hides them all, reuses them in order and asks UICtrl for
 * new ones only when the pool runs short. Make mode adds three toggles choosing the category; Hide
 * steps back from the StudioHandle detail view before closing the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Studio : MonoBehaviour 
{
	public Button backBtn;
	public Transform gridTsf;
	public Text nameTitleText;
	public Text requireTitleText;
	public Text descText;

	public StudioHandle studioHandle;
	public GameObject uiRoot;

	/// <summary>
	/// Mode chosen by Show; UpdateUI and ShowMake branch on it, while curStudioType only filters
	/// make rows by category.
	/// </summary>
	private int studioType;
	private List<StudioItem> itemList = new List<StudioItem>();

	//Toggle

	public GameObject toggleRoot;
	public Toggle toggle1;
	public Toggle toggle2;
	public Toggle toggle3;

	public Text toggle1Text;
	public Text toggle2Text;
	public Text toggle3Text;

	/// <summary>
	/// Keeps its default value until one of the toggles is switched on.
	/// </summary>
	private StudioType curStudioType;



	void Start()
	{
		toggle1Text.text = Localization.Instance.GetString("make_studio_tool");
		toggle2Text.text = Localization.Instance.GetString("make_studio_weapon");
		toggle3Text.text = Localization.Instance.GetString("make_studio_equip");

		BtnEvent();
	}

	private void BtnEvent()
	{
		backBtn.onClick.AddListener(()=>
			{
				SoundManager.Instance.PlayAudio("pick");
				Hide();
			});

		toggle1.onValueChanged.AddListener((tog)=>
			{
				SoundManager.Instance.PlayAudio("pick");
				// Only switching a toggle on refreshes the list; switching off just plays the
				// sound.
				if(tog)
				{
					curStudioType = StudioType.Tool;
					ShowMake();
				}
			});

		toggle2.onValueChanged.AddListener((tog)=>
			{
				SoundManager.Instance.PlayAudio("pick");
				if(tog)
				{
					curStudioType = StudioType.Weapon;
					ShowMake();
				}
			});

		toggle3.onValueChanged.AddListener((tog)=>
			{
				SoundManager.Instance.PlayAudio("pick");
				if(tog)
				{
					curStudioType = StudioType.Equip;
					ShowMake();
				}
			});
	}

	public void Show(int _studioType)
	{
		uiRoot.SetActive(true);
		studioType = _studioType;
		// Moves the panel last among its siblings so it draws above them.
		transform.SetAsLastSibling();
		UpdateUI();
	}

	/// <summary>
	/// 详情面板关闭回到工作台面板，工作台面板关闭
	/// </summary>
	public void Hide()
	{
		//详情界面打开则关闭详情界面
		if(studioHandle.gameObject.activeSelf)
		{
			studioHandle.gameObject.SetActive(false);
			// Rebuilding re-applies every filter, so changes to learned science, events or
			// buildings since the list was drawn show up.
			UpdateUI();
		}
		else
		{
			HideItemList();
			uiRoot.SetActive(false);
		}
	}

	private void HideItemList()
	{
		int count = itemList.Count;
		for(int i = 0;i < count;i++)
		{
			itemList[i].gameObject.SetActive(false);
		}
	}

	public void ShowStudioHandle(int _studioType, string _id)
	{
		SoundManager.Instance.PlayAudio("open");
		studioHandle.Open(_studioType,_id);
	}


	public void UpdateUI()
	{
		// The category toggles are shown only in make mode.
		toggleRoot.SetActive(studioType.Equals(UConst.StudioType_Make));
		switch(studioType)
		{
			case UConst.StudioType_Alchemy:
			ShowAlchemy();
			break;

			case UConst.StudioType_Magic:
			ShowMagic();
			break;

			case UConst.StudioType_Make:
			ShowMake();
			break;

			case UConst.StudioType_Science:
			ShowScience();
			break;

			default:
			break;
		}
	}

	private void ShowMake()
	{
		// Toggle callbacks can fire in any mode, so this guard keeps them from replacing another
		// mode's list.
		if(studioType != UConst.StudioType_Make)
			return;

		HideItemList();

		var tableDataArray = DBManager.Instance.GetMakeTableDataArray();
		var count = 0;
		var length = tableDataArray.Length;
		for(int i = 0;i < length;i++)
		{
			// A requirement of "0" means none; otherwise the id must be in the player's list.
			// Science and event must both pass.
			var isScience = tableDataArray[i].Science.Equals("0") || (!tableDataArray[i].Science.Equals("0") && GameManager.Instance.PlayerData.scienceList.Contains(tableDataArray[i].Science));

			var isEvent = tableDataArray[i].Requireevent.Equals("0") || (!tableDataArray[i].Requireevent.Equals("0") && GameManager.Instance.PlayerData.eventList.Contains(tableDataArray[i].Requireevent));

			// Only rows of the category picked by the toggles are kept.
			var isMachin = tableDataArray[i].STUDIOTYPE.Equals(curStudioType);

			if(isScience && isEvent && isMachin)
			{
				StudioItem item;
				// count is the next pool index: with 3 pooled items and 5 passing rows, rows 4 and
				// 5 get new items from GetNewStudioItem.
				if(count < itemList.Count)
				{
					item = itemList[count];
				}
				else
				{
					item = GetNewStudioItem();
				}

				count++;
				item.Init(tableDataArray[i].Id,studioType);
				item.gameObject.SetActive(true);
			}
		}
	}

	private void ShowMagic()
	{
		HideItemList();

		// Same filters as make but without the category check, so every unlocked magic row is
		// listed.
		var tableDataArray = DBManager.Instance.GetMagicTableDataArray();
		var count = 0;
		var length = tableDataArray.Length;
		for(int i = 0;i < length;i++)
		{
			var isScience = tableDataArray[i].Science.Equals("0") || (!tableDataArray[i].Science.Equals("0") && GameManager.Instance.PlayerData.scienceList.Contains(tableDataArray[i].Science));

			var isEvent = tableDataArray[i].Requireevent.Equals("0") || (!tableDataArray[i].Requireevent.Equals("0") && GameManager.Instance.PlayerData.eventList.Contains(tableDataArray[i].Requireevent));

			if(isScience && isEvent)
			{
				StudioItem item;
				if(count < itemList.Count)
				{
					item = itemList[count];
				}
				else
				{
					item = GetNewStudioItem();
				}

				count++;
				item.Init(tableDataArray[i].Id,studioType);
				item.gameObject.SetActive(true);
			}
		}
	}

	private void ShowAlchemy()
	{
		HideItemList();

		// Alchemy uses the same science and event filters as magic.
		var tableDataArray = DBManager.Instance.GetAlchemyTableDataArray();
		var count = 0;
		var length = tableDataArray.Length;
		for(int i = 0;i < length;i++)
		{
			var isScience = tableDataArray[i].Science.Equals("0") || (!tableDataArray[i].Science.Equals("0") && GameManager.Instance.PlayerData.scienceList.Contains(tableDataArray[i].Science));

			var isEvent = tableDataArray[i].Requireevent.Equals("0") || (!tableDataArray[i].Requireevent.Equals("0") && GameManager.Instance.PlayerData.eventList.Contains(tableDataArray[i].Requireevent));

			if(isScience && isEvent)
			{
				StudioItem item;
				if(count < itemList.Count)
				{
					item = itemList[count];
				}
				else
				{
					item = GetNewStudioItem();
				}

				count++;
				item.Init(tableDataArray[i].Id,studioType);
				item.gameObject.SetActive(true);
			}
		}
	}

	private void ShowScience()
	{
		HideItemList();

		var tableDataArray = DBManager.Instance.GetScienceTableDataArray();
		var count = 0;
		var length = tableDataArray.Length;
		for(int i = 0;i < length;i++)
		{
			if(tableDataArray[i].Id.Equals("upgradePlace"))
				Debug.Log(tableDataArray[i].Id);

			var isScience = tableDataArray[i].Science.Equals("0") || (!tableDataArray[i].Science.Equals("0") && GameManager.Instance.PlayerData.scienceList.Contains(tableDataArray[i].Science));

			var isEvent = tableDataArray[i].Requireevent.Equals("0") || (!tableDataArray[i].Requireevent.Equals("0") && GameManager.Instance.PlayerData.eventList.Contains(tableDataArray[i].Requireevent));

			// The building requirement only needs the building id to be a key in
			// buildingUpdateDic; its level is not checked.
			var isBuilding = tableDataArray[i].Building.Equals("0") || (!tableDataArray[i].Building.Equals("0") && GameManager.Instance.PlayerData.buildingUpdateDic.ContainsKey(tableDataArray[i].Building));

			// True when the science is not yet learned, so learned science drops out of the list.
			var scienceNotLearned = !GameManager.Instance.PlayerData.scienceList.Contains(tableDataArray[i].Id);

			if(isScience && isEvent && isBuilding && scienceNotLearned)
			{
				StudioItem item;
				if(count < itemList.Count)
				{
					item = itemList[count];
				}
				else
				{
					item = GetNewStudioItem();
				}

				count++;
				item.Init(tableDataArray[i].Id,studioType);
				item.gameObject.SetActive(true);
			}

		}
	}

	private StudioItem GetNewStudioItem()
	{
		var item = UICtrl.Instance.GetStudioItem();
		// New items get the grid as parent and unit scale and join the pool, so later refreshes
		// reuse them instead of asking UICtrl again.
		item.transform.SetParent(gridTsf);
		item.transform.localScale = Vector3.one;
		itemList.Add(item);
		return item;
	}
}
