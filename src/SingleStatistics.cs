using System;

/// <summary>
/// The counters of one run: gold, gems, score, distance, monsters killed and revives. Every
/// change is announced to its event. Kept by GameRunningData as the best run so far, and the
/// base of the live CurStatistics and of the TotalStatistics.
/// </summary>
public class SingleStatistics
{
    public event Action<int> OnGoldChangeEvent;
    public event Action<int> OnGemChangeEvent;
    public event Action<int> OnScoreChangeEvent;
    public event Action<int> OnLengthChangeEvent;
    public event Action<int> OnMonsterKillChangeEvent;
    public event Action<int> OnReviveCountChangeEvent;

    private int gold;
    private int gem;
    private int score;
    private float length;
    private int monsterKill;
    private int reviveCount;

    public int Gold
    {
        get { return gold; }
        set { gold = value; raise(OnGoldChangeEvent, gold); }
    }

    public int Gem
    {
        get { return gem; }
        set { gem = value; raise(OnGemChangeEvent, gem); }
    }

    public int Score
    {
        get { return score; }
        set { score = value; raise(OnScoreChangeEvent, score); }
    }

    /// <summary>
    /// Distance in metres; its event passes the whole metres.
    /// </summary>
    public float Length
    {
        get { return length; }
        set { length = value; raise(OnLengthChangeEvent, (int)length); }
    }

    public int MonsterKill
    {
        get { return monsterKill; }
        set { monsterKill = value; raise(OnMonsterKillChangeEvent, monsterKill); }
    }

    public int ReviveCount
    {
        get { return reviveCount; }
        set { reviveCount = value; raise(OnReviveCountChangeEvent, reviveCount); }
    }

    protected static void raise(Action<int> _event, int _value)
    {
        if (_event != null)
        {
            _event(_value);
        }
    }

    #region 本地存储
    /// <summary>
    /// Reads the counters saved under the prefix, e.g. "SingleGold".
    /// </summary>
    public virtual void Load(string _prefix)
    {
        Gold = LocalInfoLogic.m_pIns.GetInt(_prefix + "Gold", 0);
        Gem = LocalInfoLogic.m_pIns.GetInt(_prefix + "Gem", 0);
        Score = LocalInfoLogic.m_pIns.GetInt(_prefix + "Score", 0);
        Length = LocalInfoLogic.m_pIns.GetInt(_prefix + "Length", 0);
        MonsterKill = LocalInfoLogic.m_pIns.GetInt(_prefix + "MonsterKill", 0);
        ReviveCount = LocalInfoLogic.m_pIns.GetInt(_prefix + "ReviveCount", 0);
    }

    public virtual void Save(string _prefix)
    {
        LocalInfoLogic.m_pIns.SetInt(_prefix + "Gold", Gold);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "Gem", Gem);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "Score", Score);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "Length", (int)Length);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "MonsterKill", MonsterKill);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "ReviveCount", ReviveCount);
    }
    #endregion
}
