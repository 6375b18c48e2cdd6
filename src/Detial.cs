/*
 * Side panel showing whatever was clicked last (a bag item, an equipped item, a player state or a
 * tip), driven by "Event_ShowDetial" while enabled. For items, ShowItem builds the name, type,
 * durability and effect lines and labels the use button; OnUseItem then equips, unequips or uses
 * that same item through GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 侧边详情栏 //点击物品时显示
/// </summary>
public class Detial : MonoBehaviour 
{
	public Text line1;
	public Text line2;
	public Button useBtn;
	public Text btnText;

	/// <summary>
	/// Shared with OnUseItem: these hold the last item shown by ShowItem, so the use button acts on
	/// that item.
	/// </summary>
	private string id;
	private ItemData itemData;
	private bool onEquip;
	private int amount;

	void Start()
	{
		useBtn.onClick.AddListener(OnUseItem);
	}

	public void Init()
	{
		ShowState("temp");
	}

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegister("Event_ShowDetial",ShowDetial);
	}

	private void OnEnable()
	{
		Singleton<EventManager>.Instance.Register("Event_ShowDetial",ShowDetial);
	}

	private void ShowDetial(object sender, Event eArgs)
	{
		// args[0] picks the kind and args[1] is the id, or the tip text itself for "tip"; args[2]
		// is unboxed straight to int, so senders of "item" and "equip" must push a boxed int.
		var type = eArgs.eventArgs.args[0].ToString();
		id = eArgs.eventArgs.args[1].ToString();
		switch(type)
		{
			case "item":
			amount = (int)eArgs.eventArgs.args[2];
			onEquip = false;
			ShowItem(id);
			break;

			case "equip":
			amount = (int)eArgs.eventArgs.args[2];
			onEquip = true;
			ShowItem(id);
			break;

			case "state":
			ShowState(id);
			break;

			case "tip":
			ShowTip(id);
			break;

			default:
			break;
		}
	}

	private void ShowItem(string itemId)
	{

		itemData = DBManager.Instance.GetItemData(itemId);
		string text = string.Empty;
		text += (itemData.Name + " ");
		text += (GlobalFunction.Instance.GetItemTypeName(itemData.Type) +" ");

        if (itemData.Durable > 0)
        {
            int maxDurable = GameManager.Instance.GetMaxDurable(itemId);
            // Shows max minus GetDurable over max, e.g. max 100 and GetDurable 30 give "70/100".
            text += string.Format("{0}/{1}", maxDurable - GameManager.Instance.GetDurable(itemId), maxDurable);
        }

		useBtn.gameObject.SetActive(true);
		// Label priority: drinkable first, then usable (food and cooked get the eating label),
		// then equipment, labelled by whether it came from the equip slot; any other item hides
		// the button.
		if(itemData.Isdrink)
			btnText.text = "饮用";
		else if(itemData.Canuse)
		{
			if(itemData.Type.Equals("food") || itemData.Type.Equals("cooked"))
				btnText.text = "食用";
			else
				btnText.text = "使用";
		}
		else if(itemData.Type.Equals("equip"))
		{
			if(onEquip)
				btnText.text = "卸下";
			else
				btnText.text = "装备";
		}
		else
		{
			useBtn.gameObject.SetActive(false);
		}

		line1.text = text;
		string desc = string.Empty;
		desc += (itemData.Desc + '\n');
		// An Effect of "0" means none; otherwise each pair is appended as state name plus value,
		// with "+" added only for positive values since negatives carry their own sign.
		if(!itemData.Effect.Equals("0"))
		{
			var stateList = GlobalFunction.Instance.SplitStringKeyValue(itemData.Effect);
			int length = stateList.Count;
			for(int i = 0;i < length;i++)
			{
				if(stateList[i].Value > 0)
					desc += string.Format("{0}+{1}" , GlobalFunction.Instance.GetPlayerStateName(stateList[i].Key) , stateList[i].Value);
				else
					desc += string.Format("{0}{1}" , GlobalFunction.Instance.GetPlayerStateName(stateList[i].Key) , stateList[i].Value);
			}
		}
		line2.text = desc;
	}

	private void ShowState(string stateId)
	{
		useBtn.gameObject.SetActive(false);
		if(stateId.Equals("temp"))
		{
			line1.text = string.Format("{0} {1}" , GlobalFunction.Instance.GetPlayerStateName(stateId) ,GlobalFunction.Instance.GetTempDataName(GameManager.Instance.GetTempDesc()));
			line2.text = GlobalFunction.Instance.GetTempDataDesc(GameManager.Instance.GetTempDesc());
		}
		else
		{
			line1.text = GlobalFunction.Instance.GetPlayerStateName(stateId);
			line2.text = GlobalFunction.Instance.GetPlayerStateDesc(stateId);
		}
	}

	private void OnUseItem()
	{
		// Unequipping first puts the stack back through AddItem and clears the slot only if that
		// succeeds, so a failed add leaves the equipment on.
		if(itemData.Type.Equals("equip"))
		{
			if(onEquip)
			{
				if(GameManager.Instance.AddItem(id,amount,true))
				{
					GameManager.Instance.PlayerData.equipDic.Remove(itemData.Equiptype);
					UICtrl.Instance.equip.UpdateUI();
					SoundManager.Instance.PlayAudio("wear");
				}
				else
				{
					Debug.Log("提醒玩家整理背包");
				}
			}
			else
			{
				// With the equipment panel closed the press only opens it; equipping takes a
				// second press.
				if(UICtrl.Instance.equip.IsShow())
				{
					if(GameManager.Instance.PlayerData.equipDic.ContainsKey(itemData.Equiptype))
					{
						// Same item already in the slot: amounts stack and the bag copy is
						// consumed; a different item blocks equipping.
						if(GameManager.Instance.PlayerData.equipDic[itemData.Equiptype].hKey.Equals(id))
						{
							GameManager.Instance.PlayerData.equipDic[itemData.Equiptype].hValue += amount;
							GameManager.Instance.UseItem(id,amount,ItemUseSource.Bag);
							UICtrl.Instance.equip.UpdateUI();
							SoundManager.Instance.PlayAudio("wear");
						}
						else
						{
							Debug.Log("请先卸下装备");
						}
					}
					else
					{
						GameManager.Instance.PlayerData.equipDic.Add(itemData.Equiptype,new HKeyValue<string, int>(id,amount));
						GameManager.Instance.UseItem(id,amount,ItemUseSource.Bag);
						UICtrl.Instance.equip.UpdateUI();
						SoundManager.Instance.PlayAudio("wear");
					}
				}
				else
				{
					UICtrl.Instance.equip.Show();
				}
			}
		}
		else
		{
			if(GameManager.Instance.GetItemCount(id) > 0)
			{
				GameManager.Instance.HandleClickItem(id,ItemUseSource.Bag);
			}

			// The count is checked again after the use, so once the last one is gone the panel
			// shows the localized use-up text and hides the button.
			if(GameManager.Instance.GetItemCount(id) < 1)
			{
				line1.text = string.Empty;
				line2.text = string.Format(Localization.Instance.GetString("use_up"),itemData.Name);
				useBtn.gameObject.SetActive(false);
			}
		}
	}

	private void ShowTip(string tips)
	{
		line1.text = "<color=#00FF00>Tips:</color>";
		line2.text = tips;
		useBtn.gameObject.SetActive(false);
	}
}
