using UnityEngine;

/// <summary>
/// The running effect of one used in-run item: its condition fills from 0 to the item's effect
/// value (run time, plus what the effect reports through AddCondition). The HUD shows it through
/// ProgressManager while it runs.
/// </summary>
public class ProgressCntrol
{
    private float maxCondition;
    private float curCondition;
    private bool finished;

    public ProgressCntrol(int _itemType, float _maxCondition)
    {
        maxCondition = _maxCondition;

        if (ProgressManager.m_pIns != null)
        {
            ProgressManager.m_pIns.Regist(this);
        }
    }

    /// <summary>
    /// Part of the effect still left, from 1 down to 0.
    /// </summary>
    public float LeftRate
    {
        get { return maxCondition > 0f ? Mathf.Clamp01(1f - curCondition / maxCondition) : 0f; }
    }

    /// <summary>
    /// Called every frame: run time counts only while the game is not paused.
    /// </summary>
    public void Update(float _deltaCondition)
    {
        if (finished)
        {
            return;
        }
        float _time = GameUIController.m_pIns.m_PauseGame ? 0f : Time.deltaTime;
        AddCondition(_time + _deltaCondition);
    }

    public void AddCondition(float _deltaCondition)
    {
        curCondition += _deltaCondition;
        if (IsEnd())
        {
            Finish();
        }
    }

    public bool IsEnd()
    {
        return curCondition >= maxCondition;
    }

    public bool IsFinish()
    {
        return finished;
    }

    /// <summary>
    /// Ends the effect early or on time, and takes it off the HUD.
    /// </summary>
    public void Finish()
    {
        if (finished)
        {
            return;
        }
        finished = true;
        if (ProgressManager.m_pIns != null)
        {
            ProgressManager.m_pIns.UnRegist(this);
        }
    }
}
