/*
 * One mission row: private fields marked [SerializeField] so Unity stores them, each exposed by a
 * property that reads and writes the field with no checks or conversion.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	/// <summary>
	/// This is the row's only field typed QuestType, and its property is spelled QUESTTYPE, unlike
	/// the other properties.
	/// </summary>
	[SerializeField]
	private QuestType questtype;

	/// <summary>
	/// want, skill, get, chanceget, learn and place are raw strings; this class never splits or
	/// validates them.
	/// </summary>
	[SerializeField]
	private string want;

	[SerializeField]
	private string skill;

	[SerializeField]
	private string get;

	[SerializeField]
	private string chanceget;

	[SerializeField]
	private string learn;

	[SerializeField]
	private string place;

	[SerializeField]
	private string d_1;

	[SerializeField]
	private string d_2;

	[SerializeField]
	private string requireevent;

	[SerializeField]
	private string btn;

	[SerializeField]
	private string givedesc;

	/// <summary>
	/// mst is a plain string here, not a reference to an Mst asset.
	/// </summary>
	[SerializeField]
	private string mst;

	/// <summary>
	/// forever is the row's single bool and stays false unless the serialized data sets it.
	/// </summary>
	[SerializeField]
	private bool forever;

	[SerializeField]
	private string buildingtrigger;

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

	public QuestType QUESTTYPE
	{
		get
		{
			return questtype;
		}
		set
		{
			questtype = value;
		}
	}

	public string Want
	{
		get
		{
			return want;
		}
		set
		{
			want = value;
		}
	}

	public string Skill
	{
		get
		{
			return skill;
		}
		set
		{
			skill = value;
		}
	}

	/// <summary>
	/// Inside this property, the get accessor returns the private field that is also named get.
	/// </summary>
	public string Get
	{
		get
		{
			return get;
		}
		set
		{
			get = value;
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

	public string Learn
	{
		get
		{
			return learn;
		}
		set
		{
			learn = value;
		}
	}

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

	public string D_1
	{
		get
		{
			return d_1;
		}
		set
		{
			d_1 = value;
		}
	}

	public string D_2
	{
		get
		{
			return d_2;
		}
		set
		{
			d_2 = value;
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

	public string Btn
	{
		get
		{
			return btn;
		}
		set
		{
			btn = value;
		}
	}

	public string Givedesc
	{
		get
		{
			return givedesc;
		}
		set
		{
			givedesc = value;
		}
	}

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

	public bool Forever
	{
		get
		{
			return forever;
		}
		set
		{
			forever = value;
		}
	}

	public string Buildingtrigger
	{
		get
		{
			return buildingtrigger;
		}
		set
		{
			buildingtrigger = value;
		}
	}
}
