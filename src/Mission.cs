/*
 * Holds the mission rows; DBManager rewrites their D_1 and D_2 text in place while indexing them
 * by Id.
 */
using System;

using UnityEngine;

[Serializable]
public class Mission : ScriptableObject
{
	public MissionData[] dataArray;

	[HideInInspector, SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector, SerializeField]
	public string WorksheetName = string.Empty;

	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new MissionData[0];
		}
	}
}
