/*
 * Asset holding PlaceData rows and two sheet names; OnEnable swaps a null dataArray for an empty
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class Place : ScriptableObject
{
	public PlaceData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;

	private void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new PlaceData[0];
		}
	}
}
