using UnityEngine;

/// <summary>
/// A boss (its prefab carries this or a subclass such as BaldLogic, and is tagged Death so the
/// runner's weapons hit it). BossLogicManager brings it on and keeps it ahead of the runner; it
/// fights for FightTime seconds and then runs away, unless the runner's weapons bring its HP down
/// first.
/// </summary>
public class BossLogic : MonoBehaviour
{
    public enum BossStatus
    {
        Dismiss = 0,    // not on the road
        NormalAppear,   // fighting
        StartRunAway,
        Dead,
    }

    /// <summary>
    /// True from a boss's death until it is gone; the coin buff tip stays hidden meanwhile.
    /// </summary>
    public static bool bossDeadth = false;

    public int HP = 100;
    public float FightTime = 30.0f;
    /// <summary>
    /// Gold the run gets for killing the boss.
    /// </summary>
    public int DeadRewardGold = 100;
    public float DeadAnimTime = 1.5f;
    /// <summary>
    /// The game runs this slow while the boss dies.
    /// </summary>
    public float DeadTimeScale = 0.25f;
    public Animation Anim;

    public BossStatus BStatus { get; private set; }

    private int curHP;
    private float fightTimer;
    private float oriTimeScale = 1.0f;
    private bool timeScaleChanged = false;

    public void Appear()
    {
        BStatus = BossStatus.NormalAppear;
        curHP = HP;
        fightTimer = 0f;
        gameObject.SetActive(true);
        Anim.CrossFade("run");
        BossViewLogic.m_pIns.ShowHP(curHP, HP);
    }

    public bool CanBeAttack()
    {
        return BStatus == BossStatus.NormalAppear && curHP > 0;
    }

    public virtual void BeAttack(int _damage)
    {
        if (!CanBeAttack())
        {
            return;
        }
        ComputeDamage(_damage);
    }

    protected void ComputeDamage(int _damage)
    {
        curHP -= _damage;
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BOSS_BEATTACK, transform.position, Quaternion.identity);
        Destroy(effect, 1f);
        if (curHP <= 0)
        {
            die();
            return;
        }
        BossViewLogic.m_pIns.ShowHP(curHP, HP);
    }

    public void PlayAttackAnim()
    {
        Anim.CrossFade("attack");
    }

    public void ResetTimeScale()
    {
        if (timeScaleChanged)
        {
            timeScaleChanged = false;
            Time.timeScale = oriTimeScale;
        }
    }

    /// <summary>
    /// The runner came back to life: a boss still fighting shows its health again.
    /// </summary>
    public void Revive()
    {
        if (BStatus == BossStatus.NormalAppear)
        {
            BossViewLogic.m_pIns.ShowHP(curHP, HP);
        }
    }

    /// <summary>
    /// The boss ran far enough away and leaves the road.
    /// </summary>
    public void Dismiss()
    {
        BStatus = BossStatus.Dismiss;
        BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(false);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (BStatus != BossStatus.NormalAppear || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        fightTimer += Time.deltaTime;
        if (fightTimer >= FightTime)
        {
            BStatus = BossStatus.StartRunAway;
            BossViewLogic.m_pIns.HideHP();
            BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(true);
        }
    }

    private void die()
    {
        BStatus = BossStatus.Dead;
        bossDeadth = true;
        BossViewLogic.m_pIns.HideHP();
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DieEffectType, transform.position, Quaternion.identity);
        Destroy(effect, DeadAnimTime);
        effect = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DropDieRewardEffectType, transform.position, Quaternion.identity);
        Destroy(effect, DeadAnimTime);
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += DeadRewardGold;

        // Invoke runs on scaled time, so the death plays DeadAnimTime / DeadTimeScale real seconds.
        oriTimeScale = Time.timeScale;
        Time.timeScale = DeadTimeScale;
        timeScaleChanged = true;
        Anim.CrossFade("dead");
        Invoke("afterDie", DeadAnimTime);
    }

    private void afterDie()
    {
        ResetTimeScale();
        bossDeadth = false;
        gameObject.SetActive(false);
        BossLogicManager.m_pIns.BossFinish();
        MainPanelLogic.m_pIns.BossCoinBuffAnim(DeadRewardGold);
    }
}
