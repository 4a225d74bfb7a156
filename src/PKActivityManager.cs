using System;
using LitJson;

/// <summary>
/// The PK season sent by the server ("pk_season": {SEASON_ID, START_DATE, FINISH_DATE}). The
/// season is active while the server time lies between its start and finish dates.
/// </summary>
public class PKActivityManager
{
    public class SeasonInfo
    {
        public int SeasonID;
        public DateTime StartTime = DateTime.MinValue;
        public DateTime FinishTime = DateTime.MinValue;
    }

    /// <summary>
    /// Season 0 with no dates until the server has answered, so the PK activity counts as off.
    /// </summary>
    public SeasonInfo CurSeasonInfo { get; private set; }

    public PKActivityManager()
    {
        CurSeasonInfo = new SeasonInfo();
    }

    public void Init(JsonData _seasonJson)
    {
        SeasonInfo _info = new SeasonInfo();
        _info.SeasonID = int.Parse(_seasonJson["SEASON_ID"].ToString());
        _info.StartTime = DateTime.Parse(_seasonJson["START_DATE"].ToString());
        _info.FinishTime = DateTime.Parse(_seasonJson["FINISH_DATE"].ToString());
        CurSeasonInfo = _info;
    }

    public bool IsActive()
    {
        DateTime _now = Singleton<ServerTimeManager>.Instance.CurTime;
        return CurSeasonInfo.StartTime <= _now && _now < CurSeasonInfo.FinishTime;
    }
}
