/*
 * One trade row: serialized private fields behind properties that read and write them with no
 * checks.
 */
using System;
using UnityEngine;

[Serializable]
public class TradeData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string give;

	/// <summary>
	/// max, time and day are ints, while id, name, give, season and type are raw strings.
	/// </summary>
	[SerializeField]
	private int max;

	[SerializeField]
	private int time;

	[SerializeField]
	private int day;

	[SerializeField]
	private string season;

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

	public string Give
	{
		get
		{
			return give;
		}
		set
		{
			give = value;
		}
	}

	public int Max
	{
		get
		{
			return max;
		}
		set
		{
			max = value;
		}
	}

	/// <summary>
	/// Inside this class, Time names this int property rather than UnityEngine.Time, even though
	/// both are in scope.
	/// </summary>
	public int Time
	{
		get
		{
			return time;
		}
		set
		{
			time = value;
		}
	}

	public int Day
	{
		get
		{
			return day;
		}
		set
		{
			day = value;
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
