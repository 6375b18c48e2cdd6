/// <summary>
/// An action made with new and driven by its owner: Play starts it, Finish marks it done, Stop
/// halts it before the end, Release ends it for good.
/// </summary>
public class Act
{
	public bool IsPlaying
	{
		get
		{
			return isPlaying;
		}
	}

	public bool IsFinished
	{
		get
		{
			return isFinished;
		}
	}

	private bool isPlaying;
	private bool isFinished;

	public virtual void Play()
	{
		isPlaying = true;
		isFinished = false;
	}

	public virtual void Stop()
	{
		isPlaying = false;
	}

	public virtual void Finish()
	{
		isPlaying = false;
		isFinished = true;
	}

	public virtual void Release()
	{
		isPlaying = false;
	}
}
