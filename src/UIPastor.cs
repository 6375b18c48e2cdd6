/*
 * Runs the pastor dialog panel, which offers two ad-paid services: repairing a magic weapon and
 * restoring full hp. isWeapon and isHp track three modes. Normal mode shows the two choice
 * buttons, and each service mode swaps them for the action button. In weapon mode, the bag click
 * fallback in UIItem calls UpdateWeaponItem to place a weapon in uiItem, and clicking that slot
 * calls it back with an empty id. The action button plays a Unity ad and applies the service only
 * when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UIPastor : MonoBehaviour
{
	public Text nameText;
	public Text dialogText;
	public UIItem uiItem;

	public Button weaponBtn;
	public Text weaponBtnText;
	public Button hpBtn;
	public Text hpBtnText;

	public Button actionBtn;
	public Text actionBtnText;

	public Button backBtn;
	public Text backBtnText;

	public GameObject uiPastorRoot;


	private bool isWeapon = false;
	private bool isHp = false;
	private string weaponId = string.Empty;

	/// <summary>
	/// UIItem reads this to decide whether a bag click should offer the weapon here; true only
	/// while the panel is visible and in weapon mode.
	/// </summary>
	public bool IsPastorWeapon()
	{
		return uiPastorRoot.gameObject.activeSelf && isWeapon;
	}

	void Start()
	{
		weaponBtnText.text = Singleton<Localization>.Instance.GetString("btn_repair");
		hpBtnText.text = Singleton<Localization>.Instance.GetString("btn_treat");
		backBtnText.text = Singleton<Localization>.Instance.GetString("back");

		BtnEvent();
	}

	/// <summary>
	/// Called once from Start, so each button gets exactly one listener.
	/// </summary>
	void BtnEvent()
	{
		weaponBtn.onClick.AddListener(WeaponBtnPress);
		hpBtn.onClick.AddListener(HpBtnPress);
		actionBtn.onClick.AddListener(ActBtnPress);
		backBtn.onClick.AddListener(BackBtnPress);
	}

	public void Show()
	{
		uiPastorRoot.gameObject.SetActive(true);
		ShowNormal();
		transform.SetAsLastSibling();
	}

	void Hide()
	{
		uiPastorRoot.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clearing both flags makes the next Back press hide the panel.
	/// </summary>
	void ShowNormal()
	{
		isWeapon = false;
		isHp = false;

		MissionData missionData = Singleton<DBManager>.Instance.GetMissionData("pastor");
		nameText.text = Singleton<Localization>.Instance.GetFormatString("quest_name", missionData.Name);
		dialogText.text = Singleton<Localization>.Instance.GetString("pastor_dialog_1");
		weaponBtn.gameObject.SetActive(true);
		hpBtn.gameObject.SetActive(true);
		actionBtn.gameObject.SetActive(false);
		uiItem.gameObject.SetActive(false);
	}

	void ResetWeaponItem()
	{
		weaponId = string.Empty;
		uiItem.Init(string.Empty, 0, ItemBelong.Pastor, true);
	}

	/// <summary>
	/// An id with no item data resets the slot; otherwise only magic weapons are accepted, and
	/// anything else shows a tip while the current weapon stays in place.
	/// </summary>
	public void UpdateWeaponItem(string _weaponId, int amount)
	{
		ItemData itemData = Singleton<DBManager>.Instance.GetItemData(_weaponId);
		if (itemData != null)
		{
			if (itemData.Type.Equals("weapon") && itemData.Weapontype.Equals("magic"))
			{
				weaponId = _weaponId;
				uiItem.Init(weaponId, amount, ItemBelong.Pastor);
			}
			else
			{
				Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("pastor_weapon_tip"), 1F);
			}
		}
		else
		{
			ResetWeaponItem();
		}
	}

	void ShowWeapon()
	{
		actionBtn.gameObject.SetActive(true);

		weaponBtn.gameObject.SetActive(false);
		hpBtn.gameObject.SetActive(false);
		uiItem.gameObject.SetActive(true);
		// Starts every weapon visit with an empty slot and no weaponId.
		ResetWeaponItem();

		isWeapon = true;
		actionBtnText.text = Singleton<Localization>.Instance.GetString("btn_repair");
		// The dialog text depends on whether magicTable appears in buildingUpdateDic; the ad line
		// is appended either way.
		if (Singleton<GameManager>.Instance.PlayerData.buildingUpdateDic.ContainsKey("magicTable")) dialogText.text = Singleton<Localization>.Instance.GetString("pastor_dialog_2_2") + Singleton<Localization>.Instance.GetString("pastor_dialog_2_ad");
		else dialogText.text = Singleton<Localization>.Instance.GetString("pastor_dialog_2_1") + Singleton<Localization>.Instance.GetString("pastor_dialog_2_ad");
	}

	void ShowHp()
	{
		isHp = true;
		actionBtn.gameObject.SetActive(true);
		weaponBtn.gameObject.SetActive(false);
		hpBtn.gameObject.SetActive(false);
		uiItem.gameObject.SetActive(false);

		actionBtnText.text = Singleton<Localization>.Instance.GetString("btn_treat");
		if (Singleton<GameManager>.Instance.PlayerData.buildingUpdateDic.ContainsKey("magicTable")) dialogText.text = Singleton<Localization>.Instance.GetString("pastor_dialog_3_2") + Singleton<Localization>.Instance.GetString("pastor_dialog_3_ad");
		else dialogText.text = Singleton<Localization>.Instance.GetString("pastor_dialog_3_1") + Singleton<Localization>.Instance.GetString("pastor_dialog_3_ad");
	}

	/// <summary>
	/// Back steps from a service mode to normal mode first, and only hides the panel from normal
	/// mode.
	/// </summary>
	void BackBtnPress()
	{
		if (isWeapon || isHp)
		{
			ShowNormal();
		}
		else
		{
			Hide();
		}
	}

	void WeaponBtnPress()
	{
		ShowWeapon();
	}

	void HpBtnPress()
	{
		ShowHp();
	}

	void ActBtnPress()
	{
		if (isWeapon)
		{
			// Repair is offered only when durableDic has an entry for weaponId; removing that
			// entry after a finished ad is the repair itself.
			if (Singleton<GameManager>.Instance.PlayerData.durableDic.ContainsKey(weaponId))
			{
				Singleton<UnityAdsSDK>.Instance.ShowUnityAds (
					delegate(ShowResult showResult) {
						if (showResult == ShowResult.Finished) {
							Singleton<GameManager>.Instance.PlayerData.durableDic.Remove (weaponId);
							Singleton<EventManager>.Instance.PushEvent (GameEvent_Type.Event_UpdateBag);
							ResetWeaponItem ();
							Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("pastor_weapon_finish"), 1f);
						} else if (showResult == ShowResult.Failed) {
							Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("tip_ads_failed"), 1f);
						} else if (showResult == ShowResult.Skipped) {
							Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("tip_ads_skipped"), 1f);
						}
					}
				);
			}
			else
			{
				Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("pastor_weapon_cannot_repair"), 1F);
			}
		}
		else if (isHp)
		{
			Singleton<UnityAdsSDK>.Instance.ShowUnityAds (
				delegate(ShowResult showResult) {
					if (showResult == ShowResult.Finished) {
						// Sets hp to the value GetMaxState returns for "hp".
						Singleton<GameManager>.Instance.PlayerStateChange ("hp", Singleton<GameManager>.Instance.GetMaxState ("hp"), false);
						Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("pastor_hp_finish"), 1f);
					} else if (showResult == ShowResult.Failed) {
						Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("tip_ads_failed"), 1f);
					} else if (showResult == ShowResult.Skipped) {
						Singleton<GlobalFunction>.Instance.ShowTip (Singleton<Localization>.Instance.GetString ("tip_ads_skipped"), 1f);
					} 
				}
			);
		}
	}
}
