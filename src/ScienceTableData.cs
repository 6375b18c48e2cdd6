/*
 * One science row: serialized private fields behind properties that read and write them with no
 * checks.
 */
using System;
using UnityEngine;

[Serializable]
public class ScienceTableData
{
	[SerializeField]
	private string id;

	/// <summary>
	/// timeneed is the row's only number, a float; every other field is a raw string.
	/// </summary>
	[SerializeField]
	private float timeneed;

	/// <summary>
	/// require, building, science and requireevent are each kept as a single string, and this class
	/// does not split or validate them.
	/// </summary>
	[SerializeField]
	private string require;

	[SerializeField]
	private string building;

	[SerializeField]
	private string science;

	[SerializeField]
	private string requireevent;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	/// <summary>
	/// type is a plain string, so any value is accepted here.
	/// </summary>
	[SerializeField]
	private string type;

	public string Id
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

	public float Timeneed
	{
		get
		{
			return timeneed;
		}
		set
		{
			timeneed = value;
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

	public string Building
	{
		get
		{
			return building;
		}
		set
		{
			building = value;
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

	public string Requireevent
	{
		get
		{
			return requireevent;
		}
		set
		{
			requireevent = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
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

	public string Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}
}
