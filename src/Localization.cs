using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Strings table filled from the scene (data/Localization.json). Lookups go through a dictionary
/// built from strings on first use, and rebuilt if the array is replaced.
/// </summary>
public class Localization : Singleton<Localization>
{
	public Entry[] strings;

	Dictionary<string, string> stringDic;
	Entry[] builtFrom;
	HashSet<string> loggedMissing = new HashSet<string>();

	/// <summary>
	/// A missing key is returned as it is, so the screen shows the key instead of nothing; it is
	/// logged the first time.
	/// </summary>
	public string GetString(string key)
	{
		if (key == null)
		{
			return string.Empty;
		}
		string value;
		if (GetDic().TryGetValue(key, out value))
		{
			return value;
		}
		if (loggedMissing.Add(key))
		{
			Debug.Log("Localization: missing key " + key);
		}
		return key;
	}

	/// <summary>
	/// The key's text with {0} replaced by arg.
	/// </summary>
	public string GetFormatString(string key, object arg)
	{
		return string.Format(GetString(key), arg);
	}

	/// <summary>
	/// Later entries with a repeated key win.
	/// </summary>
	Dictionary<string, string> GetDic()
	{
		if (stringDic == null || builtFrom != strings)
		{
			stringDic = new Dictionary<string, string>();
			builtFrom = strings;
			if (strings != null)
			{
				for (int i = 0; i < strings.Length; i++)
				{
					if (strings[i] != null && strings[i].key != null)
					{
						stringDic[strings[i].key] = strings[i].value ?? string.Empty;
					}
				}
			}
		}
		return stringDic;
	}

	[Serializable]
	public class Entry
	{
		public string key;
		public string value;
	}
}
