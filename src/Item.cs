/*
 * Holds the item rows; OnEnable replaces a null array with an empty one, so DBManager's indexing
 * loop sees zero rows.
 */
using System;

using UnityEngine;

[Serializable]
public class Item : ScriptableObject
{
	public ItemData[] dataArray;

	[HideInInspector, SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector, SerializeField]
	public string WorksheetName = string.Empty;

	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new ItemData[0];
		}
	}
}
