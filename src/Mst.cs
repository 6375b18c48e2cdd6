/*
 * Mst is an asset holding an array of MstData rows plus two sheet names, and MstData is one row of
 * serialized fields behind plain read/write properties.
 */
using System;
using UnityEngine;

[Serializable]
public class Mst : ScriptableObject
{
	public MstData[] dataArray;

	/// <summary>
	/// Both sheet names start empty and are saved with the asset while hidden in the Inspector.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;

	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;

	private void OnEnable()
	{
		// Unity runs OnEnable when the asset loads, so a null array is replaced by an empty one
		// and loops over dataArray need no null test.
		if (dataArray == null)
		{
			dataArray = new MstData[0];
		}
	}
}
[Serializable]
public class MstData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private int maxhp;

	[SerializeField]
	private int hpmul;

	[SerializeField]
	private string name;

	[SerializeField]
	private int damage;

	[SerializeField]
	private int range;

	[SerializeField]
	private string reward;

	[SerializeField]
	private string chanceget;

	/// <summary>
	/// chasechance is the row's single float, while maxhp, hpmul, damage and range are ints and
	/// reward and chanceget stay raw strings.
	/// </summary>
	[SerializeField]
	private float chasechance;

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

	public int Maxhp
	{
		get
		{
			return maxhp;
		}
		set
		{
			maxhp = value;
		}
	}

	public int Hpmul
	{
		get
		{
			return hpmul;
		}
		set
		{
			hpmul = value;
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

	public int Damage
	{
		get
		{
			return damage;
		}
		set
		{
			damage = value;
		}
	}

	public int Range
	{
		get
		{
			return range;
		}
		set
		{
			range = value;
		}
	}

	public string Reward
	{
		get
		{
			return reward;
		}
		set
		{
			reward = value;
		}
	}

	public string Chanceget
	{
		get
		{
			return chanceget;
		}
		set
		{
			chanceget = value;
		}
	}

	public float Chasechance
	{
		get
		{
			return chasechance;
		}
		set
		{
			chasechance = value;
		}
	}
}
