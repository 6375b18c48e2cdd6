/*
 * Asset holding PlaceResourceData rows and two sheet names; OnEnable swaps a null dataArray for an
 * empty array.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceResource : ScriptableObject
{
	public PlaceResourceData[] dataArray;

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
			dataArray = new PlaceResourceData[0];
		}
	}
}
