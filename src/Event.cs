/// <summary>
/// What an EventManager listener receives: the pushed arguments in eventArgs.args (never null,
/// empty when nothing was pushed).
/// </summary>
public class Event
{
	public Arguments eventArgs;

	public Event(object[] _args)
	{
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
