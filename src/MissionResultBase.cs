/*
 * Judges each mission type from a required total and an achieved count taken from its tracker.
 * Single types compare the two ints. The two combined types ignore theirs and instead parse four
 * strings, laid out as no-damage required, no-damage achieved, other required, other achieved.
 * From these they build one single-type result for each half and pass only when both halves pass.
 */
using System;
using UnityEngine;

public abstract class MissionResultBase 
{
    [SerializeField]
    protected MissionTypes Type;
    [SerializeField]
    protected int TotalRequired;
    [SerializeField]
    protected int Achieved;

    /// <summary>
    /// a_vals is not stored here; only the combined subclasses read it.
    /// </summary>
    public MissionResultBase(MissionTypes type, int total, int achieved, params string[] a_vals)
    {
        Type = type;
        TotalRequired = total;
        Achieved = achieved;
    }

    public abstract bool GetResult();

    public override string ToString()
    {
        return "Type:" + Type + " Required :" + TotalRequired + " Achieved:" + Achieved + "  RESULT:"+ GetResult();
    }
}

public class MissionResultNoDamage : MissionResultBase
{
    public MissionResultNoDamage(MissionTypes type, int total, int achieved, params string[] a_vals) 
        : base(type, total, achieved, a_vals)
    {
        
    }
    public override bool GetResult()
    {
        // The no-damage tracker requires 0 and records 1 after any damage, so this passes only
        // when no damage event arrived.
        return Achieved == TotalRequired;
    }
}

public class MissionResultEnemyKills : MissionResultBase
{
    private float val;

    public MissionResultEnemyKills(MissionTypes type, int total, int achieved, params string[] a_vals)
        : base(type, total, achieved, a_vals)
    {

    }

    public override bool GetResult()
    {
        // At least the total counts as a pass, so extra kill events still pass.
        return Achieved >= TotalRequired;
    }
}

public class MissionResultRescueHostages : MissionResultBase
{
    public MissionResultRescueHostages(MissionTypes type, int total, int achieved, params string[] a_vals) 
        : base(type, total, achieved, a_vals)
    {
        
    }
    public override bool GetResult()
    {
        return Achieved == TotalRequired;
    }
}

public class MissionResultEnemyKillsNoDamage : MissionResultBase
{
    private MissionResultNoDamage m_NoDamage;
    private MissionResultEnemyKills m_enemies;
    public MissionResultEnemyKillsNoDamage(MissionTypes type, int total, int achieved, params string[] a_vals) 
        : base(type, total, achieved, a_vals)
    {
        // Needs at least four entries in a_vals. With {"0","0","5","3"} the no-damage half passes,
        // 3 of 5 kills fails, and the whole result fails.
        m_NoDamage = new MissionResultNoDamage(type, a_vals[0].ToInt(0), a_vals[1].ToInt(0));
        m_enemies = new MissionResultEnemyKills(type, a_vals[2].ToInt(0), a_vals[3].ToInt(0));
    }

    public override bool GetResult()
    {
        return m_NoDamage.GetResult() && m_enemies.GetResult();
    }

    /// <summary>
    /// The base part shows the combined tracker's own values, which stay at 1 required and 0
    /// achieved.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + " NoDamage:" + m_NoDamage.GetResult() +", kill all enemies:"+ m_enemies.GetResult(); 
    }
}



public class MissionResultRescueAndNoDamage : MissionResultBase
{
    private MissionResultNoDamage m_NoDamage;
    private MissionResultRescueHostages m_hostages;
    public MissionResultRescueAndNoDamage(MissionTypes type, int total, int achieved, params string[] a_vals) 
        : base(type, total, achieved, a_vals)
    {
        m_NoDamage = new MissionResultNoDamage(type, a_vals[0].ToInt(0), a_vals[1].ToInt(0));
        m_hostages = new MissionResultRescueHostages(type, a_vals[2].ToInt(0), a_vals[3].ToInt(0));
    }

    public override bool GetResult()
    {
        return m_NoDamage.GetResult() && m_hostages.GetResult();
    }

    public override string ToString()
    {
        return base.ToString() + " NoDamage:" + m_NoDamage.GetResult() + ", resuce all:" + m_hostages.GetResult();
    }
}

public class MissionResultCollectAllCoins : MissionResultBase
{
    public MissionResultCollectAllCoins(MissionTypes type, int total, int achieved, params string[] a_vals)
        : base(type, total, achieved, a_vals)
    { }

    public override bool GetResult()
    {
        // Coins pass only when the collected count equals GameVars.TotalCoins as read when results
        // are built.
        return TotalRequired == Achieved;
    }
}
