/*
 * Top-left header showing season, day, time of day and current place. Init fills both parts; while
 * enabled, "Event_TimeChange" redraws season and time and "Event_PlaceChange" redraws the place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 左上角显示当前地点 季节 时间等
/// </summary>
public class Season : MonoBehaviour 
{
	public Image seasonImage;
	public Text seasonText;
	public Text timeText;
	public Image timeColor;
	public Text placeText;

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegister("Event_TimeChange",TimeChange);
		Singleton<EventManager>.Instance.UnRegister("Event_PlaceChange", PlaceChange);
	}

	private void OnEnable()
	{
		Singleton<EventManager>.Instance.Register("Event_TimeChange",TimeChange);
		Singleton<EventManager>.Instance.Register("Event_PlaceChange", PlaceChange);
	}

	private void TimeChange(object sender , Event eArgs)
	{
		UpdateSeason();
	}

	private void PlaceChange(object sender , Event eArgs)
	{
		UpdatePlace();
	}

	public void Init()
	{
		UpdateSeason();
		UpdatePlace();
	}

	private void UpdateSeason()
	{
		seasonText.text = GlobalFunction.Instance.GetSeasonName(GameManager.Instance.curSeason);
		seasonImage.color = GlobalFunction.Instance.GetSeasonColor(GameManager.Instance.curSeason);
		// The localized "season_day" format gets the day as its first argument and the formatted
		// hour as its second.
		timeText.text = string.Format(Localization.Instance.GetString("season_day"),GameManager.Instance.day,GlobalFunction.Instance.GetTimeDiplay(GameManager.Instance.hour));
		timeColor.color = GlobalFunction.Instance.GetTimeColor(GameManager.Instance.hour);
	}

	private void UpdatePlace()
	{
		Debug.Log(GameManager.Instance.curPlaceId);
		placeText.text = GameManager.Instance.GetCurPlaceData().Name;

		//处理显示地牢层数
		if(GameManager.Instance.curPlaceId.Equals("dunguen") && DungeonManager.Instance.InDungeon)
			placeText.text = GlobalFunction.Instance.GetDungeonName(DungeonManager.Instance.dungeonType);
	}
}
