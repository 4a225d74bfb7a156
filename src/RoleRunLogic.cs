using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.ItemLogic;

/// <summary>
/// The running hero's logic: its model, skill, properties and the statistics of the run (HP, gold,
/// length, score...), the items and their timed effects, voices, damage, death and revive. It
/// drives RoleControl's movement each frame while the main panel is up. Sits on the RoleLogic
/// object, whose children are the hero models.
/// </summary>
public class RoleRunLogic : MonoBehaviour
{
    public static RoleRunLogic m_pIns = null;

    /// <summary>
    /// Voice prefixes by hero id - 1; SoundPlayerController keeps one AudioSource for each.
    /// </summary>
    public static readonly string[] HeroTypeNameArr =
    {
        "BigHead_", "Dad_", "Mum_", "Sugar_", "XiaoMing_", "MeiXian_", "IronFaceMan_", "Panda_"
    };

    /// <summary> 巨人状态变化 </summary>
    public static Action<bool> OnTitanStateChange;
    /// <summary> 被闪电击中状态变化 </summary>
    public static Action<bool> OnLightningStateChange;

    #region 参数
    /// <summary> 分数：每米、每个金币、每个怪物 </summary>
    private const int LENGTH_SCORE = 1;
    private const int GOLD_SCORE = 5;
    private const int MONSTER_SCORE = 50;
    /// <summary> 道具效果值按此折算为体力（与撞击伤害的基数相同） </summary>
    private const int HP_UNIT = 10;
    /// <summary> 距离提示间隔（米） </summary>
    private const int DISTANCE_TIP_STEP = 1000;
    /// <summary> 两次道具之间至少相隔的路段数 </summary>
    private const int ITEM_ROAD_SPACE = 3;
    /// <summary> 攻击动画数（attack1, attack2） </summary>
    private const int ATTACK_ANIM_COUNT = 2;
    private const int FEVER_STEP = 10;
    private const float DASH_SPEED = 1f;
    private const float INVINCIBLE_TIME = 2f;
    private const float JUMP_SHOE_HEIGHT = 5f;
    /// <summary> 纸飞机爬升时间 </summary>
    private const float PLANE_CLIMB_TIME = 1f;
    /// <summary> 妈妈的技能：每跑这么多米回一次血 </summary>
    private const int HEAL_SKILL_LENGTH = 500;
    #endregion

    public CurStatistics CurStatisticsInfo { get; private set; }
    public SkillNew CurSkill { get; private set; }
    /// <summary> 本局英雄各属性的值（按当前等级） </summary>
    public IDictionary<RolePropertyType, float> CurHeroPropertyLevelMap { get; private set; }
    public ModelLogic ModelLogicObj { get; private set; }

    public bool BeInvincible { get; private set; }
    /// <summary> 开局冲刺道具：死亡时再冲刺一次代替死亡 </summary>
    public bool IBDash { get; set; }
    /// <summary> 开局纸飞机飞行中 </summary>
    public bool IBPaperPlane { get; set; }
    /// <summary> 巨人状态被强制结束（不播放缩小过程） </summary>
    public bool IsResetTitan { get; private set; }

    private bool beInShield = false;
    private GameObject shieldEffect;
    /// <summary>
    /// A shield takes one hit; taking it off also ends the shield's progress on the main panel.
    /// </summary>
    public bool BeInShield
    {
        get { return beInShield; }
        set
        {
            beInShield = value;
            if (!beInShield)
            {
                shieldTimer = 0f;
                if (shieldEffect != null)
                {
                    Destroy(shieldEffect);
                }
                MainPanelLogic.m_pIns.ResetShieldProgress();
            }
        }
    }

    private float dashTimer;
    private float shieldTimer;
    private float magnetTimer;
    private float jumpTimer;
    private float invincibleTimer;

    private int bonusScore;
    private int lastScore;
    private int lastLength;
    private int lastDistanceTip;
    private int lastItemRoadID = -ITEM_ROAD_SPACE;
    private int lastHealStep;

    private GameObject lightningEffect;
    private GameObject lightningAfterEffect;

    void Awake()
    {
        m_pIns = this;
        CurStatisticsInfo = new CurStatistics(0);
        CurHeroPropertyLevelMap = new Dictionary<RolePropertyType, float>();
    }

