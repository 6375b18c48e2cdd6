/*
 * Left-hand panel of six state widgets. Init binds each widget to its state key and draws it;
 * afterwards each "Event_StateChange" received while enabled redraws all six.
 */
using UnityEngine;

/// <summary>
/// UI界面左侧
/// </summary>
public class PlayerState : MonoBehaviour 
{
	public PlayerStateItem fullItem;
	public PlayerStateItem moistItem;
	public PlayerStateItem hpItem;
	public PlayerStateItem psItem;
	public PlayerStateItem sanItem;
	public PlayerStateItem tempItem;

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegister("Event_StateChange",UpdateState);
	}

	private void OnEnable()
	{
		Singleton<EventManager>.Instance.Register("Event_StateChange",UpdateState);
	}

	// Use this for initialization
	public void Init () 
	{
		fullItem.Init("full");
		moistItem.Init("moist");
		hpItem.Init("hp");
		psItem.Init("ps");
		sanItem.Init("san");
		tempItem.Init("temp");
	}

	public void UpdateState(object sender , Event eArgs)
	{
		// The event's sender and arguments are ignored; every widget rereads its own value.
		fullItem.UpdateState();
		moistItem.UpdateState();
		hpItem.UpdateState();
		psItem.UpdateState();
		sanItem.UpdateState();
		tempItem.UpdateState();
	}
}
