/*
 * Plays the current hero's look-back clip once on the role's animation. It is skipped while
 * RoleControl reports the plane animation flag, a continuous attack or a boss attack.
 */
using UnityEngine;

public class RoleLookBack : MonoBehaviour
{
    public Animation m_animation;
    private float m_lookBackAnimationSpeed = 1f;
    public CharacterState m_characterState = CharacterState.Running;

    public static RoleLookBack m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    private float m_animSpeedRatio = 1f;
    public void LookBack()
    {
        //如果机器人是地面异常回身，就不回头
        if (RoleControl.m_pIns.PlaneAnimFlag) { return; }
        //如果机器人是飞行、冲刺状态，就不回头
        if (RoleControl.m_pIns.IsContinueAttack || RoleControl.m_pIns.attackBoss) { return; }


        // Read again on every call, so it follows the model set by RoleLogic.LogicInfoInit, which
        // must have run first.
        m_animation = RoleLogic.m_pIns.m_CurrentAnimEvent.transform.animation;
        string lookName = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetLookBackAnimName();
        //* 端午临时转身动画（用于正面站着） *//
        m_animation[lookName].speed = m_lookBackAnimationSpeed * m_animSpeedRatio;
        m_animation[lookName].wrapMode = WrapMode.Once;
        m_animation.Play(lookName);
    }


    private void playRunAnim()
    {
        m_characterState = CharacterState.Running;
        // The run speed comes from RoleControl, scaled by the same ratio, and the clip loops.
        m_animation["run"].speed = RoleControl.m_pIns.m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
        m_animation.Play("run");
    }
}
