using System;

/// <summary>
/// The live counters of the run in progress: the SingleStatistics counters plus hit points,
/// the fever bar and the score multiple with its progress bar, each announced on change.
/// </summary>
public class CurStatistics : SingleStatistics
{
    /// <summary> 能量槽满值 </summary>
    public static readonly float MAX_FEVER = 100f;

    /// <summary> 分数倍数进度条满值 </summary>
    public static readonly float MAX_PROGRESS = 100f;

    public event Action<int> OnHPChangeEvent;
    public event Action<int> OnMaxHPChangeEvent;
    public event Action<int> OnFeverChangeEvent;
    public event Action<int> OnProgressChangeEvent;
    public event Action<int> OnMultipleChangeEvent;

    /// <summary>
    /// A run starts with full hit points.
    /// </summary>
    public CurStatistics(int _maxHP)
    {
        maxHP = _maxHP;
        hp = _maxHP;
    }

    private int maxHP;
    private int hp;
    private int fever;
    private int progress;
    private int multiple = 1;

    public int MaxHP
    {
        get { return maxHP; }
        set { maxHP = value; raise(OnMaxHPChangeEvent, maxHP); }
    }

    public int GetHP()
    {
        return hp;
    }

    /// <summary>
    /// Adds _delta hit points (negative for damage), kept between 0 and MaxHP.
    /// </summary>
    public void ComputeHP(int _delta)
    {
        hp = Math.Max(0, Math.Min(maxHP, hp + _delta));
        raise(OnHPChangeEvent, hp);
    }

    public int Fever
    {
        get { return fever; }
    }

    /// <summary>
    /// Sets the fever bar, kept between 0 and MAX_FEVER.
    /// </summary>
    public void SetFever(int _fever)
    {
        fever = Math.Max(0, Math.Min((int)MAX_FEVER, _fever));
        raise(OnFeverChangeEvent, fever);
    }

    public int Progress
    {
        get { return progress; }
        set { progress = value; raise(OnProgressChangeEvent, progress); }
    }

    public int Multiple
    {
        get { return multiple; }
        set { multiple = value; raise(OnMultipleChangeEvent, multiple); }
    }
}
