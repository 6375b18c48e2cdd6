/*
 * One trap row: an int id, a float chance and raw strings for desc, require, itemget and science,
 * each behind a read/write property.
 */
using System;
using UnityEngine;

[Serializable]
public class TrapData
{
	[SerializeField]
	private int id;

	[SerializeField]
	private string desc;

	[SerializeField]
	private string require;

	[SerializeField]
	private string itemget;

	/// <summary>
	/// chance is stored as given, and no range such as 0 to 1 is enforced here.
	/// </summary>
	[SerializeField]
	private float chance;

	[SerializeField]
	private string science;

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

	public string Desc
	{
		get
		{
			return desc;
		}
		set
		{
			desc = value;
		}
	}

	public string Require
	{
		get
		{
			return require;
		}
		set
		{
			require = value;
		}
	}

	public string Itemget
	{
		get
		{
			return itemget;
		}
		set
		{
			itemget = value;
		}
	}

	public float Chance
	{
		get
		{
			return chance;
		}
		set
		{
			chance = value;
		}
	}

	public string Science
	{
		get
		{
			return science;
		}
		set
		{
			science = value;
		}
	}
}
