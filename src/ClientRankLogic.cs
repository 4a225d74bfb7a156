using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The grand-prix season and its lists from the server: the season's dates (BInActivity while the
/// server time is inside them), the last season's final list, the current list and the player's
/// own place.
/// </summary>
public class ClientRankLogic
{
    public int SeasonID { get; private set; }
    public string SeasonName { get; private set; }
    public DateTime StartTime { get; private set; }
    public DateTime EndTime { get; private set; }
    public bool BInActivity { get; private set; }

    public IList<RankItem> CurRankLst { get; private set; }
    public IList<RankItem> LastRankLst { get; private set; }
    /// <summary>
    /// The player's place; null while unranked.
    /// </summary>
    public RankItem MyRank { get; private set; }
    /// <summary>
    /// The place before the last grand-prix run (0: unranked); RankRise when that run improved it.
    /// </summary>
    public int PreRank { get; private set; }
    public bool RankRise { get; set; }

    private bool hasSeason = false;

    public ClientRankLogic()
    {
        CurRankLst = new List<RankItem>();
        LastRankLst = new List<RankItem>();
    }

    /// <summary>
    /// Season reply: {season_id, season_name, start_time, end_time, revive_limit, last_rank_list,
    /// my_rank}.
    /// </summary>
    public void Init(JsonData _json)
    {
        SeasonID = int.Parse(_json["season_id"].ToString());
        SeasonName = _json["season_name"].ToString();
        StartTime = DateTime.Parse(_json["start_time"].ToString());
        EndTime = DateTime.Parse(_json["end_time"].ToString());
        Singleton<RankConfigManager>.Instance.LimitReviveCount = int.Parse(_json["revive_limit"].ToString());
        LastRankLst = ItemManager<RankItem>.Parse(_json["last_rank_list"]);
        MyRank = parseMy(_json["my_rank"]);
        hasSeason = true;
        CallUpdate();
    }

    public void CallUpdate()
    {
        if (!hasSeason) return;

        DateTime _now = Singleton<ServerTimeManager>.Instance.CurTime;
        BInActivity = _now >= StartTime && _now < EndTime;
    }

    /// <summary>
    /// List reply: {rank_list, my_rank}. _afterGame: the reply follows a grand-prix run.
    /// </summary>
    public void UpdateCurRankLst(JsonData _json, bool _afterGame)
    {
        int _lastRank = MyRank == null ? 0 : MyRank.Rank;
        CurRankLst = ItemManager<RankItem>.Parse(_json["rank_list"]);
        MyRank = parseMy(_json["my_rank"]);
        PreRank = _lastRank;
        RankRise = _afterGame && MyRank != null && (_lastRank == 0 || MyRank.Rank < _lastRank);
    }

    private RankItem parseMy(JsonData _json)
    {
        if (!_json.IsObject) return null;

        RankItem _item = new RankItem();
        _item.Init(_json);
        return _item;
    }
}
