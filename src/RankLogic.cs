/// <summary>
/// The local ladder of RankPanelLogic: the player's place among RankInfo.RankConfigLst by best
/// score (BestRank), the place last shown (LastRank) and the hero of the best run (BestRole), kept
/// in the local save. A rise pays the award of each rival passed.
/// </summary>
public class RankLogic
{
    public static RankLogic m_pIns { get { return Singleton<RankLogic>.Instance; } }

    /// <summary>
    /// Set when the last run lifted the player, so the ladder is shown before a new run.
    /// </summary>
    public bool ForceSeeRank { get; set; }

    public int BestRank
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankBestRank", RankInfo.RankConfigLst.Count + 1); }
        private set { LocalInfoLogic.m_pIns.SetInt("RankBestRank", value); }
    }

    public int LastRank
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankLastRank", RankInfo.RankConfigLst.Count + 1); }
        set { LocalInfoLogic.m_pIns.SetInt("RankLastRank", value); }
    }

    public int BestRole
    {
        get { return LocalInfoLogic.m_pIns.GetInt("RankBestRole", GameLogicNew.RoleLogicNew.HeroType.BHSon); }
        set { LocalInfoLogic.m_pIns.SetInt("RankBestRole", value); }
    }

    /// <summary>
    /// Places the player by the better of the best score and this run's score (the best is
    /// settled only after this runs) and asks for the ladder when the place rose.
    /// </summary>
    public void WhetherRankingRise()
    {
        int _score = System.Math.Max(GameRunningData.m_pIns.SingleStatisticsInfo.Score, RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
        int _rank = 1;
        foreach (RankInfo _info in RankInfo.RankConfigLst)
        {
            if (_info.Score > _score) _rank++;
        }
        if (_rank < BestRank)
        {
            BestRank = _rank;
        }
        ForceSeeRank = BestRank < LastRank;
    }

    /// <summary>
    /// Pays the award of every rival passed between LastRank and BestRank.
    /// </summary>
    public void AcceptRankRiseAward()
    {
        for (int i = LastRank; i > BestRank; i--)
        {
            RankAward _award = RankInfo.RankConfigLst[i - 2].Award;
            GameRunningData.m_pIns.UpdateGold(_award.Coin);
            GameRunningData.m_pIns.UpdateGem(_award.Gem);
            if (_award.ChipObj != null)
            {
                GameRunningData.m_pIns.AcceptReward(_award.ChipObj);
            }
        }
    }
}
