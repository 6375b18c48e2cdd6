/*
 * Serializable dungeon row whose private fields Unity stores; the properties read and write them,
 * and DBManager wraps each row in a ParseDungeonData for lookups by level and type.
 */
using System;

using UnityEngine;

[Serializable]
public class DungeonData
{

	[SerializeField]
	int id;

	[SerializeField]
  DungeonType dungeontype;

    [SerializeField]
    int level;

	[SerializeField]
	string mst;

    [SerializeField]
    string reward;

	public int Id { get { return id; } set { id = value; } }
	public DungeonType DUNGEONTYPE { get { return dungeontype; } set { dungeontype = value; } }
	public int Level { get { return level; } set { level = value; } }
	public string Mst { get { return mst; } set { mst = value; } }
    public string Reward { get { return reward; } set { reward = value; } }
}
