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

    // The run added last and the counters it added.
    private SingleStatistics lastRun;
    private SingleStatistics lastRunAdded;

    /// <summary>
    /// Adds one run's counters and counts the run. The finish panel adds a run when it ends and
    /// again once its rewards are multiplied: a run added again replaces what it added before, so
    /// it counts once, with its last counters.
    /// </summary>
    public void Add(SingleStatistics _run)
    {
        if (_run == lastRun)
        {
            add(lastRunAdded, -1);
            GamePlayCount--;
        }
        lastRun = _run;
        lastRunAdded = new SingleStatistics();
        lastRunAdded.Gold = _run.Gold;
        lastRunAdded.Gem = _run.Gem;
        lastRunAdded.Score = _run.Score;
        lastRunAdded.Length = _run.Length;
        lastRunAdded.MonsterKill = _run.MonsterKill;
        lastRunAdded.ReviveCount = _run.ReviveCount;
        add(lastRunAdded, 1);
        GamePlayCount++;
    }

    private void add(SingleStatistics _run, int _sign)
    {
        Gold += _sign * _run.Gold;
        Gem += _sign * _run.Gem;
        Score += _sign * _run.Score;
        Length += _sign * _run.Length;
        MonsterKill += _sign * _run.MonsterKill;
        ReviveCount += _sign * _run.ReviveCount;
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
