/*
 * Holds the dungeon rows; OnEnable replaces a null array with an empty one, so DBManager can read
 * Length without a null check.
 */
using System;

using UnityEngine;

[Serializable]
public class Dungeon : ScriptableObject
{
	public DungeonData[] dataArray;

	[HideInInspector, SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector, SerializeField]
	public string WorksheetName = string.Empty;

	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new DungeonData[0];
		}
	}
}
