/*
 * One prefix row made of an id, a name and a float buff, each serialized privately and exposed by
 * a read/write property.
 */
using System;
using UnityEngine;

[Serializable]
public class PrefixData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private string name;

	[SerializeField]
	private float buff;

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
}
