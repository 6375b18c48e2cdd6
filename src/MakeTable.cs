/*
 * Holds the make table rows; OnEnable replaces a null array with an empty one, so DBManager
 * indexes zero rows instead of throwing.
 */
using System;

using UnityEngine;

[Serializable]
public class MakeTable : ScriptableObject
{
	public MakeTableData[] dataArray;

	[HideInInspector, SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector, SerializeField]
	public string WorksheetName = string.Empty;

	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new MakeTableData[0];
		}
	}
}
