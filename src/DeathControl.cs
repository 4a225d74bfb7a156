/// <summary>
/// What runs with the hero: the lane of the boss running ahead (the hero swings at it when they
/// share a lane), and whether the hero has just turned so the chasers turn with it.
/// </summary>
public class DeathControl
{
    private DeathControl()
    {
    }

    #region 单列模式
    private static DeathControl _pIns = null;
    public static DeathControl m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new DeathControl();
            }
            return _pIns;
        }
    }
    #endregion

    /// <summary> 角色刚转弯，追赶者需同步转向 </summary>
    public bool m_HeroSyncDeathTurning = false;

    /// <summary>
    /// The lane nearest the boss's x (lanes at -2, 0 and 2); the middle one when there is no boss.
    /// </summary>
    public ROW_TYPE CurRunWay
    {
        get
        {
            if (BossLogicManager.m_pIns.CurBossLogic == null)
            {
                return ROW_TYPE.MIDDLE;
            }
            float _x = BossLogicManager.m_pIns.CurBossLogic.transform.position.x;
            if (_x < -1f)
            {
                return ROW_TYPE.LEFT;
            }
            if (_x > 1f)
            {
                return ROW_TYPE.RIGHT;
            }
            return ROW_TYPE.MIDDLE;
        }
    }

    public void Reset()
    {
        m_HeroSyncDeathTurning = false;
    }
}