    void Start()
    {
        ModelLogicObj = new ModelLogic(RoleLogic.m_pIns.transform);
    }

    /// <summary>
    /// Keeps the model on the current hero, moves the runner on the main panel, and counts down
    /// the item effects while the game runs.
    /// </summary>
    void Update()
    {
        ModelLogicObj.SyncCurHero();
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL)
        {
            return;
        }
        RoleControl.m_pIns.CallUpdate();
        ChestMonsterLogicManager.m_pIns.CallUpdate();
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        updateEffects(Time.deltaTime);
    }

    #region 开局
    /// <summary>
    /// A new run of the current hero: its properties at their levels, a full HP bar, its skill,
    /// and fresh statistics bound to the main, finish and runner views.
    /// </summary>
    public void GameStart(bool _useBeginItem)
    {
        ModelLogicObj.SyncCurHero();
        int _heroType = GameRunningData.m_pIns.CurHeroType;
        HeroInfoBase _heroInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType];
        int _level = _heroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);

        CurHeroPropertyLevelMap = new Dictionary<RolePropertyType, float>();
        foreach (RolePropertyType _type in Enum.GetValues(typeof(RolePropertyType)))
        {
            CurHeroPropertyLevelMap.Add(_type, RolePropertyManager.m_pIns.GetPropertyValue(_type,
                _heroInfo.RoleRunningInfoObj.GetPropertyCurLevel(_type)));
        }
        CurSkill = SkillManager.m_pIns.CreateSkill(_heroInfo.RoleConfigInfoObj.SType, _level);
        RoleControl.m_pIns.InitPassLogic();

        clearEffects();
        IBDash = false;
        IBPaperPlane = false;
        bonusScore = 0;
        lastScore = 0;
        lastLength = 0;
        lastDistanceTip = 0;
        lastItemRoadID = -ITEM_ROAD_SPACE;
        lastHealStep = 0;

        int _maxHP = (int)CurHeroPropertyLevelMap[RolePropertyType.HP];
        CurStatisticsInfo = new CurStatistics(_maxHP);
        MainPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurStatisticsInfo);
        FinishPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurStatisticsInfo);
        RoleControl.m_pIns.BindCurStatisticsInfoShow(CurStatisticsInfo);
        CurStatisticsInfo.OnLengthChangeEvent += onLengthChange;

        // Announces the starting values so every bound label shows them.
        MainPanelLogic.m_pIns.Init();
        CurStatisticsInfo.MaxHP = _maxHP;
        CurStatisticsInfo.ComputeHP(0);
        CurStatisticsInfo.Gold = 0;
        CurStatisticsInfo.Gem = 0;
        CurStatisticsInfo.MonsterKill = 0;
        CurStatisticsInfo.ReviveCount = 0;
        CurStatisticsInfo.Score = 0;
        ScoreMultipleLogic.m_pIns.ResetMultiply();
    }

    /// <summary>
    /// The run really starts: with begin items allowed, one of each begin item the player holds
    /// is spent (plane, dash, more HP).
    /// </summary>
    public void GameRealStart(bool _useBeginItem)
    {
        if (!_useBeginItem)
        {
            return;
        }
        UseItem(ItemType.IBPlane);
        if (UseItem(ItemType.IBDash))
        {
            IBDash = true;
        }
        UseItem(ItemType.IBMoreHP);
    }

    /// <summary>
    /// 初始化机器人的一些数据: the current model's transform and anim events, and the number of
    /// attack clips to choose from.
    /// </summary>
    public int LogicInfoInit(ref Transform _rolePosTrans, ref RoleAnimEvent _animEvent)
    {
        GameObject _model = ModelLogicObj.CurrentModel;
        _rolePosTrans = _model.transform;
        _animEvent = _model.GetComponent<RoleAnimEvent>();
        return ATTACK_ANIM_COUNT;
    }

    public string GetAttackAnimName(int _attackAnimCount)
    {
        return "attack" + UnityEngine.Random.Range(1, _attackAnimCount + 1);
    }
    #endregion

    #region 统计与分数
    /// <summary>
    /// Score = metres + gold * 5 + monsters * 50 + bonus. _deltaScore is added to the bonus, and so
    /// is anything others added to the score since the last call (e.g. a chest monster's score).
    /// </summary>
    public void UpdateScore(int _deltaScore)
    {
        bonusScore += CurStatisticsInfo.Score - lastScore + _deltaScore;
        lastScore = (int)CurStatisticsInfo.Length * LENGTH_SCORE + CurStatisticsInfo.Gold * GOLD_SCORE
            + CurStatisticsInfo.MonsterKill * MONSTER_SCORE + bonusScore;
        CurStatisticsInfo.Score = lastScore;
    }

    /// <summary>
    /// Each new whole metre fills the score multiple's bar; the HealHP skill heals every
    /// HEAL_SKILL_LENGTH metres.
    /// </summary>
    private void onLengthChange(int _length)
    {
        if (_length <= lastLength)
        {
            return;
        }
        ScoreMultipleLogic.m_pIns.AddProgress(_length - lastLength);
        lastLength = _length;

        if (CurSkill.CurSkillType == SkillType.HealHP && _length / HEAL_SKILL_LENGTH > lastHealStep)
        {
            lastHealStep = _length / HEAL_SKILL_LENGTH;
            HealHP((int)CurSkill.EffectValue);
        }
    }

    /// <summary>
    /// The milestone just passed (every DISTANCE_TIP_STEP metres), once; -1 otherwise.
    /// </summary>
    public int ProcDistanceTip(int _curLength)
    {
        int _milestone = _curLength / DISTANCE_TIP_STEP * DISTANCE_TIP_STEP;
        if (_milestone > lastDistanceTip)
        {
            lastDistanceTip = _milestone;
            return _milestone;
        }
        return -1;
    }

    public void AddFever()
    {
        CurStatisticsInfo.SetFever(CurStatisticsInfo.Fever + FEVER_STEP);
    }

    /// <summary>
    /// Settles the run for the finish panel: the multiplied score with the skill and magic box
    /// buffs, then the panel's results.
    /// </summary>
    public void UpdateCurStatisticsInfo()
    {
        float _skillScoreBuff = 0f;
        float _skillCoinBuff = 0f;
        if (CurSkill.CurSkillType == SkillType.ScoreBuff || CurSkill.CurSkillType == SkillType.ScoreBuff2)
        {
            _skillScoreBuff = CurSkill.EffectValue * .01f;
        }
        else if (CurSkill.CurSkillType == SkillType.CoinBuff)
        {
            _skillCoinBuff = CurSkill.EffectValue * .01f;
        }

        int _activeMB = MagicBoxManager.m_pIns.MBRunningData.CurActiveMB;
        float _mbScoreBuff = _activeMB == (int)MagicBoxType.MBScore ? MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBScore) : 0f;
        float _mbCoinBuff = _activeMB == (int)MagicBoxType.MBCoin ? MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBCoin) : 0f;

        int _score = CurStatisticsInfo.Score + MainPanelLogic.m_pIns.SumDeltaScore;
        FinishPanelLogic.m_pIns.SetEachScoreBuffValue(_skillScoreBuff, 0f, 0f, _mbScoreBuff, 0f);
        FinishPanelLogic.m_pIns.SetEachCoinBuffValue(_skillCoinBuff, 0f, 0f, _mbCoinBuff);
        FinishPanelLogic.m_pIns.SetTotalScore((int)(_score * (1f + _skillScoreBuff + _mbScoreBuff)));
        FinishPanelLogic.m_pIns.ShowNewRecord();
    }
    #endregion

    #region 体力、死亡与复活
    /// <summary>
    /// Takes the hit off the HP (less the magic box's damage cut) and enters death at 0.
    /// </summary>
    public void BeAttack(DEATH_TYPE _deathType, int _hitHP)
    {
        if (RoleControl.m_pIns.m_bDead)
        {
            return;
        }
        int _damage = _hitHP;
        if (MagicBoxManager.m_pIns.MBRunningData.CurActiveMB == (int)MagicBoxType.MBHurt)
        {
            _damage = (int)(_hitHP * (1f - MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBHurt)));
        }
        CurStatisticsInfo.ComputeHP(-_damage);
        PlayHeroSound("Hurt");
        if (CurStatisticsInfo.GetHP() <= 0)
        {
            RoleControl.m_pIns.enterDeath(_deathType);
        }
    }

    public bool WhetherDeath(int _damage)
    {
        return CurStatisticsInfo.GetHP() <= _damage;
    }

    public bool IsMaxHP()
    {
        return CurStatisticsInfo.GetHP() >= CurStatisticsInfo.MaxHP;
    }

    public void HealHP(int _hp)
    {
        CurStatisticsInfo.ComputeHP(_hp);
        attachEffect(EFFECT_TYPE.EFFECT_HEALHP, 1f);
    }

    /// <summary>
    /// The hero's side of a real death: every item effect ends.
    /// </summary>
    public void EnterDeath()
    {
        clearEffects();
    }

    /// <summary>
    /// Back with _rate of the full HP (at least 1), and briefly invincible.
    /// </summary>
    public void Revive(float _rate)
    {
        int _hp = Math.Max(1, (int)(CurStatisticsInfo.MaxHP * _rate));
        CurStatisticsInfo.ComputeHP(_hp - CurStatisticsInfo.GetHP());
        UseInvincibleState();
    }

    public void SkillReviveEff()
    {
        attachEffect(EFFECT_TYPE.EFFECT_REVIVE, 2f);
    }

    public void UseInvincibleState()
    {
        BeInvincible = true;
        invincibleTimer = INVINCIBLE_TIME;
    }
    #endregion

    #region 道具
    /// <summary>
    /// Spends one of the player's items and puts its effect on; false when none is left.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        if (!ItemClassManager.m_pIns.UseItem(_itemType))
        {
            return false;
        }
        AddItem(_itemType);
        return true;
    }

    /// <summary>
    /// Puts an item's effect on the hero, at the item's current level: times in seconds, HP in
    /// HP_UNITs.
    /// </summary>
    public void AddItem(int _itemType)
    {
        float _effectValue = ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[_itemType][ItemClassManager.m_pIns.GetCurLevel(_itemType)].EffectValue;
        switch (_itemType)
        {
            case ItemType.IBDash:
            case ItemType.IPDash:
            case ItemType.ICPDash:
                startDash(_effectValue);
                break;
            case ItemType.IPShield:
                BeInShield = true;
                shieldTimer = _effectValue;
                if (shieldEffect == null)
                {
                    shieldEffect = attachEffect(EFFECT_TYPE.EFFECT_SHIELD, 0f);
                }
                break;
            case ItemType.IPHealHP:
            case ItemType.ICPHealHP:
                HealHP((int)(_effectValue * HP_UNIT));
                break;
            case ItemType.IBMoreHP:
                int _moreHP = (int)(_effectValue * HP_UNIT);
                CurStatisticsInfo.MaxHP += _moreHP;
                CurStatisticsInfo.ComputeHP(_moreHP);
                MainPanelLogic.m_pIns.ShowLoveEncourage(_moreHP / (float)CurStatisticsInfo.MaxHP);
                break;
            case ItemType.ICPMagnet:
                SetEnableSorbCoin(true);
                magnetTimer = _effectValue;
                break;
            case ItemType.ICPJump:
                if (jumpTimer <= 0f)
                {
                    RoleControl.m_pIns.ActiveJumpItem(JUMP_SHOE_HEIGHT);
                }
                jumpTimer = _effectValue;
                break;
            case ItemType.IBPlane:
                IBPaperPlane = true;
                startPlane(SceneBuilder.m_pIns.CreateBeginPlaneRoad(), _effectValue);
                break;
            case ItemType.ICPPlane:
                startPlane(SceneBuilder.m_pIns.CreatePlaneRoad(), _effectValue);
                break;
            default:
                MyDebug.LogError("Item has no effect on the hero: " + ItemType.GetNameByType(_itemType));
                break;
        }
    }

    /// <summary>
    /// One item at most every ITEM_ROAD_SPACE roads.
    /// </summary>
    public bool BeCanCreateItem(int _roadID)
    {
        if (_roadID - lastItemRoadID < ITEM_ROAD_SPACE)
        {
            return false;
        }
        lastItemRoadID = _roadID;
        return true;
    }

    /// <summary>
    /// The coin magnet is the runner's sphere trigger.
    /// </summary>
    public void SetEnableSorbCoin(bool _enable)
    {
        RoleControl.m_pIns.m_SpCollider.enabled = _enable;
        if (!_enable)
        {
            magnetTimer = 0f;
        }
    }

    private void startDash(float _time)
    {
        if (dashTimer <= 0f)
        {
            RoleControl.m_pIns.m_bDash = true;
            SpeedManager.m_pIns.ChangeSpeed(DASH_SPEED);
            RoleControl.m_pIns.ShowAcceEff();
        }
        dashTimer = Math.Max(dashTimer, _time);
    }

    private void stopDash()
    {
        dashTimer = 0f;
        RoleControl.m_pIns.m_bDash = false;
        SpeedManager.m_pIns.ChangeSpeed(-DASH_SPEED);
        RoleControl.m_pIns.HideAcceEff();
    }

    /// <summary>
    /// Climbs to the plane road and lands after _flyTime seconds aloft.
    /// </summary>
    private void startPlane(Vector3 _planeRoadPos, float _flyTime)
    {
        FlyControl.m_pIns.FlyUpToPos(_planeRoadPos, PLANE_CLIMB_TIME);
        FlyControl.m_pIns.SetConditionFlyTime(_flyTime);
    }

    /// <summary>
    /// Counts the timed effects down and takes each off when its time is up; a dash ends with a
    /// moment of invincibility.
    /// </summary>
    private void updateEffects(float _deltaTime)
    {
        if (dashTimer > 0f)
        {
            dashTimer -= _deltaTime;
            if (dashTimer <= 0f)
            {
                stopDash();
                UseInvincibleState();
            }
        }
        if (beInShield)
        {
            shieldTimer -= _deltaTime;
            if (shieldTimer <= 0f)
            {
                BeInShield = false;
            }
        }
        if (magnetTimer > 0f)
        {
            magnetTimer -= _deltaTime;
            if (magnetTimer <= 0f && !MainPanelLogic.m_pIns.SuperReviveFlag)
            {
                SetEnableSorbCoin(false);
            }
        }
        if (jumpTimer > 0f)
        {
            jumpTimer -= _deltaTime;
            if (jumpTimer <= 0f)
            {
                RoleControl.m_pIns.RestoreJump();
            }
        }
        if (BeInvincible)
        {
            invincibleTimer -= _deltaTime;
            if (invincibleTimer <= 0f)
            {
                BeInvincible = false;
            }
        }
    }

    private void clearEffects()
    {
        if (dashTimer > 0f)
        {
            stopDash();
        }
        if (beInShield)
        {
            BeInShield = false;
        }
        if (jumpTimer > 0f)
        {
            jumpTimer = 0f;
            RoleControl.m_pIns.RestoreJump();
        }
        SetEnableSorbCoin(false);
        BeInvincible = false;
        invincibleTimer = 0f;
    }
    #endregion

    #region 声音与特效
    public void PlayHeroSound(string _soundName)
    {
        PlaySpecifyHeroSound(GameRunningData.m_pIns.CurHeroType, _soundName);
    }

    public void PlaySpecifyHeroSound(int _roleType, string _soundName)
    {
        SoundPlayerController.m_pIns.PlaySoundByName(HeroTypeNameArr[_roleType - 1], _soundName);
    }

    public void ShowLightningEffect()
    {
        lightningEffect = attachEffect(EFFECT_TYPE.EFFECT_LIGHTBEFORE, 0f);
    }

    public void ShowLightningEffectAfter()
    {
        lightningAfterEffect = attachEffect(EFFECT_TYPE.EFFECT_LIGHTAFTER, 0f);
    }

    public void ResetLightningEffect()
    {
        if (lightningEffect != null)
        {
            Destroy(lightningEffect);
        }
    }

    public void ResetLightningEffectAfter()
    {
        if (lightningAfterEffect != null)
        {
            Destroy(lightningAfterEffect);
        }
    }

    /// <summary>
    /// An effect on the runner, destroyed after _lifeTime seconds (kept when 0).
    /// </summary>
    private GameObject attachEffect(EFFECT_TYPE _effectType, float _lifeTime)
    {
        GameObject _effect = EffectFactory.m_pInstance.CreateEffect(_effectType);
        _effect.transform.parent = RoleControl.m_pIns.transform;
        _effect.transform.localPosition = Vector3.zero;
        if (_lifeTime > 0f)
        {
            Destroy(_effect, _lifeTime);
        }
        return _effect;
    }
    #endregion
}
