/// <summary>
/// What an EventManager listener receives: the event name, the sender and the pushed arguments in
/// eventArgs.args (never null, empty when nothing was pushed).
/// </summary>
public class Event
{
	public string eventName;
	public object sender;
	public Arguments eventArgs;

	public Event(string _eventName, object _sender, object[] _args)
	{
		eventName = _eventName;
		sender = _sender;
		eventArgs = new Arguments();
		eventArgs.args = _args ?? new object[0];
	}

	/// <summary>
	/// The arguments in the order they were pushed.
	/// </summary>
	public class Arguments
	{
		public object[] args;
	}
}
