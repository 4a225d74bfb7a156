/// <summary>
/// The grand-prix rules: the revive limit of a run (from the season info) and its roads, which
/// start harder than a normal run's.
/// </summary>
public class RankConfigManager
{
    public int LimitReviveCount = 3;

    public RoadID RndRoadID(int _roadNum, RoadShapeType _shape)
    {
        RoadHardLevel _hard = _roadNum < 9 ? RoadHardLevel.ROAD_NORMAL : (_roadNum < 36 ? RoadHardLevel.ROAD_HARD : RoadHardLevel.ROAD_VERYHARD);
        return RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, _roadNum, _shape, _hard).m_ID;
    }
}
