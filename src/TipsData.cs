/*
 * One tip row: an int id, unlike the string ids of most rows, plus the tip text.
 */
using System;
using UnityEngine;

[Serializable]
public class TipsData
{
	[SerializeField]
	private int id;

	[SerializeField]
	private string tip;

	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string Tip
	{
		get
		{
			return tip;
		}
		set
		{
			tip = value;
		}
	}
}
