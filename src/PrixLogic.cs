using System;

/// <summary>
/// The grand-prix (rank) mode: entered from the rank list, left when the start screen comes back
/// after the run. A run may revive only LimitReviveCount times; its score goes to the server with
/// the next rank-list request, signed with the channel's secret key.
/// </summary>
public class PrixLogic
{
    public static event Action<int> OnReviveCountChangeEvent;

    public static PrixLogic Instance
    {
        get { return Singleton<PrixLogic>.Instance; }
    }

    public bool IsInRankModel { get; private set; }

    private int curReviveCount = 0;
    public int CurReviveCount
    {
        get { return curReviveCount; }
        private set
        {
            curReviveCount = value;
            if (OnReviveCountChangeEvent != null) OnReviveCountChangeEvent(curReviveCount);
        }
    }

    public bool CanRevive_Rank
    {
        get { return CurReviveCount < Singleton<RankConfigManager>.Instance.LimitReviveCount; }
    }

    public void EnterRankModel()
    {
        IsInRankModel = true;
        CurReviveCount = 0;
    }

    public void Revive()
    {
        if (IsInRankModel) CurReviveCount++;
    }

    /// <summary>
    /// Called each time the start screen is shown: a grand-prix run is over by then.
    /// </summary>
    public void GameFinish_Rank()
    {
        if (IsInRankModel)
        {
            IsInRankModel = false;
            CurReviveCount = 0;
        }
    }

    /// <summary>
    /// The query part that submits the grand-prix run's score; empty outside the mode.
    /// </summary>
    public string GetScoreParam(string _uid)
    {
        if (!IsInRankModel) return string.Empty;

        int _score = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int _hero = GameRunningData.m_pIns.CurHeroType;
        return "&season=" + Singleton<ClientRankLogic>.Instance.SeasonID
            + "&score=" + _score
            + "&hero=" + _hero
            + "&max_level=" + (GameRunningData.m_pIns.RoleLevelMax(_hero) ? 1 : 0)
            + "&decorate=" + Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_hero)
            + "&sign=" + ServerCommon.Md5Sum(_uid + _score + ServerControl.m_pIns.GetHashKey());
    }
}
