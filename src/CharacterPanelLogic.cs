/*
 * Runs the character selection screen. It steps the player through a fixed chain of heroes, shows
 * each hero's model and previewed suit, and switches the upgrade, unlock, full-level-preview and
 * one-click-max controls to match the hero's lock state, max level and per-hero flags kept in
 * LocalInfoLogic. Awake registers the singleton and wires the currency, suit and upgrade-count
 * listeners. Init picks PreSeeRoleType, then calls showCurHeroModel and ShowUnlockPanel, which the
 * navigation and unlock handlers reuse. PreSeeRoleType is the shared state every refresh reads, so
 * it must be updated before any refresh runs. The Invoke_ handlers bring in another panel and push
 * this one with PushPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.ItemLogic;

public class CharacterPanelLogic : BaseWin
{
	/// <summary>
	/// Backing field for the singleton; Awake fills it with the component instance.
	/// </summary>
	private static CharacterPanelLogic _pIns = null;
    [SerializeField] private GameObject goldObj;
    [SerializeField] private GameObject candyObj;
    /// <summary>
    /// The getter asks UILogic to register the character panel by name while no instance is known,
    /// then returns whatever _pIns holds after that call, which Awake sets.
    /// </summary>
    public static CharacterPanelLogic m_pIns
	{
		get
		{
			if (_pIns == null) {
				UILogic.m_pIns.RegistPanel (PANEL_NAME.CHARACTER_PANEL, "CharacterPanel");
			}
			return _pIns;
		}
		private set { _pIns = value; }
	}
    public GameObject SpecialOfferBtn;
    public GameObject OverValueBtn;

    /// <summary>
    /// 购买的角色外观图片设置
    /// </summary>
    private int IconFaceBuy;

    [SerializeField]
    private List<GameObject> HeroCircleLst;
    /// <summary>
    /// Taken from RoleModel in Awake. Every handler that brings in a full panel from here hides it,
    /// and ShowEffect turns it back on.
    /// </summary>
    private GameObject effect;

	private void Awake()
	{
		// Assigned first so that later calls in this Awake and elsewhere through m_pIns find the
		// instance and do not trigger panel registration again.
		m_pIns = this;
        int[] tempArray = new int[] { 0, 2, 4 };
		System.Random random = new System.Random ();
        int value = tempArray[random.Next(tempArray.Length)];
		effect = RoleModel.m_pIns.Effect;
		// CharacterManager is bound to the CharacterBase on this same GameObject, so that
		// component must be present on the panel.
		CharacterManager.m_pIns.Init (GetComponent<CharacterBase>());
        CharacterManager.m_pIns.SetHeroCircleLst(HeroCircleLst);
        EventDelegate.Set(suitBtn.onClick, () =>
        {
            SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
        });
        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(candyObj);
        // The handler only drives couldUpgradeNumTxt. OnEnable also calls it once with the current
        // count, so the label is right even when no event has fired yet.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
	}
    public UISprite BG;

    public void ShowEffect()
    {
        effect.SetActive(true);
    }

    public void HideEffect()
    {
        effect.SetActive(false);
    }

    private void Start()
    {
        IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);
        InitSpecialPakageBtn();
    }

    private void InitSpecialPakageBtn()
    {
        SpecialPakagePrice_Sprite.spriteName = "Text_0.01";
    }

    public UISprite SpecialPakagePrice_Sprite;


	public UILabel TotalCoinsTxt;
	public UILabel TotalGemsTxt;

    public UIAtlas ItemAboutPanelAtlas;
    public UIAtlas OtherPanel;

    [SerializeField]
    private UIButton suitBtn;
    /// <summary>
    /// Writes the current gold and gem values, then subscribes lambdas so the labels follow later
    /// changes. Both GOLD and GEM keys must exist, or the indexer throws KeyNotFoundException. Each
    /// call adds another pair of handlers and none are removed here.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
	{
		ExMethod.SetText (TotalCoinsTxt, _currencyInfoMap [CURRENCY_TYPE.GOLD].CurrencyValue);
		ExMethod.SetText (TotalGemsTxt, _currencyInfoMap [CURRENCY_TYPE.GEM].CurrencyValue);
		_currencyInfoMap [CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) => 
		{
			ExMethod.SetText (TotalCoinsTxt, _currencyValue);
		};
		_currencyInfoMap [CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) => 
		{
			ExMethod.SetText (TotalGemsTxt, _currencyValue);
		};
	}
    /// <summary>
    /// Init consumes this flag once: when it is true, Init opens the suit-change preview and then
    /// clears it.
    /// </summary>
    private bool needClickChangeSuit;
    private void  fixedPosition()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        if (!Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.BHFather, 2)
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.MeiXian, 2)
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.IronFaceMan, 2))
        {
            int rand = UnityEngine.Random.Range(1, 4);
            switch (rand)
            {
                case 1:
                    PreSeeRoleType = HeroType.BHFather;
                    break;
                case 2:
                    PreSeeRoleType = HeroType.MeiXian;
                    break;
                case 3:
                    PreSeeRoleType = HeroType.IronFaceMan;
                    break;
                default:
                    PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
                    break;
            }
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + PreSeeRoleType, 0) == 0)
            {
                needClickChangeSuit = true;
            }
        }
    }

    /// <summary>
    /// Forward chain of the browsable heroes: BHSon, BHFather, BHMother, Sugar, XiaoMing, MeiXian,
    /// IronFaceMan. Next looks up the value for the current key and Previous looks up the key for
    /// the current value. For example, from Sugar, Next gives XiaoMing and Previous gives BHMother.
    /// Panada is not in the chain.
    /// </summary>
    private static readonly Dictionary<int, int> preNextRoleMap = new Dictionary<int,int>
    {
        {HeroType.BHSon,HeroType.BHFather},
        {HeroType.BHFather,HeroType.BHMother},
        {HeroType.BHMother,HeroType.Sugar},
        {HeroType.Sugar,HeroType.XiaoMing},
        {HeroType.XiaoMing,HeroType.MeiXian},
        {HeroType.MeiXian,HeroType.IronFaceMan}
    };

	/// <summary>
	/// The hero being previewed. It is kept apart from GameRunningData.CurHeroType, which only
	/// changes when a handler activates or assigns a hero.
	/// </summary>
	int preSeeRoleType = HeroType.BHSon;

    public int PreSeeRoleType
    {
        get { return preSeeRoleType; }
        set { preSeeRoleType = value; }
    }

    /// <summary>
    /// If UnLockCharacterWin flagged a purchase, the bought role becomes the current hero first. In
    /// PK mode the previewed hero is kept and activated. Otherwise the preview jumps to the current
    /// hero. After that, the model, navigation arrows, counters and unlock panel are refreshed for
    /// that hero.
    /// </summary>
    public void Init()
    {
        if (UnLockCharacterWin.m_pInstance.gameBuyRole)
        {
            GameRunningData.m_pIns.CurHeroType = UnLockCharacterWin.m_pInstance.gameBuyRoleIndex;
        }
        if (PKRunningLogic.m_pIns.BeInPKModel) {
			GameRunningData.m_pIns.ActiveHero (PreSeeRoleType);
		} else {
            PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
		}
		showCurHeroModel ();
        // The chain's ends decide which arrows show: IronFaceMan is last so only Previous shows,
        // and BHSon is first so only Next shows.
        if (PreSeeRoleType == HeroType.IronFaceMan)
        {
            NextRoleBtn.SetActive(false);
            LastRoleBtn.SetActive(true);
        }
        else if (PreSeeRoleType == HeroType.BHSon)
        {
            LastRoleBtn.SetActive(false);
            NextRoleBtn.SetActive(true);
        }
        else
        {
            NextRoleBtn.SetActive(true);
            LastRoleBtn.SetActive(true);
        }

        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;

        ShowCouldUpdateNumber();

        RefeshExChangeNum();
        ShowUnlockPanel(PreSeeRoleType);
        if (needClickChangeSuit)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            needClickChangeSuit = false;
        }
	}



    /// <summary>
    /// The per-hero key "ThisRoleClickFullLevel"+PreSeeRoleType holds 1 while full-level preview is
    /// on. The sprite is also set as the button's normalSprite so NGUI's state changes do not put
    /// back the old image.
    /// </summary>
    private void updateFullSeeBtn()
    {
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";
        }
        else
        {
            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";
        }
    }

	private void showCurHeroModel()
	{
		// Shows the model first, then dresses it in the suit index that ChangeSuitManager records
		// as this hero's preview.
		CharacterManager.m_pIns.ShowCurHeroModel (PreSeeRoleType);
        SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType));
	}

    public void Invoke_Powerups()
    {
        // The same BringIn then PushPanel(CHARACTER_PANEL) pair appears in every handler here that
        // leaves for another panel.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
		PowerupsPanelLogic.m_pIns.InitShow ();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
    }

    public void Invoke_Upgrade()
    {
        // The panel is registered before UpgradePanelLogic.m_pIns is touched, and InitShow runs
        // before BringIn, unlike Invoke_Powerups.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
	public GameObject LastRoleBtn;
    public GameObject NextRoleBtn;

    /// <summary>
    /// Lazily caches the UIButton on FullTxt's GameObject, so FullTxt must be assigned before the
    /// first access.
    /// </summary>
    private UIButton fullBtn 
    {
        get 
        {
            if(null == _fullBtn)      
            {
                _fullBtn = FullTxt.GetComponent<UIButton>();
            }
            return _fullBtn;
        }
    }

    private UIButton _fullBtn;

    public GameObject unlockPanel;						//解锁面板
    public GameObject unlock_IconFace;
    public UISprite curRoleIcon;
    public UILabel text_CurRoleChipNum;
    public UILabel text_CurRoleNeedChipNum;
    public UILabel text_PanelNeedRoleNum;

    public GameObject button_Upgrade;                  //“升级”按钮
    public GameObject button_Unlock;                   //“解锁”按钮
    public GameObject button_MaxSee;                   //“试用”按钮
    public UISprite FullTxt;
    public GameObject button_OneClickMax;
    public GameObject UnlockPanel_gemIcon;
    public GameObject UnlockPanel_goldIcon;
    public UILabel text_PanelUnlockCost;
    public CURRENCY_TYPE Panel_cType;
    public int Panel_NeedNum;
    private int CurRoleChipNum;
    private int NeedChipNum;

    /// <summary>
    /// Hint text shown on the unlock panel, keyed by chip type. ShowUnlockPanel indexes it directly
    /// with the chip type from ChipManager's config, so any configured chip type missing here
    /// throws KeyNotFoundException.
    /// </summary>
    public IDictionary<StudyItemType, string> RoleUnlockWhereMap = new Dictionary<StudyItemType, string>
    {
        {StudyItemType.SugarChip,"答题获得角色碎片"},
        {StudyItemType.MeiXianChip,"答题获得角色碎片"},
        {StudyItemType.FatherChip,"每日登陆获得角色碎片"},
        {StudyItemType.MotherChip,"乐跑中获得角色碎片"},
        {StudyItemType.XiaoMingChip,"乐跑中获得角色碎片"},
        {StudyItemType.PanadaChip,"购买获得碎片"}
    };

    /// <summary>
    /// Hides all unlock UI, then shows either Upgrade or One-Click-Max depending on the previewed
    /// hero's full-level flag. The lock state is not checked.
    /// </summary>
    public void RefreshUpdateAndUnlockState()
    {
        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            button_Upgrade.SetActive(false);
            button_OneClickMax.SetActive(true);
        }
        else
        {
            button_Upgrade.SetActive(true);
            button_OneClickMax.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新当前角色的 解锁按钮和升级按钮 的状态
    /// </summary>
    public void RefreshBtnStateForAllHeroPackage()
    {
        // Panada and IronFaceMan are skipped, and so are heroes already at max level. For any
        // other hero the previewed one becomes the current hero and the upgrade button replaces
        // the unlock UI.
        if (PreSeeRoleType == HeroType.Panada || PreSeeRoleType == HeroType.IronFaceMan)
        {
            return;
        }
        if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
        {
            return;
        }
        GameRunningData.m_pIns.CurHeroType = PreSeeRoleType;
        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);
        button_Upgrade.SetActive(true);
    }
    
	/// <summary>
	/// At IronFaceMan the hero does not change, but the counters, unlock panel, sound and suit
	/// panel still refresh. For example, from MeiXian the preview becomes IronFaceMan and the Next
	/// arrow hides. A previewed hero outside the chain, such as Panada, moves to the BHSon
	/// fallback.
	/// </summary>
	public void Invoke_NextPresentShowRole()
	{
        if (PreSeeRoleType != HeroType.IronFaceMan)
        {
            PreSeeRoleType = preNextRoleMap.GetValueByKey(PreSeeRoleType, HeroType.BHSon);
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            showCurHeroModel();
        }
        if (PreSeeRoleType == HeroType.IronFaceMan) {
			NextRoleBtn.SetActive (false);
        }
		ShowCouldUpdateNumber ();
        ShowUnlockPanel(PreSeeRoleType);
		LastRoleBtn.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("ChangeRoles");
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
	}

    /// <summary>
    /// 当切换角色这个属性怎么进行相应的改变
    /// </summary>
    public void ShowUnlockPanel(int _roleType)
    {
        // The visibility blocks below build on each other, and later blocks override earlier ones,
        // so their order matters. The max-level and price checks read PreSeeRoleType, while the
        // lock state, chip and suit info read _roleType.
        button_MaxSee.SetActive(true);
        button_OneClickMax.SetActive(false);
        if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
        {
            button_Upgrade.SetActive(false);
            button_MaxSee.SetActive(false);
        }

        if (_roleType == HeroType.BHSon)
        {
            button_Upgrade.SetActive(true);
            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
            {
                button_Upgrade.SetActive(false);
            }
            button_Unlock.SetActive(false);
            unlockPanel.SetActive(false);
        }
        // IronFaceMan never shows the chip unlock panel. It shows the icon-face offer instead, and
        // only when its previewed suit index is below 2 and the purchase flag "IconFaceHasBuy"
        // equals 1.
        if (_roleType == HeroType.IronFaceMan)
        {
            unlockPanel.SetActive(false);
            if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(HeroType.IronFaceMan) >= 2)
                unlock_IconFace.SetActive(false);
            else
            {
                IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);
                unlock_IconFace.SetActive(IconFaceBuy == 1);
            }
        }
        else
        {
            unlockPanel.SetActive(true);
            unlock_IconFace.SetActive(false);
        }
        UnlockPanel_gemIcon.SetActive(false);
        UnlockPanel_goldIcon.SetActive(false);
        // The lock state has the final say. An unlocked hero shows Upgrade, unless it is at max
        // level (no button) or its full-level preview is on (One-Click-Max instead).
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
        {
            unlockPanel.SetActive(false);
            button_Upgrade.SetActive(true);
            button_Unlock.SetActive(false);
            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
            {
                button_Upgrade.SetActive(false);
            }
            else if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
        }
        else
        {
            if (_roleType != HeroType.IronFaceMan)
            {
                unlockPanel.SetActive(true);
            }
            button_Unlock.SetActive(true);
            button_Upgrade.SetActive(false);
        }
        // A null result leaves both currency icons hidden, since they were cleared above. When
        // there are several entries, the loop keeps only the last one: for prices {GOLD 500, GEM
        // 20} the panel shows 20 with the gem icon.
        CurrencyTypeValuePair[] unlockPrices = GameRunningData.m_pIns.ComputeUnlockNeed(PreSeeRoleType);
        if (unlockPrices != null)
        {
            for (int i = 0; i < unlockPrices.Length; i++)
            {
                Panel_cType = unlockPrices[i].CurrencyType;
                Panel_NeedNum = (int)unlockPrices[i].CurrencyValue;
            }
            ExMethod.SetText(text_PanelUnlockCost, Panel_NeedNum);
            if (Panel_cType.Equals(CURRENCY_TYPE.GEM))
            {
                UnlockPanel_gemIcon.SetActive(true);
            }
            else
            {
                UnlockPanel_goldIcon.SetActive(true);
            }
        }

        //解锁所需碎片
        if (ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(_roleType))
        {

            // Only heroes present in the chip config get chip counts. The chip type must also
            // exist in PersistantCollectionMap and RoleUnlockWhereMap, because both are indexed
            // directly.
            var _costChipType = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CType;

            CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_costChipType].ItemCount;
            NeedChipNum = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CCount;
            ExMethod.SetText(text_CurRoleChipNum, CurRoleChipNum);
            ExMethod.SetText(text_CurRoleNeedChipNum, "/" + NeedChipNum);
            var _chipLabelStr = RoleUnlockWhereMap[_costChipType];
            ExMethod.SetText(text_PanelNeedRoleNum, _chipLabelStr);
            curRoleIcon.spriteName = IconTool.GetIconName(_costChipType);
        }

        // The full-level sprite and the suit info are refreshed last, so they always reflect
        // _roleType's previewed suit even when the unlock blocks returned early in their logic.
        updateFullSeeBtn();
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(_roleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_roleType));
    }

	
	/// <summary>
	/// Walks the chain backward with a reverse lookup; for example, XiaoMing goes to Sugar. Unlike
	/// Next, the unlock panel and counters are refreshed only when the hero actually changes.
	/// </summary>
	public void Invoke_LastPresentShowRole()
	{
		if (PreSeeRoleType != HeroType.BHSon) {
			int lastRoleType = preNextRoleMap.GetKeyByValue (PreSeeRoleType);
			PreSeeRoleType = lastRoleType;
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            showCurHeroModel();
            ShowUnlockPanel(PreSeeRoleType);
            ShowCouldUpdateNumber();
        }
        if(PreSeeRoleType == HeroType.BHSon)
        {
            LastRoleBtn.SetActive(false);
        }
        NextRoleBtn.SetActive(true);
		SoundController.m_pIns.PlaySoundByName("ChangeRoles");
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }

    public void Invoke_ActiveCharacter()
	{
        GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
	}
	
	public void Invoke_UnlockCharacter()
	{
        GameRunningData.m_pIns.UnlockHero(PreSeeRoleType);
	}

    /// <summary>
    /// Heroes other than IronFaceMan that have exactly two suits, with suit 2 still locked, get the
    /// new-role suit offer. All other cases go to the regular unlock window.
    /// </summary>
    public void HandUnlockHero()
    {
        if (PreSeeRoleType != HeroType.IronFaceMan && Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(PreSeeRoleType) == 2 && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, 2))
        {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(PreSeeRoleType);
        }
        else
        {
            UnLockCharacterWin.m_pInstance.OnEnter(PreSeeRoleType);
        }
    }

    //购买套装成功后
    //更改铁面人的状态显示购买之后的状态
    //将铁面人解锁
    //隐藏套装购买界面
    public void BuyIconFaceSuccess()
    {
        //将铁面人的状态改变为ACTIVE
        GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        // After IronFaceMan is set ACTIVE above, the package popup closes and the collection
        // record unlocks the role before the success tip plays.
        PopPackageLogic.m_pIns.IconFaceMainPackage.SetActive(false);
        CollectInfoManager.instance.UnlockRole(HeroType.IronFaceMan);

        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(HeroType.IronFaceMan, RolePropertyManager.m_pIns.GetRoleName(HeroType.IronFaceMan));
        SoundController.m_pIns.PlaySoundByName("LevelUp");

        // This refresh reads the full-level flag of PreSeeRoleType, which may not be IronFaceMan
        // when the purchase finishes on another screen.
        RefreshUpdateAndUnlockState();

        // Persists the purchase. Start and ShowUnlockPanel read this key to decide whether the
        // icon-face offer shows.
        LocalInfoLogic.m_pIns.SetInt("IconFaceHasBuy", 1);
        unlock_IconFace.SetActive(false);

        // Outside the character panel only the main panel's lock button is refreshed. On this
        // panel, IronFaceMan also becomes the active hero.
        if(UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(HeroType.IronFaceMan);
        }

        PopPackageLogic.m_pIns.HideNewYearPackage();
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }

    /// <summary>
    /// Marks the role ACTIVE and selects it, shows the success tip, then rebuilds the unlock panel
    /// for that role rather than for PreSeeRoleType.
    /// </summary>
    public void AutoLockRoleSuccess(int _RoleType)
    {
        GameRunningData.m_pIns.LoadedHeroInfoMap[_RoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(_RoleType);
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(_RoleType, RolePropertyManager.m_pIns.GetRoleName(_RoleType));
        SoundController.m_pIns.PlaySoundByName("GetProp");

        ShowUnlockPanel(_RoleType);
    }

    public bool ShowCurSuitBeforeStartGame;

	/// <summary>
	/// A locked previewed hero sends the player to the unlock flow instead of starting.
	/// </summary>
	public void Invoke_StartGame()
	{
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK)
        {
            HandUnlockHero();
            return;
        }

        // This works as a two-press gate. The first press, when the previewed suit is locked,
        // opens the suit purchase and sets the flag. The next press clears the flag and continues
        // even if the suit is still locked.
        if (!ShowCurSuitBeforeStartGame)
        {
            int _curSuit = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType);
            if (!Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, _curSuit))
            {
                ShowCurSuitBeforeStartGame = true;
                SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
                return;
            }
        }
        else
        {
            ShowCurSuitBeforeStartGame = false;
        }
  
        // The voice line uses CurHeroType, not the previewed hero.
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetSelectedSoundName());

        //触发引导道具出现按钮
        if (TutorialManager.m_pIns.m_Enable
            && TutorialDialogManager.m_pIns.FinishKeyNode()
            && ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(ItemType.IBPlane) < 1)
        {
            ItemClassManager.m_pIns.GetItem(ItemType.IBPlane, 1, false);
        }
        
        // The item-begin panel is registered before RegistItemBegin and InitShow touch it, and it
        // is shown only afterwards.
        UILogic.m_pIns.RegistPanel (PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel");
        GameRunningData.m_pIns.RegistItemBegin ();
		ItemBeginPanelLogic.m_pIns.InitShow ();
        UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public GameObject AllHeroBtn;
    public UILabel CanExchangeTypeNumText;
    private int m_nCanExchangeTypeNum = 0;

    public void ShowCouldUpdateNumber()
    {
        // Counts the HP skill upgrades available for the previewed hero. Zero or less hides the
        // badge and clears its text.
        int _canUpgradeHpSkillNum = GameRunningData.m_pIns.GetCanUpgradeHeroSkillNum(PreSeeRoleType, RolePropertyType.HP);
        if (_canUpgradeHpSkillNum <= 0)
        {
            couldUpdateNum.gameObject.SetActive(false);
            ExMethod.SetText(couldUpdateNum, string.Empty);
        }
        else
        {
            couldUpdateNum.gameObject.SetActive(true);
            ExMethod.SetText(couldUpdateNum, _canUpgradeHpSkillNum);
        }
    }
    public UILabel couldUpdateNum;

    public void UpdateAllHeroBtn()
    {
        // Shown only while at least one hero is still locked.
        AllHeroBtn.SetActive(!GameRunningData.m_pIns.IsAllHeroUnlcok());
    }

    /// <summary>
    /// Opens the powerups panel on its Gold tab. This handler plays no button sound, unlike
    /// Invoke_Powerups. Invoke_AddCandy does the same for the Candy tab.
    /// </summary>
    public void Invoke_AddCoin()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        HideEffect();
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
   }

    public void PlayNowHeroSound(int _roleType, string _soundName)
    {
        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(_roleType, _soundName);
    }
    /// <summary>
    /// 问答按钮
    /// </summary>

    public void Invoke_QuestionButton()
	{
		// The question panel is registered, then put into REGULATION state with its remaining
		// chances updated, before it is brought in.
		UILogic.m_pIns.RegistPanel (PANEL_NAME.QUESTION_PANEL, "QuestionPanel");
		GameRunningData.m_pIns.RegistQuestion ();
		QuestionPanelLogic.m_pIns.ChangeQuestionStateShow (QuestionState.REGULATION);
        QuestionPanelLogic.m_pIns.UpdateRemainChance();
        UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_ShowQinZi()
    {
        // Brings in the powerups panel without InitShow or a tab choice, and leaves the effect
        // visible.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Toggles the previewed hero's persisted full-level flag, along with the wing, full-see view
    /// and button sprite. The Upgrade and One-Click-Max buttons swap only for unlocked heroes.
    /// Because the flag is stored per hero, each hero keeps its own state when the player switches
    /// between them.
    /// </summary>
    public void Invoke_FullLevelBtn()
    {
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
            {
                button_Upgrade.SetActive(true);
                button_OneClickMax.SetActive(false);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);
            CharacterManager.m_pIns.HideHeroWing();
            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";
            CharacterManager.m_pIns.ResetFullSee();
        }
        else
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 1);
            CharacterManager.m_pIns.ShowHeroWing();
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";
            RoleModel.m_pIns.ShowSpecialEffect();
            CharacterManager.m_pIns.ShowFullSee();
        }
    }

    public void Invoke_EnterRank()
    {
		// The rank and lantern-shop entries are ignored while the tutorial is enabled.
		if (TutorialManager.m_pIns.m_Enable) {
			return;
		}
		UILogic.m_pIns.RegistPanel (PANEL_NAME.RANK_PANEL, "RankPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		RankPanelLogic.m_pIns.EnterRankPanel (true);
        HideEffect();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_EnterLanternShop()
	{
		if (TutorialManager.m_pIns.m_Enable) {
			return;
		}

		UILogic.m_pIns.RegistPanel (PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel");
		UILogic.m_pIns.BringIn (PANEL_NAME.LANTERNSHOPPANEL);
		UILogic.m_pIns.PushPanel (PANEL_NAME.CHARACTER_PANEL);
		SoundController.m_pIns.PlaySoundByName ("Button");
	}

    private void OnEnable()
    {
        // RoleModel.ActiveState follows this panel's enabled state: it is set here and cleared in
        // OnDisable.
        RoleModel.m_pIns.ActiveState = true;
        UpdateAllHeroBtn();
        ShowCouldUpdateNumber();

        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);
    }

    private void OnDisable()
    {
        RoleModel.m_pIns.ActiveState = false;
    }

	/// <summary>
	/// Counts clothes and gifts whose lantern requirement is met and whose persisted "Clothes"+i or
	/// "Gifts"+i flag is not 1. Example with 30 lanterns, clothes needs [10, 50], gift keys [20,
	/// 40] and Clothes0 set to 1: clothes 0 is skipped, clothes 1 costs too much, gift 0 counts and
	/// gift 1 costs too much, giving a badge of 1. The list index is also the key suffix, so
	/// reordering either list changes which flags apply.
	/// </summary>
	public void RefeshExChangeNum()
	{
		m_nCanExchangeTypeNum = 0;
		int LanternCounts = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
		for (int i = 0; i < Singleton<LanternLogic>.Instance.RoleClothesMap.Count; i++) 
		{
			if (LanternCounts >= Singleton<LanternLogic>.Instance.RoleClothesMap[i].LanternNeed)
			{
				if (LocalInfoLogic.m_pIns.GetInt("Clothes"+i.ToString(), 0) == 1)
				{
					continue;
				}
				m_nCanExchangeTypeNum++;
			}
		}
		for (int i = 0; i < Singleton<LanternLogic>.Instance.LanternGiftMap.Count; i++) 
		{
			if (LanternCounts >= Singleton<LanternLogic>.Instance.LanternGiftMap[i].Key)
			{
				if (LocalInfoLogic.m_pIns.GetInt("Gifts"+i.ToString(), 0) == 1)
				{
					continue;
				}
				m_nCanExchangeTypeNum++;
			}
		}
		CanExchangeTypeNumText.gameObject.SetActive (m_nCanExchangeTypeNum != 0);
		ExMethod.SetText(CanExchangeTypeNumText, m_nCanExchangeTypeNum);
	}

    [SerializeField]
    private UILabel couldUpgradeNumTxt;

    private void onCouldUpgradeNumChangeHandler(int _num)
    {
        // Only an exact zero hides the label; any other value is shown.
        if (_num == 0)
        {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        }
        else
        {
            couldUpgradeNumTxt.gameObject.SetActive(true);
            ExMethod.SetText(couldUpgradeNumTxt, _num);
        }
    }

    public void ShowIconFacePackage()
    {
        PopPackageLogic.m_pIns.ShowIconFacePackage();
    }
    /// <summary>
    /// 返回按钮的方法调用
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void ShowSpecialOfferPackage()
    {
        PopPackageLogic.m_pIns.ShowSpecialOfferPackage(false);
    }

    public void ShowOverValuePackage()
    {
        PopPackageLogic.m_pIns.ShowOverValuePackage();
    }

    public void Invoke_OpenLimitActivityIntro()
    {
        PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
    }

    public void Invoke_OpenIconFacePackage()
    {
        PopPackageLogic.m_pIns.Invoke_OpenIconFacePackage();
    }

    public GameObject IconFacePackageBtn_Obj;
    public UILabel OneMinCountDown_lab;
    public UILabel LimitPreActivity_lab;
    public UILabel LimitActivityNotStart_Lab;
    public GameObject Limit_Pic;
    public GameObject Active_Pic;

    /// <summary>
    /// 打开全角色购买封包界面
    /// </summary>
    public void OpenAllHeroPackage()
    {
        PopPackageLogic.m_pIns.OpenAllHeroPackage();
    }

    /// <summary>
    /// 武将升级和强化道具一键升级功能
    /// </summary>
    public void Invoke_UpgradeAllByOneClick()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        // During the tutorial, a forced role upgrade or forced powerup step blocks this button
        // after its click sound.
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole || Singleton<PowerupLogic>.Instance.IsForcePowerup)
            {
                return;
            }
        }

        // Opens the confirmation tip. Confirming calls UpgradeAllByOneBack, which starts the
        // purchase.
        PopPackageLogic.m_pIns.ShowSecConfirmTip(12f, "一键满级", UpgradeAllByOneBack, false);
    }

    public void UpgradeAllByOneBack()
    {
        // Starts the Item15 purchase, passing null for both remaining arguments.
        PayManager.m_pIns.callPluginPurchase(PayType.Item15, null, null);
    }
}
