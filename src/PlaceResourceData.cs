/*
 * One resource row: serialized private fields behind properties that read and write them with no
 * checks.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceResourceData
{
	[SerializeField]
	private string id;

	/// <summary>
	/// place is a string field, not a PlaceData reference, and nothing here checks that it matches
	/// any place id.
	/// </summary>
	[SerializeField]
	private string place;

	[SerializeField]
	private string name;

	[SerializeField]
	private string things;

	/// <summary>
	/// circle and timeneed are floats and initamount is an int; the rest, including action and
	/// require, are raw strings.
	/// </summary>
	[SerializeField]
	private float circle;

	[SerializeField]
	private float timeneed;

	[SerializeField]
	private string action;

	[SerializeField]
	private string require;

	[SerializeField]
	private int initamount;

	[SerializeField]
	private string requireevent;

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

	/// <summary>
	/// Place returns the place string; it shares its name with the Place asset type but holds no
	/// Place object.
	/// </summary>
	public string Place
	{
		get
		{
			return place;
		}
		set
		{
			place = value;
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

	public string Things
	{
		get
		{
			return things;
		}
		set
		{
			things = value;
		}
	}

	public float Circle
	{
		get
		{
			return circle;
		}
		set
		{
			circle = value;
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

	public string Action
	{
		get
		{
			return action;
		}
		set
		{
			action = value;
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

	public int Initamount
	{
		get
		{
			return initamount;
		}
		set
		{
			initamount = value;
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
}
