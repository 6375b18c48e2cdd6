/// <summary>
/// Event names as an enum; EventManager dispatches each member under its own name, so pushing
/// GameEvent_Type.Event_UpdateBag reaches the listeners registered for "Event_UpdateBag".
/// </summary>
public enum GameEvent_Type
{
	Event_UpdateBag,
	Event_ShowDetial,
}
