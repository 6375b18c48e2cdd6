/*
 * Battle-time copy of a monster table row: the constructor copies each stat from MstData, starts
 * hp at maxhp and leaves prefixList empty; BattleManager lowers hp on hits and reads the rest.
 */
using System.Collections.Generic;

public class MonsterData
{
    public string id;

    public int maxhp;

    public int hpmul;

    public string name;

    public int damage;

    public int range;

    public string reward;

    public string chanceget;

    public float chasechance;

    public int hp;

    /// <summary>
    /// Initialised here so prefix loops never meet null.
    /// </summary>
    public List<string> prefixList = new List<string> ();

    /* ---------------------------------- MonsterData ---------------------------------- */
    public MonsterData(MstData mstData)
    {
        id = mstData.Id;
        maxhp = mstData.Maxhp;
        hp = maxhp;
        hpmul = mstData.Hpmul;
        name = mstData.Name;
        damage = mstData.Damage;
        range = mstData.Range;
        reward = mstData.Reward;
        chanceget = mstData.Chanceget;
        chasechance = mstData.Chasechance;
    }
}
