/*
 * Forwards role actions (being attacked, death, fever, items) to RoleRunLogic.m_pIns. It keeps
 * only the attack index and the current role transform and animation event. LogicInfoInit must run
 * before GetAttackAnim, because the attack name depends on the index that LogicInfoInit stores.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour
{
    //* 动画相关 *//
    private int m_Attack;           //* 攻击方式
    [HideInInspector]
    public Transform m_CurrentRolePosTransform;
    [HideInInspector]
    public RoleAnimEvent m_CurrentAnimEvent;
    //* 动画相关 *//

    public static RoleLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 初始化机器人的一些数据
    /// </summary>
    public void LogicInfoInit()
    {
        // RoleRunLogic fills both fields through ref and returns the attack index; RoleLookBack
        // later reads m_CurrentAnimEvent from here.
        m_Attack = RoleRunLogic.m_pIns.LogicInfoInit(ref m_CurrentRolePosTransform, ref m_CurrentAnimEvent);
    }

    /// <summary>
    /// 获得想能量槽
    /// </summary>
    public void AddFever()
    {
        RoleRunLogic.m_pIns.AddFever();
    }

    public void SetFeverValue(int num)
    {
        // Writes the value straight into RoleRunLogic's statistics, while AddFever goes through
        // RoleRunLogic.AddFever.
        RoleRunLogic.m_pIns.CurStatisticsInfo.SetFever(num);
    }

    /// <summary>
    /// 角色逻辑入口 func
    /// </summary>
    /// <param name="inDeathType"></param>
    /// <param name="_hitHP"></param>
    public void BeAttack(DEATH_TYPE inDeathType, int _hitHP = 1)
    {
        // _hitHP defaults to 1 when only the death type is given.
        RoleRunLogic.m_pIns.BeAttack(inDeathType, _hitHP);
    }

    /// <summary>
    /// 进入死亡状态
    /// </summary>
    public void EnterDeath()
    {
        RoleRunLogic.m_pIns.EnterDeath();
    }

    /// <summary>
    /// 获取攻击动画名字
    /// </summary>
    /// <returns></returns>
    public string GetAttackAnim()
    {
        return RoleRunLogic.m_pIns.GetAttackAnimName(m_Attack);
    }

    public void AddItem(int type)
    {
        RoleRunLogic.m_pIns.AddItem(type);
    }

    public bool BeCanCreateItem(int roadID)
    {
        return RoleRunLogic.m_pIns.BeCanCreateItem(roadID);
    }
}
