using GameLogicNew.RoleLogicNew;

/// <summary>
/// Hero property values by level. Every hero grows the same way: HP starts at 100 and gains 10 a
/// level; attack is a weapon multiplier that starts at 1 and gains 0.05 a level. Level 30 is the top
/// ("等级:30" in the full-level preview).
/// </summary>
public class RolePropertyManager
{
    public static RolePropertyManager m_pIns { get { return Singleton<RolePropertyManager>.Instance; } }

    /// <summary> 最高等级 </summary>
    public const int MAX_LEVEL = 30;

    private const float BASE_HP = 100f;
    private const float HP_PER_LEVEL = 10f;
    private const float BASE_ATTACK = 1f;
    private const float ATTACK_PER_LEVEL = 0.05f;

    public string GetRoleName(int _roleType)
    {
        return HeroManager.Instance.GetHeroInfo(_roleType).CurRoleName;
    }

    /// <summary>
    /// The property's value at a level, e.g. HP 290 at level 20.
    /// </summary>
    public float GetPropertyValue(RolePropertyType _type, int _level)
    {
        if (_type == RolePropertyType.HP)
        {
            return BASE_HP + HP_PER_LEVEL * (_level - 1);
        }
        return BASE_ATTACK + ATTACK_PER_LEVEL * (_level - 1);
    }
}
