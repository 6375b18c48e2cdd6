/*
 * One place row: serialized private fields, each behind a property that reads and writes it with
 * no checks.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private string name;

	/// <summary>
	/// things, thingsdesc, mst, science and requireevent are stored as raw strings, and this class
	/// does not parse them.
	/// </summary>
	[SerializeField]
	private string things;

	[SerializeField]
	private string thingsdesc;

	[SerializeField]
	private string mst;

	[SerializeField]
	private string science;

	[SerializeField]
	private string requireevent;

	/// <summary>
	/// timeneed is the row's only float and keeps fractions, while resource and temp are ints.
	/// </summary>
	[SerializeField]
	private float timeneed;

	[SerializeField]
	private int resource;

	/// <summary>
	/// pickrequire, pickdesc, huntname, huntdesc, season and haveevent are further raw strings;
	/// nothing here checks them for empty or missing values.
	/// </summary>
	[SerializeField]
	private string pickrequire;

	[SerializeField]
	private string pickdesc;

	[SerializeField]
	private string huntname;

	[SerializeField]
	private string huntdesc;

	[SerializeField]
	private string season;

	/// <summary>
	/// temp is an int, so it can hold negative values but cannot hold fractional ones.
	/// </summary>
	[SerializeField]
	private int temp;

	[SerializeField]
	private string haveevent;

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

	public string Thingsdesc
	{
		get
		{
			return thingsdesc;
		}
		set
		{
			thingsdesc = value;
		}
	}

	/// <summary>
	/// Mst here returns a string, not an Mst asset.
	/// </summary>
	public string Mst
	{
		get
		{
			return mst;
		}
		set
		{
			mst = value;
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

	public int Resource
	{
		get
		{
			return resource;
		}
		set
		{
			resource = value;
		}
	}

	public string Pickrequire
	{
		get
		{
			return pickrequire;
		}
		set
		{
			pickrequire = value;
		}
	}

	public string Pickdesc
	{
		get
		{
			return pickdesc;
		}
		set
		{
			pickdesc = value;
		}
	}

	public string Huntname
	{
		get
		{
			return huntname;
		}
		set
		{
			huntname = value;
		}
	}

	public string Huntdesc
	{
		get
		{
			return huntdesc;
		}
		set
		{
			huntdesc = value;
		}
	}

	public string Season
	{
		get
		{
			return season;
		}
		set
		{
			season = value;
		}
	}

	public int Temp
	{
		get
		{
			return temp;
		}
		set
		{
			temp = value;
		}
	}

	public string Haveevent
	{
		get
		{
			return haveevent;
		}
		set
		{
			haveevent = value;
		}
	}
}
