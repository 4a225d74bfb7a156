using System.Collections.Generic;

/// <summary>
/// One hero skill in the skill table: its description, in which "X" stands for the effect value,
/// and the effect value at each hero level.
/// </summary>
public class SkillUnit
{
    public SkillUnit(SkillType _skillType, string _skillDesc, IDictionary<int, float> _levelEVMap)
    {
        SType = _skillType;
        SkillDesc = _skillDesc;
        LevelEVMap = _levelEVMap;
    }

    public SkillType SType { get; private set; }
    public string SkillDesc { get; private set; }
    /// <summary> 等级 -> 效果值 </summary>
    public IDictionary<int, float> LevelEVMap { get; private set; }
}
