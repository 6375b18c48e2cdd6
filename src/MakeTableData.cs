/*
 * Serializable make table row with the same fields as the magic table row plus a StudioType;
 * DBManager keys the rows by Id, so a repeated Id throws while the tables load.
 */
using System;

using UnityEngine;

[Serializable]
public class MakeTableData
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

	[SerializeField]
  StudioType studiotype;

	public string Id { get { return id; } set { id = value; } }
	public float Timeneed { get { return timeneed; } set { timeneed = value; } }
	public string Require { get { return require; } set { require = value; } }
	public string Science { get { return science; } set { science = value; } }
	public string Requireevent { get { return requireevent; } set { requireevent = value; } }
  public StudioType STUDIOTYPE { get { return studiotype; } set { studiotype = value; } }
}
