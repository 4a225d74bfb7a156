using UnityEngine;

/// <summary>
/// A ring-road piece (环城公路机关) placed on a road.
/// </summary>
public class RoadCurveInfo
{
    public RoadCurveType RoadCurveType;
    public Vector3 Pos;

    public RoadCurveInfo(RoadCurveType _type, Vector3 _pos)
    {
        RoadCurveType = _type;
        Pos = _pos;
    }
}
