/*
 * Serializable magic table row with read-write properties over fields that Unity stores; DBManager
 * keys the rows by Id, so Id must be unique within the asset.
 */
using System;

using UnityEngine;

[Serializable]
public class MagicTableData
{


	[SerializeField]
	string id;

	[SerializeField]
	float timeneed;

	[SerializeField]
	string require;

	[SerializeField]
	string science;

	[SerializeField]
	string requireevent;


	public string Id { get { return id; } set { id = value; } }
	public float Timeneed { get { return timeneed; } set { timeneed = value; } }
	public string Require { get { return require; } set { require = value; } }
	public string Science { get { return science; } set { science = value; } }
	public string Requireevent { get { return requireevent; } set { requireevent = value; } }
}
