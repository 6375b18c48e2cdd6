/*
 * Serializable item row: Unity stores the private fields, and the read-write properties expose
 * them to code. DBManager indexes rows by Id and also scans them by Name, so Id must be unique
 * across the item asset and Name is matched exactly. The properties have setters, and DBManager
 * hands out the asset's own instances. A change made through any property is therefore seen by
 * every later lookup of that item.
 */
using System;

using UnityEngine;

[Serializable]
public class ItemData
{

	/// <summary>
	/// Key for DBManager's item dictionary; a repeated value makes its loading throw.
	/// </summary>
	[SerializeField]
	string id;

	/// <summary>
	/// Compared with string.Equals by GetItemDataByName, so case and whitespace must match exactly.
	/// </summary>
	[SerializeField]
	string name;

	[SerializeField]
	string type;
	[SerializeField]
	string effect;

	/// <summary>
	/// In a newly created row, bool fields start false, numeric fields start at zero and string
	/// fields start null until they are assigned.
	/// </summary>
	[SerializeField]
	bool canuse;

	[SerializeField]
	string upgrade;

	[SerializeField]
	bool isdrink;

	[SerializeField]
	int valueof;

	[SerializeField]
	string sound;

	[SerializeField]
	string durablerec;

	[SerializeField]
	int durableamount;

	[SerializeField]
	string desc;

	[SerializeField]
	string equiptype;

	[SerializeField]
	float magiccostdec;

	[SerializeField]
	float shootcostdec;

	[SerializeField]
	float hpto_magic;

	[SerializeField]
	float meleecostdec;

	[SerializeField]
	float pstodef;

	[SerializeField]
	float frozenarm;

	[SerializeField]
	int agileinc;

	[SerializeField]
	float battlechancemul;

	[SerializeField]
	float tempdownmul;

	[SerializeField]
	float tempupmul;

	[SerializeField]
	int tempbuff;

	[SerializeField]
	float shootmul;

	[SerializeField]
	float magicmul;

	[SerializeField]
	float meleemul;

	[SerializeField]
	float dmgmul;

	[SerializeField]
	float reitoatk;

	[SerializeField]
	float reitodef;

	[SerializeField]
	string weapontype;

	[SerializeField]
	int range;

	[SerializeField]
	int damage;

	[SerializeField]
	int durable;

	[SerializeField]
	string require;

	[SerializeField]
	int reitodmg;

	[SerializeField]
	float curse;

	[SerializeField]
	string science;

	[SerializeField]
	bool durabledec;

	[SerializeField]
	float fear;

	[SerializeField]
	float block;

	[SerializeField]
	string bullet;

	[SerializeField]
	float frozen;

	[SerializeField]
	string dmgto;

	[SerializeField]
	float movefaster;

	[SerializeField]
	float collectspeed;

	[SerializeField]
	float rewardchancemul;

	[SerializeField]
	float runchancemul;

	[SerializeField]
	string rec;

	/// <summary>
	/// Each property reads and writes its backing field directly with no checks, so any value is
	/// accepted, including null strings or negative numbers.
	/// </summary>
	public string Id { get { return id; } set { id = value; } }
	public string Name { get { return name; } set { name = value; } }
	public string Type { get { return type; } set { type = value; } }
	public string Effect { get { return effect; } set { effect = value; } }
	public bool Canuse { get { return canuse; } set { canuse = value; } }
	public string Upgrade { get { return upgrade; } set { upgrade = value; } }
	public bool Isdrink { get { return isdrink; } set { isdrink = value; } }
	public int Valueof { get { return valueof; } set { valueof = value; } }
	public string Sound { get { return sound; } set { sound = value; } }
	public string Durablerec { get { return durablerec; } set { durablerec = value; } }
	public int Durableamount { get { return durableamount; } set { durableamount = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Equiptype { get { return equiptype; } set { equiptype = value; } }
	public float Magiccostdec { get { return magiccostdec; } set { magiccostdec = value; } }
	public float Shootcostdec { get { return shootcostdec; } set { shootcostdec = value; } }
	public float Hpto_magic { get { return hpto_magic; } set { hpto_magic = value; } }
	public float Meleecostdec { get { return meleecostdec; } set { meleecostdec = value; } }
	public float Pstodef { get { return pstodef; } set { pstodef = value; } }
	public float Frozenarm { get { return frozenarm; } set { frozenarm = value; } }
	public int Agileinc { get { return agileinc; } set { agileinc = value; } }
	public float Battlechancemul { get { return battlechancemul; } set { battlechancemul = value; } }
	public float Tempdownmul { get { return tempdownmul; } set { tempdownmul = value; } }
	public float Tempupmul { get { return tempupmul; } set { tempupmul = value; } }
	public int Tempbuff { get { return tempbuff; } set { tempbuff = value; } }
	public float Shootmul { get { return shootmul; } set { shootmul = value; } }
	public float Magicmul { get { return magicmul; } set { magicmul = value; } }
	public float Meleemul { get { return meleemul; } set { meleemul = value; } }
	public float Dmgmul { get { return dmgmul; } set { dmgmul = value; } }
	public float Reitoatk { get { return reitoatk; } set { reitoatk = value; } }
	public float Reitodef { get { return reitodef; } set { reitodef = value; } }
	public string Weapontype { get { return weapontype; } set { weapontype = value; } }
	public int Range { get { return range; } set { range = value; } }
	public int Damage { get { return damage; } set { damage = value; } }
	public int Durable { get { return durable; } set { durable = value; } }
	public string Require { get { return require; } set { require = value; } }
	public int Reitodmg { get { return reitodmg; } set { reitodmg = value; } }
	public float Curse { get { return curse; } set { curse = value; } }
	public string Science { get { return science; } set { science = value; } }
	public bool Durabledec { get { return durabledec; } set { durabledec = value; } }
	public float Fear { get { return fear; } set { fear = value; } }
	public float Block { get { return block; } set { block = value; } }
	public string Bullet { get { return bullet; } set { bullet = value; } }
	public float Frozen { get { return frozen; } set { frozen = value; } }
	public string Dmgto { get { return dmgto; } set { dmgto = value; } }
	public float Movefaster { get { return movefaster; } set { movefaster = value; } }
	public float Collectspeed { get { return collectspeed; } set { collectspeed = value; } }
	public float Rewardchancemul { get { return rewardchancemul; } set { rewardchancemul = value; } }
	public float Runchancemul { get { return runchancemul; } set { runchancemul = value; } }
	public string Rec { get { return rec; } set { rec = value; } }
}
