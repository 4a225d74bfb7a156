using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The game's data hub, a component of the "game" scene: currency, heroes, collections, records
/// and settings, loaded from the local save in Awake and saved on every change. Its Start binds
/// the panels that show the currency and brings in the first panel (UILogic.Init).
/// PGIAPManager reads m_bIsUnityVer in its own Awake, so this object must wake before it.
/// </summary>
public class GameRunningData : MonoBehaviour
{
    public static GameRunningData m_pIns = null;

    #region 渠道标记（在场景中设置）
    /// <summary> Running in the editor: the channel plug-in answers fixed values. </summary>
    public bool m_bIsUnityVer;
    public bool m_bIsAloneEgame;
    public bool m_bIsBaiduChannel;
    public bool m_bIsKugouChannel;
    #endregion

    #region 运行标记
    public bool m_bIsActivityAwared;
    public bool m_BIsAnswerRound;
    public bool m_bIsTutorialUpgrade;
    #endregion

    /// <summary>
    /// Suit effects named by the suit number that carries them.
    /// </summary>
    public enum SuitEffectType
    {
        PK = 2,
    }

    // Suit 2 of these heroes heals one HP every few metres, or revives once per run
    // (ExchangeClothSuccessTip.ConfigMap).
    private static readonly int[] healHPSuitHeroArr = { HeroType.BHSon, HeroType.BHFather, HeroType.Sugar };
    private static readonly int[] reviveSuitHeroArr = { HeroType.BHMother, HeroType.MeiXian };

    private static readonly int[] heroTypeArr = { HeroType.BHSon, HeroType.BHFather, HeroType.BHMother, HeroType.Sugar,
        HeroType.XiaoMing, HeroType.MeiXian, HeroType.IronFaceMan, HeroType.Panada };

    /// <summary> 角色升一级所需金币 = 当前等级 × 此值 </summary>
    private const int HERO_UPGRADE_GOLD = 500;

    #region 数据
    public IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap { get; private set; }
    public Dictionary<int, HeroInfoBase> LoadedHeroInfoMap { get; private set; }
    public CollectionManager CollectionManager { get; private set; }
    public SingleStatistics SingleStatisticsInfo { get; private set; }
    public TotalStatistics TotalStatisticsInfo { get; private set; }
    public SimpleGameConfigBase GameConfigInfo { get; private set; }

    private int curHeroType;
    /// <summary>
    /// The hero played; saved, BHSon at first.
    /// </summary>
    public int CurHeroType
    {
        get { return curHeroType; }
        set
        {
            curHeroType = value;
            LocalInfoLogic.m_pIns.SetInt("CurHeroType", curHeroType);
        }
    }

    public HeroInfoBase CurHeroInfo
    {
        get { return LoadedHeroInfoMap[CurHeroType]; }
    }
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        m_pIns = this;

        CurrencyInfoMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>
        {
            { CURRENCY_TYPE.GOLD, new Gold(LocalInfoLogic.m_pIns.GetInt(CURRENCY_TYPE.GOLD.ToString(), 0)) },
            { CURRENCY_TYPE.GEM, new Gem(LocalInfoLogic.m_pIns.GetInt(CURRENCY_TYPE.GEM.ToString(), 0)) },
        };

        LoadedHeroInfoMap = new Dictionary<int, HeroInfoBase>();
        for (int i = 0; i < heroTypeArr.Length; i++)
        {
            LoadedHeroInfoMap.Add(heroTypeArr[i], new HeroInfoBase(heroTypeArr[i]));
        }
        curHeroType = LocalInfoLogic.m_pIns.GetInt("CurHeroType", HeroType.BHSon);

        CollectionManager = new CollectionManager();

        SingleStatisticsInfo = new SingleStatistics();
        SingleStatisticsInfo.Load("Single");
        TotalStatisticsInfo = new TotalStatistics();
        TotalStatisticsInfo.Load("Total");

