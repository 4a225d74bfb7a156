/// <summary>
/// Ids of the roads in Resources/CSV/RoadIndex; each road's spawn rows are in CSV/Road/Road_&lt;id&gt;.
/// Below 10001 a road can be picked at random by shape and hard level (plane roads only by
/// RoadInfoManager.GetRandomRoad4Plane, through their name prefix); from 10001 on it is only
/// asked for by id, as the tutorial does.
/// </summary>
public enum RoadID
{
    RoadID_None = 0,

    // 铁墙路 ROAD_WALL: SIMPLE 1 and 2, NORMAL 3, HARD 4, VERYHARD 5
    RoadID_1 = 1,
    RoadID_2,
    RoadID_3,
    RoadID_4,
    RoadID_5,
    // 雪地 ROAD_SNOW: SIMPLE to VERYHARD
    RoadID_6,
    RoadID_7,
    RoadID_8,
    RoadID_9,
    // ROAD_WALL_TO_SNOW: SIMPLE to VERYHARD
    RoadID_10,
    RoadID_11,
    RoadID_12,
    RoadID_13,
    // ROAD_SNOW_TO_WALL: SIMPLE to VERYHARD
    RoadID_14,
    RoadID_15,
    RoadID_16,
    RoadID_17,

    // 飞机跑道 ROAD_PLANE
    RoadID_Plane_1 = 901,

    // 引导关卡: the tutorial roads in order, then the two roads of the boss tutorial
    RoadID_Tutorial_1 = 10001,
    RoadID_Tutorial_2,
    RoadID_Tutorial_3,
    RoadID_Tutorial_4,
    RoadID_Tutorial_25 = 10025,
    RoadID_Tutorial_28 = 10028,
}
