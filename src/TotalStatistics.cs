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
            add(this, lastRunAdded, -1);
            GamePlayCount--;
        }
        lastRun = _run;
        lastRunAdded = new SingleStatistics();
        add(lastRunAdded, _run, 1);
        add(this, lastRunAdded, 1);
        GamePlayCount++;
    }

    private static void add(SingleStatistics _to, SingleStatistics _run, int _sign)
    {
        _to.Gold += _sign * _run.Gold;
        _to.Gem += _sign * _run.Gem;
        _to.Score += _sign * _run.Score;
        _to.Length += _sign * _run.Length;
        _to.MonsterKill += _sign * _run.MonsterKill;
        _to.ReviveCount += _sign * _run.ReviveCount;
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