        GameConfigInfo = new SimpleGameConfigBase();
    }

    /// <summary>
    /// Every object of the scene is awake now: the panels that always show the currency are
    /// bound, then the first panel is brought in. The main panel's binding replaces the change
    /// handlers, so it goes first and the others add theirs after it.
    /// </summary>
    void Start()
    {
        MainPanelLogic.m_pIns.BindCurrencyValueShow(CurrencyInfoMap);
        MainPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        CharacterPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        if (RecordPanelLogic.m_pIns != null)
        {
            RecordPanelLogic.m_pIns.BindTotalStatisticsInfoShow(TotalStatisticsInfo);
            RecordPanelLogic.m_pIns.BindSingleStatisticsInfoShow(SingleStatisticsInfo);
        }

        UILogic.m_pIns.Init();
    }
    #endregion

    #region 面板注册
    private bool itemBeginBound;
    private bool optionBound;
    private PowerupsPanelLogic powerupsPanel;
    private UpgradePanelLogic upgradePanel;

    /// <summary>
    /// The panel registers itself in its Awake; its currency labels are bound once.
    /// </summary>
    public void RegistPowerups(PowerupsPanelLogic _panel)
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel");
        if (powerupsPanel != _panel)
        {
            powerupsPanel = _panel;
            _panel.BindCurStatisticsInfoShow(CurrencyInfoMap);
        }
    }

    public void RegistUpgrade(UpgradePanelLogic _panel)
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        if (upgradePanel != _panel)
        {
            upgradePanel = _panel;
            _panel.BindCurStatisticsInfoShow(CurrencyInfoMap);
        }
    }

    public void RegistItemBegin()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel");
        if (!itemBeginBound)
        {
            itemBeginBound = true;
            ItemBeginPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
        }
    }

    public void RegistOption()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.OPTIONS_PANEL, "OptionsPanel");
        if (!optionBound)
        {
            optionBound = true;
            OptionPanelLogic.m_pIns.BindGameConfigSetting(GameConfigInfo);
        }
    }

    public void RegistQuestion()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.QUESTION_PANEL, "QuestionPanel");
    }
    #endregion

    #region 角色
    /// <summary>
    /// Makes an owned hero the one played; a locked hero stays only previewed.
    /// </summary>
    public void ActiveHero(int _heroType)
    {
        if (LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
        {
            CurHeroType = _heroType;
        }
    }

    /// <summary>
    /// The currency price of a hero that can be unlocked (XML/Chips); null for the others.
    /// </summary>
    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _heroType)
    {
        if (ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(_heroType))
        {
            return ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_heroType].PurchasePriceArr;
        }
        return null;
    }

    /// <summary>
    /// Unlocks a locked hero with currency when the player has enough.
    /// </summary>
    public void UnlockHero(int _heroType)
    {
        CurrencyTypeValuePair[] need = ComputeUnlockNeed(_heroType);
        if (need == null || LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK
            || !CurrencyInfoMap.IsCurrencyEnough(need))
        {
            return;
        }
        CurrencyInfoMap.UseCurrency(need);
        unlock(_heroType);
    }

    /// <summary>
    /// Unlocks a locked hero once enough of its chips are collected; the chips are spent.
    /// </summary>
    public void UnlockHeroByChips(StudyItemType _chipType, int _heroType)
    {
        int chipNeed = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_heroType].ChipNeedInfo.CCount;
        if (LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK
            || !CollectionManager.IsEnough(_chipType, chipNeed))
        {
            return;
        }
        CollectionManager.GetItem(_chipType, -chipNeed);
        unlock(_heroType);
        PopPackageLogic.m_pIns.HandRoleSucesss(_heroType);
    }

    /// <summary>
    /// The all-hero package: every hero that can be unlocked.
    /// </summary>
    public void UnlockAllHero()
    {
        foreach (int heroType in ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.Keys)
        {
            if (LoadedHeroInfoMap[heroType].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK)
            {
                unlock(heroType);
            }
        }
    }

    public bool IsAllHeroUnlcok()
    {
        foreach (int heroType in ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.Keys)
        {
            if (LoadedHeroInfoMap[heroType].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK)
            {
                return false;
            }
        }
        return true;
    }

    private void unlock(int _heroType)
    {
        LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        CollectInfoManager.instance.UnlockRole(_heroType);
    }

    /// <summary>
    /// A hero's level is its HP level.
    /// </summary>
    public bool RoleLevelMax(int _heroType)
    {
        return LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP) >= RolePropertyManager.MAX_LEVEL;
    }

    private static CurrencyTypeValuePair[] upgradeNeed(int _level)
    {
        return new CurrencyTypeValuePair[] { new Gold(HERO_UPGRADE_GOLD * _level) };
    }

    /// <summary>
    /// Raises one property of a hero by a level for gold; false at the top level or when the gold
    /// is short (the shortage tip is shown).
    /// </summary>
    public bool UpgradeHeroSkill(int _heroType, RolePropertyType _type)
    {
        RoleRunningInfoBase info = LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        int level = info.GetPropertyCurLevel(_type);
        if (level >= RolePropertyManager.MAX_LEVEL || !CurrencyInfoMap.IsCurrencyEnough(upgradeNeed(level)))
        {
            return false;
        }
        CurrencyInfoMap.UseCurrency(upgradeNeed(level));
        info.SetPropertyCurLevel(_type, level + 1);
        return true;
    }

    /// <summary>
    /// How many levels in a row the current gold pays for; none for a locked hero.
    /// </summary>
    public int GetCanUpgradeHeroSkillNum(int _heroType, RolePropertyType _type)
    {
        RoleRunningInfoBase info = LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        if (info.HeroState == HERO_STATE.LOCK)
        {
            return 0;
        }
        int gold = CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
        int num = 0;
        for (int level = info.GetPropertyCurLevel(_type); level < RolePropertyManager.MAX_LEVEL; level++)
        {
            gold -= HERO_UPGRADE_GOLD * level;
            if (gold < 0)
            {
                break;
            }
            num++;
        }
        return num;
    }

    /// <summary>
    /// The one-click full level purchase: every property of the current hero to the top level.
    /// </summary>
    public void UpgradeAllByOneClickSuccess()
    {
        RoleRunningInfoBase info = CurHeroInfo.RoleRunningInfoObj;
        foreach (RolePropertyType type in System.Enum.GetValues(typeof(RolePropertyType)))
        {
            info.SetPropertyCurLevel(type, RolePropertyManager.MAX_LEVEL);
        }
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL && upgradePanel != null)
        {
            upgradePanel.UpgradeAllByOneClickSuccess(CurHeroType);
        }
        else if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.ShowUnlockPanel(CharacterPanelLogic.m_pIns.PreSeeRoleType);
            CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
        }
        PopPackageLogic.m_pIns.ShowMaxLevel();
    }
    #endregion

    #region 货币
    public void UpdateGold(int _delta)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_delta);
    }

    public void UpdateGem(int _delta)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_delta);
    }

    /// <summary>
    /// Adds a finished run's gold and gems to the balances.
    /// </summary>
    public void UpdateCurrencyInfo(CurStatistics _curStatistics)
    {
        UpdateGold(_curStatistics.Gold);
        UpdateGem(_curStatistics.Gem);
    }
    #endregion

    #region 奖励
    /// <summary>
    /// Grants one reward: currency, items, hero chips, tickets, lanterns or a suit (suit 2 of its
    /// hero). The real-world prizes are handed out outside the game and are only logged.
    /// </summary>
    public void AcceptReward(ChipType _type, int _count)
    {
        if (_type == ChipType.Coin)
        {
            UpdateGold(_count);
        }
        else if (_type == ChipType.Gem)
        {
            UpdateGem(_count);
        }
        else if (_type.IsItem())
        {
            // Item ids share the ChipType numbers.
            ItemClassManager.m_pIns.GetItem((int)_type, _count, false);
        }
        else if (_type.IsRoleChip() || _type.IsTicket() || _type == ChipType.Lantern)
        {
            // Chips, tickets and lanterns share the StudyItemType numbers.
            CollectionManager.GetItem((StudyItemType)_type, _count);
        }
        else if (StudyItemTool.IsCloth(_type))
        {
            ChangeSuitManager suitManager = Singleton<ChangeSuitManager>.Instance;
            suitManager.UnlockRoleOneSuit(suitManager.GetRoleTypeBySuitType(_type), 2);
        }
        else
        {
            Debug.Log("Reward outside the game: " + _type + " x" + _count);
        }
    }

    public void AcceptReward(KeyValuePair<ChipType, int> _reward)
    {
        AcceptReward(_reward.Key, _reward.Value);
    }

    public void AcceptReward(ChipInfo _reward)
    {
        AcceptReward(_reward.CType, _reward.CCount);
    }

    /// <summary>
    /// The sign-in count award: its gems and chip, plus one draw from its box, which is returned.
    /// </summary>
    public KeyValuePair<ChipType, int> AcceptReward(AddupAward _award)
    {
        UpdateGem(_award.Gem);
        AcceptReward(_award.ChipObj);
        KeyValuePair<ChipType, int> boxReward = BoxManager.m_pIns.Rnd(_award.BType);
        AcceptReward(boxReward);
        return boxReward;
    }

    /// <summary>
    /// Spends collected items (lanterns) in the lantern shop.
    /// </summary>
    public void LanternExchange(StudyItemType _type, int _count)
    {
        CollectionManager.GetItem(_type, -_count);
    }
    #endregion

    #region 统计
    /// <summary>
    /// Keeps the best value of each counter over all runs.
    /// </summary>
    public void UpdateSingleStatisticsInfo(CurStatistics _curStatistics)
    {
        SingleStatistics best = SingleStatisticsInfo;
        if (_curStatistics.Gold > best.Gold) best.Gold = _curStatistics.Gold;
        if (_curStatistics.Gem > best.Gem) best.Gem = _curStatistics.Gem;
        if (_curStatistics.Score > best.Score) best.Score = _curStatistics.Score;
        if (_curStatistics.Length > best.Length) best.Length = _curStatistics.Length;
        if (_curStatistics.MonsterKill > best.MonsterKill) best.MonsterKill = _curStatistics.MonsterKill;
        if (_curStatistics.ReviveCount > best.ReviveCount) best.ReviveCount = _curStatistics.ReviveCount;
        best.Save("Single");
    }

    public void UpdateTotalStatisticsInfo(CurStatistics _curStatistics)
    {
        TotalStatisticsInfo.Add(_curStatistics);
        TotalStatisticsInfo.Save("Total");
    }

    /// <summary>
    /// Settles the run's lottery draws before the end-of-run lottery is offered.
    /// </summary>
    public void UpdateLotteryCoinCount(CurStatistics _curStatistics)
    {
        LotteryManager.m_pIns.LRunningData.UpdateLotteryCount(_curStatistics);
    }
    #endregion

    #region 设置 / 服装
    /// <summary>
    /// Sets the music volume, while music is switched on in the settings.
    /// </summary>
    public void UpdateMusicVolume(float _volume)
    {
        if (GameConfigInfo.MusicState)
        {
            AudioManager.m_pIns.UpdateMusicVolume(_volume);
        }
    }

    /// <summary>
    /// True when the current hero is _heroType and wears suit _suitIndex.
    /// </summary>
    public bool UseSuitSpecialEff(int _heroType, int _suitIndex)
    {
        return CurHeroType == _heroType
            && Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_heroType) == _suitIndex
            && Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_heroType, _suitIndex);
    }

    public bool HasHealHPBuff()
    {
        return hasSuit2Of(healHPSuitHeroArr);
    }

    public bool HasReviveBuff()
    {
        return hasSuit2Of(reviveSuitHeroArr);
    }

    private bool hasSuit2Of(int[] _heroArr)
    {
        for (int i = 0; i < _heroArr.Length; i++)
        {
            if (UseSuitSpecialEff(_heroArr[i], 2))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
