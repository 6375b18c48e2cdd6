/*
 * One skill row: serialized private fields behind properties that read and write them with no
 * checks.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillData
{
	[SerializeField]
	private string id;

	/// <summary>
	/// istalent and one are the row's two bools, and each stays false unless the serialized data
	/// sets it.
	/// </summary>
	[SerializeField]
	private bool istalent;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	[SerializeField]
	private float buff;

	/// <summary>
	/// cost and costinc are ints and buff is a float; this class stores them separately and never
	/// combines them.
	/// </summary>
	[SerializeField]
	private int cost;

	[SerializeField]
	private int costinc;

	[SerializeField]
	private bool one;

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

	public bool Istalent
	{
		get
		{
			return istalent;
		}
		set
		{
			istalent = value;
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

	public float Buff
	{
		get
		{
			return buff;
		}
		set
		{
			buff = value;
		}
	}

	public int Cost
	{
		get
		{
			return cost;
		}
		set
		{
			cost = value;
		}
	}

	public int Costinc
	{
		get
		{
			return costinc;
		}
		set
		{
			costinc = value;
		}
	}

	public bool One
	{
		get
		{
			return one;
		}
		set
		{
			one = value;
		}
	}
}
