using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Strings table filled from the scene (data/Localization.json).
/// </summary>
public class Localization : Singleton<Localization>
{
	public Entry[] strings;

	Dictionary<string, string> stringDic;

	/// <summary>
	/// A missing key gives an empty string, which callers such as GlobalFunction.GetGetDesc take
	/// as "not a state" and skip; it is logged.
	/// </summary>
	public string GetString(string key)
	{
		string value;
		if (GetDic().TryGetValue(key, out value))
		{
			return value;
		}
		Debug.Log("Localization: missing key " + key);
		return string.Empty;
	}

	/// <summary>
	/// The key's text with {0} replaced by arg.
	/// </summary>
	public string GetFormatString(string key, object arg)
	{
		return string.Format(GetString(key), arg);
	}

	/// <summary>
	/// Built from strings on first use; later entries with a repeated key win.
	/// </summary>
	Dictionary<string, string> GetDic()
	{
		if (stringDic == null)
		{
			stringDic = new Dictionary<string, string>();
			for (int i = 0; i < strings.Length; i++)
			{
				stringDic[strings[i].key] = strings[i].value;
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
