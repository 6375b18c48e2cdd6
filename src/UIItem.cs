/*
 * Drives one clickable item slot in the inventory-style panels. Init fills the slot with an item
 * id, a count and an ItemBelong tag for the container it shows, or hides it as empty. Start wires
 * one click handler that reads those three fields. A Bag slot pushes its item into whichever panel
 * is open, tested in a fixed order. Any other tag pulls the item back into the bag through
 * GameManager.AddItem, and clears the source only when that succeeds. Moves between bag and big
 * box end with RefreshBagAndBox so both views redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItem : MonoBehaviour
{
	public GameObject rootObj;
	public Text nameText;
	public GameObject barObj;
	public Image barImage;
	public Text amountText;
	public Button itemBtn;


	/// <summary>
	/// Init sets these and the click handler reads them; an empty id makes the whole click handler
	/// a no-op.
	/// </summary>
	string id;
	int amount;
	ItemBelong itemBelong;

	void Start()
	{
		// The listener is added once in Start, so Init can reuse the slot many times without
		// stacking handlers.
		itemBtn.onClick.AddListener(() =>
			{
				if (!string.IsNullOrEmpty(id))
				{
					Singleton<SoundManager>.Instance.PlayAudio("pick");
					// Bag slots: only the first open panel in this else-if chain receives the
					// item, so with several panels shown the big box takes priority over toilet,
					// cooker, tramp and the rest.
					if (itemBelong == ItemBelong.Bag)
					{
						if (Singleton<UICtrl>.Instance.bigBox.IsShow)
						{
							// Both lists are keyed by item id; an existing box stack absorbs the
							// whole bag stack, e.g. box 5 plus bag 3 leaves box 8 and the bag
							// entry removed.
							int bigBoxIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList);
							int bagIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bagItemCountList);
							if (bigBoxIndex >= 0)
							{
								Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList[bigBoxIndex].hValue += Singleton<GameManager>.Instance.PlayerData.bagItemCountList[bagIndex].hValue;
								Singleton<GameManager>.Instance.PlayerData.bagItemCountList.RemoveAt(bagIndex);
								RefreshBagAndBox();
							}
							else
							{
								// A new box entry needs a free box slot; otherwise the item stays
								// in the bag and only a tip is shown.
								if (Singleton<GameManager>.Instance.GetBigBoxEmptyCount() > 0)
								{
									var tempPair = Singleton<GameManager>.Instance.PlayerData.bagItemCountList[bagIndex];
									Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList.Add(new HKeyValue<string, int>(tempPair.hKey, tempPair.hValue));
									Singleton<GameManager>.Instance.PlayerData.bagItemCountList.RemoveAt(bagIndex);
									RefreshBagAndBox();
								}
								else
								{
									Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_box_full"), 1f);
								}
							}
						}
						else if (Singleton<UICtrl>.Instance.toilet.IsShow() && Singleton<GameManager>.Instance.GetBuindingLevel("toilet") > 1)
						{
							// Fertilizer is refused with just a log entry, leaving the bag
							// unchanged.
							if (id.Equals("fertilizer"))
							{
								Debug.LogError("不能向沼气池中放入肥料");
							}
							else
							{
								// The whole stack goes in; the bag entry is removed only when
								// AddItemToMarshGas accepts it.
								if (Singleton<GameManager>.Instance.AddItemToMarshGas(id, amount))
								{
									int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bagItemCountList);
									Singleton<GameManager>.Instance.PlayerData.bagItemCountList.RemoveAt(index);
									Singleton<UICtrl>.Instance.toilet.UpdateMarshGasUI();
									Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_UpdateBag);
								}
								else
								{
								}
							}
						}
						else if (Singleton<UICtrl>.Instance.cooker.IsShow())
						{
							// Cooker slots use the key "0" as their empty marker; the whole stack
							// goes to the first empty slot, and with both filled only a log line
							// is written.
							if (Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hKey.Equals("0"))
							{
								Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hKey = id;
								Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hValue = amount;

								int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bagItemCountList);
								Singleton<GameManager>.Instance.PlayerData.bagItemCountList.RemoveAt(index);
								Singleton<UICtrl>.Instance.cooker.UpdateUI();
								Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_UpdateBag);
							}
							else if (Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hKey.Equals("0"))
							{
								Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hKey = id;
								Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hValue = amount;

								int index = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bagItemCountList);
								Singleton<GameManager>.Instance.PlayerData.bagItemCountList.RemoveAt(index);
								Singleton<UICtrl>.Instance.cooker.UpdateUI();
								Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_UpdateBag);
							}
							else
							{
								Debug.Log("两个槽位都有物品，不能再放了");
							}
						}
						else if (Singleton<UICtrl>.Instance.tramp.IsShow())
						{
							// The tramp takes one unit per click, unlike the resource and quest
							// panels below, which take the whole stack.
							Singleton<UICtrl>.Instance.tramp.AddItem(id);
							Singleton<GameManager>.Instance.UseItem(id, 1, ItemUseSource.Bag);
						}
						else if (Singleton<UICtrl>.Instance.placeResource.IsShow())
						{
							Singleton<UICtrl>.Instance.placeResource.AddItem(id, amount);
							Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
						}
						else if (Singleton<UICtrl>.Instance.quest.IsShow() && Singleton<UICtrl>.Instance.quest.IsShowItemGrid())
						{
							Singleton<UICtrl>.Instance.quest.AddItem(id, amount);
							Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
						}
						else if (Singleton<UICtrl>.Instance.trade.IsShow() && !Singleton<UICtrl>.Instance.trade.IsAd())
						{
							// In deal mode the whole stack moves; otherwise one unit per click.
							if (Singleton<UICtrl>.Instance.trade.IsDeal)
							{
								Singleton<UICtrl>.Instance.trade.AddItem(id, amount);
								Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
							}
							else
							{
								Singleton<UICtrl>.Instance.trade.AddItem(id, 1);
								Singleton<GameManager>.Instance.UseItem(id, 1, ItemUseSource.Bag);
							}
						}
						else if (Singleton<UICtrl>.Instance.trade.IsShow() && Singleton<UICtrl>.Instance.trade.IsAd() && Singleton<UICtrl>.Instance.trade.IsDeal)
						{
							Singleton<UICtrl>.Instance.trade.AddItem(id, amount);
							Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
						}
						else if (Singleton<UICtrl>.Instance.dungeon.IsShow() && Singleton<UICtrl>.Instance.dungeon.GridIsShow())
						{
							// The dungeon seller takes one unit per click; other dungeon grids
							// take the whole stack.
							if (Singleton<UICtrl>.Instance.dungeon.uiState == DungeonUIState.DungeonSeller)
							{
								Singleton<UICtrl>.Instance.dungeon.AddItem(id, 1);
								Singleton<GameManager>.Instance.UseItem(id, 1, ItemUseSource.Bag);
							}
							else
							{
								Singleton<UICtrl>.Instance.dungeon.AddItem(id, amount);
								Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
							}
						}
						else if (Singleton<UICtrl>.Instance.townEvent.IsItemGridShow())
						{
							Singleton<UICtrl>.Instance.townEvent.AddItem(id, amount);
							Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
						}
						else if (Singleton<UICtrl>.Instance.robber.IsShow())
						{
							Singleton<UICtrl>.Instance.robber.AddItem(id, amount);
							Singleton<GameManager>.Instance.UseItem(id, amount, ItemUseSource.Bag);
						}
						else
						{
							// Fallback: show the detail popup and also offer the item to the
							// pastor, blacksmith or stone panel if one is open; nothing is removed
							// from the bag here.
							Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_ShowDetial, null, "item", id, amount);
							if (Singleton<UICtrl>.Instance.pastor.IsPastorWeapon())
							{
								Singleton<UICtrl>.Instance.pastor.UpdateWeaponItem(id, amount);
							}
							else if (Singleton<UICtrl>.Instance.blacksmith.IsShow())
							{
								Singleton<UICtrl>.Instance.blacksmith.UpdateWeaponItem(id, amount);
							}
							else if (Singleton<UICtrl>.Instance.stone.IsShow())
							{
								Singleton<UICtrl>.Instance.stone.PutIn(id, amount);
							}
						}
					}
					else if (itemBelong == ItemBelong.Box)
					{
						// Mirror of the bag-to-box move: an existing bag stack absorbs the box
						// stack, otherwise a free bag slot is required.
						int bigBoxIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList);
						int bagIndex = Singleton<GlobalFunction>.Instance.HKeyValueListIndex(id, Singleton<GameManager>.Instance.PlayerData.bagItemCountList);
						if (bagIndex >= 0)
						{
							Singleton<GameManager>.Instance.PlayerData.bagItemCountList[bagIndex].hValue += Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList[bigBoxIndex].hValue;
							Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList.RemoveAt(bigBoxIndex);
							RefreshBagAndBox();
						}
						else
						{
							if (Singleton<GameManager>.Instance.GetBagEmptyCount() > 0)
							{
								var tempPair = Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList[bigBoxIndex];
								Singleton<GameManager>.Instance.PlayerData.bagItemCountList.Add(new HKeyValue<string, int>(tempPair.hKey, tempPair.hValue));
								Singleton<GameManager>.Instance.PlayerData.bigBoxItemCountList.RemoveAt(bigBoxIndex);
								RefreshBagAndBox();
							}
							else
							{
								Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_bag_full"), 1f);
							}
						}
					}
					else if (itemBelong == ItemBelong.Well)
					{
						// All stored well water is added as "water"; only on success is the well
						// emptied and this slot hidden.
						if (Singleton<GameManager>.Instance.AddItem("water", Singleton<GameManager>.Instance.PlayerData.wellWaterAmount))
						{
							Singleton<GameManager>.Instance.PlayerData.wellWaterAmount = 0;
							rootObj.SetActive(false);
						}
					}
					else if (itemBelong == ItemBelong.Toilet_Shit)
					{
						// The stored toilet amount is zeroed only after the bag accepts the items.
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<GameManager>.Instance.PlayerData.toiletShitAmount = 0;
							Singleton<UICtrl>.Instance.toilet.UpdateToiletUI();
						}
						else
						{
						}
					}
					else if (itemBelong == ItemBelong.Toilet_MarshGas)
					{
						// Fertilizer in the tank is held as a counter, while other things are
						// entries in thingsList.
						if (id.Equals("fertilizer"))
						{
							if (Singleton<GameManager>.Instance.AddItem(id, amount))
							{
								Singleton<GameManager>.Instance.PlayerData.marshGasTank.fertilizerCount = 0;
								Singleton<UICtrl>.Instance.toilet.UpdateMarshGasUI();
							}
							else
							{
							}
						}
						else
						{
							if (Singleton<GameManager>.Instance.AddItem(id, amount))
							{
								// Only the first entry with this id is removed; the break stops
								// the loop right after RemoveAt, while indices still match.
								for (int i = 0, iMax = Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList.Count; i < iMax; i++)
								{
									if (Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList[i].hKey.Equals(id))
									{
										Singleton<GameManager>.Instance.PlayerData.marshGasTank.thingsList.RemoveAt(i);
										Singleton<UICtrl>.Instance.toilet.UpdateMarshGasUI();
										break;
									}
								}
							}
						}
					}
					else if (itemBelong == ItemBelong.Cooker_Material1)
					{
						// Resetting to "0"/0 restores the empty marker, so a later bag click can
						// fill this cooker slot again.
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hKey = "0";
							Singleton<GameManager>.Instance.PlayerData.cookerData.material1KV.hValue = 0;
							Singleton<UICtrl>.Instance.cooker.UpdateUI();
						}
						else
						{
						}
					}
					else if (itemBelong == ItemBelong.Cooker_Material2)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hKey = "0";
							Singleton<GameManager>.Instance.PlayerData.cookerData.material2KV.hValue = 0;
							Singleton<UICtrl>.Instance.cooker.UpdateUI();
						}
						else
						{
						}
					}
					else if (itemBelong == ItemBelong.Cooker_Finished)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hKey = "0";
							Singleton<GameManager>.Instance.PlayerData.cookerData.finishKV.hValue = 0;
							Singleton<UICtrl>.Instance.cooker.UpdateUI();
						}
						else
						{
						}
					}
					else if (itemBelong == ItemBelong.Tramp)
					{
						// Tramp items come back one unit per click, matching how they went in.
						if (Singleton<GameManager>.Instance.AddItem(id, 1))
						{
							Singleton<UICtrl>.Instance.tramp.RemoveItem(id);
						}
					}
					else if (itemBelong == ItemBelong.PlaceResource)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<UICtrl>.Instance.placeResource.RemoveItem(id, amount);
						}
					}
					else if (itemBelong == ItemBelong.Quest)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<UICtrl>.Instance.quest.RemoveItem(id, amount);
						}
					}
					else if (itemBelong == ItemBelong.Trade)
					{
						// Trade items return in the same unit size the deal mode uses for putting
						// them in.
						if (Singleton<UICtrl>.Instance.trade.IsDeal)
						{
							if (Singleton<GameManager>.Instance.AddItem(id, amount))
							{
								Singleton<UICtrl>.Instance.trade.RemoveItem(id, amount);
							}
						}
						else
						{
							if (Singleton<GameManager>.Instance.AddItem(id, 1))
							{
								Singleton<UICtrl>.Instance.trade.RemoveItem(id, 1);
							}
						}
					}
					else if (itemBelong == ItemBelong.Equip)
					{
						Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_ShowDetial, null, "equip", id, amount);
					}
					else if (itemBelong == ItemBelong.DungeonTrade)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, 1))
						{
							Singleton<UICtrl>.Instance.dungeon.RemoveItem(id, 1);
						}
					}
					else if (itemBelong == ItemBelong.Dungeon)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<UICtrl>.Instance.dungeon.RemoveItem(id, amount);
						}
					}
					else if (itemBelong == ItemBelong.TownEvent)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<UICtrl>.Instance.townEvent.RemoveItem(id, amount);
						}
					}
					else if (itemBelong == ItemBelong.Robber)
					{
						if (Singleton<GameManager>.Instance.AddItem(id, amount))
						{
							Singleton<UICtrl>.Instance.robber.RemoveItem(id, amount);
						}
					}
					else if (itemBelong == ItemBelong.Pastor)
					{
						// The weapon never left the bag, so clicking the slot only clears it by
						// passing an empty id.
						Singleton<UICtrl>.Instance.pastor.UpdateWeaponItem(string.Empty, 0);
					}
					else if (itemBelong == ItemBelong.Blacksmith)
					{
						Singleton<UICtrl>.Instance.blacksmith.UpdateWeaponItem(string.Empty, 0);
					}
					else if (itemBelong == ItemBelong.Stone)
					{
						// The stone panel handles taking the item out itself.
						Singleton<UICtrl>.Instance.stone.TakeOut(id, amount);
					}
				}
			});
	}

	/// <summary>
	/// Shows the item's name, coloured by item type, plus its count and a durability bar, or hides
	/// the slot when isEmpty is set; itemBelong is stored in both cases.
	/// </summary>
	public void Init(string _id, int count, ItemBelong blong, bool isEmpty = false)
	{
		if (isEmpty)
		{
			rootObj.SetActive(false);
			id = string.Empty;
		}
		else
		{
			rootObj.SetActive(true);
			id = _id;
			amount = count;
			ItemData itemData = Singleton<DBManager>.Instance.GetItemData(id);
			nameText.text = string.Format("<color={0}>{1}</color>",
				                Singleton<GlobalFunction>.Instance.GetItemColor(itemData.Type),
				                itemData.Name);
			amountText.text = count.ToString();

			// Only items with Durable above 0 get a bar.
			if (itemData.Durable > 0)
			{
				barObj.SetActive(true);
				int durable = Singleton<GameManager>.Instance.GetDurable(id);
				int maxDurable = Singleton<GameManager>.Instance.GetMaxDurable(id);
				// Fill is (max - durable) / max, e.g. max 100 and durable 30 gives 0.7; the float
				// multiplications keep integer division from truncating it to 0.
				barImage.fillAmount = (maxDurable - durable) * 1.0f / (maxDurable * 1.0f);
			}
			else
			{
				barObj.SetActive(false);
			}
		}
		itemBelong = blong;

		// Moves this slot to the end of its parent's children, which in Unity UI also draws it
		// above its siblings.
		transform.SetAsLastSibling();
	}

	/// <summary>
	/// The box panel is redrawn directly, while the bag redraws through the Event_UpdateBag event.
	/// </summary>
	void RefreshBagAndBox()
	{
		Singleton<UICtrl>.Instance.bigBox.UpdateBigBox();
		Singleton<EventManager>.Instance.PushEvent(GameEvent_Type.Event_UpdateBag);
	}
}
