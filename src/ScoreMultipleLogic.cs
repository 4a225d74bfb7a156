using UnityEngine;

/// <summary>
/// The score multiple of the run, kept in CurStatistics (Multiple and Progress) and shown here.
/// Running fills the progress bar; a full bar raises the multiple by one, up to MAX_MULTIPLE. A hit
/// lowers it by one and empties the bar, and a revive puts it back to 1.
/// </summary>
public class ScoreMultipleLogic : MonoBehaviour
{
    public static ScoreMultipleLogic m_pIns = null;

    public UILabel MultipleTxt;
    public UISprite MultipleProBar;

    private static readonly int MAX_MULTIPLE = 5;
    /// <summary> 每米增加的进度（500米满一次） </summary>
    private static readonly float PROGRESS_PER_METER = 0.2f;

    private float progress = 0f;

    void Awake()
    {
        m_pIns = this;
    }

    private CurStatistics curStatistics
    {
        get { return RoleRunLogic.m_pIns.CurStatisticsInfo; }
    }

    /// <summary>
    /// Adds the progress of _meters run. At the top multiple the bar stays full.
    /// </summary>
    public void AddProgress(float _meters)
    {
        progress += _meters * PROGRESS_PER_METER;
        if (progress >= CurStatistics.MAX_PROGRESS)
        {
            if (curStatistics.Multiple < MAX_MULTIPLE)
            {
                progress = 0f;
                curStatistics.Multiple++;
                SoundController.m_pIns.PlaySoundByName("GetProp");
            }
            else
            {
                progress = CurStatistics.MAX_PROGRESS;
            }
        }
        if ((int)progress != curStatistics.Progress)
        {
            curStatistics.Progress = (int)progress;
        }
    }

    public int ScoreMultiplyMultiple(int _baseScore)
    {
        return _baseScore * curStatistics.Multiple;
    }

    public void ReduceMultiple()
    {
        if (curStatistics.Multiple > 1)
        {
            curStatistics.Multiple--;
        }
        progress = 0f;
        curStatistics.Progress = 0;
    }

    public void ResetMultiply()
    {
        curStatistics.Multiple = 1;
        progress = 0f;
        curStatistics.Progress = 0;
    }

    public void UpdateMultileNumber(int _multiple)
    {
        MultipleTxt.SetText("x" + _multiple);
    }

    public void UpdateMultipleProBar(float _ratio)
    {
        MultipleProBar.fillAmount = _ratio;
    }
}
