using UnityEngine;

/// <summary>
/// An obstacle placed on a road; CurAnimType is the swing direction of a door or seesaw.
/// </summary>
public class ObstacleInfo
{
    public ObstacleType ObstacleType;
    public Vector3 Pos;
    public AnimType CurAnimType;

    public ObstacleInfo(ObstacleType _type, Vector3 _pos, AnimType _animType = AnimType.None)
    {
        ObstacleType = _type;
        Pos = _pos;
        CurAnimType = _animType;
    }
}
