/*
 * Abstract description of a hero. Subclasses set its type, animation speed factor, default weapon,
 * plane seat position, icon sprite and chip type name, and supply the names of its sound effects
 * and of its jump and look-back animations.
 */
using UnityEngine;

public abstract class HeroBase
{
    /// <summary>
    /// 角色类型
    /// </summary>
    public int HType { get; protected set; }
    /// <summary>
    /// 动画动作系数
    /// </summary>
    public float AnimSpeed { get; protected set; }
    /// <summary>
    /// 默认武器类型
    /// </summary>
    public WeaponType WType { get; protected set; }
    /// <summary>
    /// 玩家在飞机中的位置
    /// </summary>
    public Vector3 PlanePos { get; protected set; }
    /// <summary>
    /// 角色头像的精灵名称
    /// </summary>
    public string NameIcon { get; protected set; }
    /// <summary>
    /// 角色芯片类型名（如神秘芯片）
    /// </summary>
    public string ChipTypeName { get; protected set; }

    public abstract string GetBeAttackSoundName();

    public abstract string GetJumpSoundName();

    public abstract string GetCheerSoundName();

    public abstract string GetAppearSoundName();

    public abstract string GetSelectedSoundName();

    public abstract string GetJumpAnimName();

    public abstract string GetLookBackAnimName();
}
