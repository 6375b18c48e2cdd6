using UnityEngine;

/// <summary>
/// Plays named sounds; there is no audio here, so a played sound is written to the log. Whether
/// sound is on is kept in PlayerPrefs and defaults to on.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	const string SoundOpenKey = "soundopen";

	/// <summary>
	/// Read from PlayerPrefs each time, so a cleared save turns sound back on.
	/// </summary>
	public bool SoundOpen
	{
		get
		{
			return PlayerPrefs.GetInt(SoundOpenKey, 1) == 1;
		}
	}

	/// <summary>
	/// Does nothing while sound is off. loop and volume have no effect on the log line.
	/// </summary>
	public void PlayAudio(string audioName, bool loop = false, float volume = 1f)
	{
		if (!SoundOpen)
		{
			return;
		}
		Debug.Log("sound: " + audioName);
	}

	/// <summary>
	/// Turns sound off and remembers it for the next run.
	/// </summary>
	public void StopSound()
	{
		PlayerPrefs.SetInt(SoundOpenKey, 0);
	}

	/// <summary>
	/// Turns sound back on and remembers it for the next run.
	/// </summary>
	public void ResumeSound()
	{
		PlayerPrefs.SetInt(SoundOpenKey, 1);
	}
}
