/*
 * Asset holding PrefixData rows and two sheet names; OnEnable swaps a null dataArray for an empty
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class Prefix : ScriptableObject
{
	public PrefixData[] dataArray;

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
			dataArray = new PrefixData[0];
		}
	}
}
