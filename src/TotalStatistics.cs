using System;

/// <summary>
/// The run counters summed over every finished run, plus how many runs were played.
/// </summary>
public class TotalStatistics : SingleStatistics
{
    public event Action<int> OnGamePlayCountChangeEvent;

    private int gamePlayCount;
    public int GamePlayCount
    {
        get { return gamePlayCount; }
        set { gamePlayCount = value; raise(OnGamePlayCountChangeEvent, gamePlayCount); }
    }

    /// <summary>
    /// Adds one run's counters and counts the run.
    /// </summary>
    public void Add(SingleStatistics _run)
    {
        Gold += _run.Gold;
        Gem += _run.Gem;
        Score += _run.Score;
        Length += _run.Length;
        MonsterKill += _run.MonsterKill;
        ReviveCount += _run.ReviveCount;
        GamePlayCount++;
    }

    public override void Load(string _prefix)
    {
        base.Load(_prefix);
        GamePlayCount = LocalInfoLogic.m_pIns.GetInt(_prefix + "GamePlayCount", 0);
    }

    public override void Save(string _prefix)
    {
        base.Save(_prefix);
        LocalInfoLogic.m_pIns.SetInt(_prefix + "GamePlayCount", GamePlayCount);
    }
}
