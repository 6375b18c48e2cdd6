/*
 * Shows the player's bag as a grid of pooled UIItem slots and rebuilds it on Init and on each
 * "Event_UpdateBag" received while enabled. UpdateBag grows the pool to bagSize, parents each slot
 * to gridTsf, fills slots in order from PlayerData.bagItemCountList and marks the rest empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包
/// </summary>
public class Bag : MonoBehaviour 
{
	public Transform gridTsf;

	private List<UIItem> itemList = new List<UIItem>();

	public void Init()
	{
		UpdateBag();
	}

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegister("Event_UpdateBag",EventUpdateBag);
	}

	private void OnEnable()
	{
		Singleton<EventManager>.Instance.Register("Event_UpdateBag",EventUpdateBag);
	}

	private void EventUpdateBag(object sender , Event eArgs)
	{
		UpdateBag();
	}

	public void UpdateBag()
	{
		var bagSize = GameManager.Instance.bagSize;
		// The pool only grows: if bagSize dropped, addCount is negative and nothing is added or
		// removed; e.g. bagSize 12 with 10 slots adds 2.
		var addCount = bagSize - itemList.Count;
		for(int i = 0;i < addCount;i++)
			itemList.Add(UICtrl.Instance.GetUIItem());

		var itemCount = GameManager.Instance.PlayerData.bagItemCountList.Count;
		for(int i = 0;i < bagSize;i++)
		{
			itemList[i].transform.SetParent(gridTsf);
			itemList[i].transform.localScale = Vector3.one;
			if(i < itemCount)
			{
				itemList[i].Init(GameManager.Instance.PlayerData.bagItemCountList[i].hKey,GameManager.Instance.PlayerData.bagItemCountList[i].hValue,ItemBelong.Bag,false);
			}
			else
			{
				itemList[i].Init(string.Empty,0,ItemBelong.Bag,true);
			}
		}
	}
}
