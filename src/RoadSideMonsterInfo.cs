using UnityEngine;

/// <summary>
/// A roadside monster placed on a road, with the way it moves.
/// </summary>
public class RoadSideMonsterInfo
{
    public RoadSideMonsterType RoadSideMonsterType;
    public Vector3 Pos;
    public MonsterAIType AIType;

    public RoadSideMonsterInfo(RoadSideMonsterType _type, Vector3 _pos, MonsterAIType _aiType)
    {
        RoadSideMonsterType = _type;
        Pos = _pos;
        AIType = _aiType;
    }
}
