/// <summary>
/// A hero's skill during one run (RoleRunLogic.CurSkill). The buff skills are read at the end of
/// the run; the pass-by skill (SkillType.SkillNew) is spent each time the hero slips past an
/// obstacle and scores its effect value.
/// </summary>
public class SkillNew
{
    public SkillNew(SkillType _skillType, float _effectValue)
    {
        CurSkillType = _skillType;
        EffectValue = _effectValue;
    }

    public SkillType CurSkillType { get; private set; }
    /// <summary> 当前等级的效果值 </summary>
    public float EffectValue { get; private set; }

    public virtual void UseSkill()
    {
        RoleRunLogic.m_pIns.UpdateScore((int)EffectValue);
    }
}
