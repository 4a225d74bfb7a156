/*
 * Runs the in-game HUD panel: it shows run statistics, handles the revive, lottery and finish flow
 * after a death, lets the player use or buy the three in-run items, and plays pooled buff and
 * celebration animations. Awake publishes the instance and registers child objects with the QinZi
 * and init panels. The two BindCurStatisticsInfoShow overloads and BindCurrencyValueShow attach
 * callbacks to statistics and currency objects, so later changes redraw the labels and HP bars.
 * Update polls every frame to detect a new high score and to show or hide the item buttons.
 * IsForceRevive and IsForceShield are set by the tutorial methods and change what the revive and
 * item methods do.
 */
using UnityEngine;
using System.Collections;
using GameLogicNew.ItemLogic;
using System.Collections.Generic;
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using LitJson;
using GameLogicNew.ItemLogic;

public class MainPanelLogic :BaseWin {

    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;
    
	#region Main UI
	public UIWidget GameContainer;
    public UISprite HPSprite;
    public UILabel HPTipAddTxt;
    public UILabel HPTipReduceTxt;

    public Animation HardAnim;
    public UILabel FormerScore;
    public UILabel LatterScore;
    public UISprite FormerName;
    public UISprite LatterName;
    public UISprite ExceedPic;
    public GameObject FormerDesc;
    public UISprite GameIcon;
    public Animation ExceedAnim;
    public UISprite ThemeIcon;

	[SerializeField]
	private GameObject[] qinZiShowArr;
	[SerializeField]
	private GameObject[] qinZiHideArr;

    /// <summary>
    /// PKSet hides every PKHideObj and shows every PKShowObj. PKReset does the reverse.
    /// </summary>
    public GameObject[] PKHideObj;
    public GameObject[] PKShowObj;

    public UILabel GoldTxt;
    public UILabel GemTxt;
    public UILabel Coin_Txt;
    public UILabel Gem_Txt;
    public UILabel Score_Txt;
    public UILabel Length_Txt;
    public UILabel MonsterKill_Txt;
    public UILabel ReviveCount_Txt;

    /// <summary>
    /// Set to true only by Invoke_ResurrectYesSuper, after a super revive has gone through.
    /// </summary>
    public bool SuperReviveFlag;
	#endregion

	private static MainPanelLogic _pIns = null;
	/// <summary>
	/// Lazy singleton accessor. While _pIns is null, the getter asks UILogic to register the main
	/// panel and then returns _pIns. The result is non-null only if that registration has already
	/// run this class's Awake, which assigns the instance.
	/// </summary>
	public static MainPanelLogic m_pIns
	{
		get{
			if(_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.MAIN_PANEL, "MainPanel");
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}

	/// <summary>
	/// Publishes the instance first, so code reached through the registrations below can read
	/// m_pIns. It then hands the QinZi show/hide objects, the coin and score labels and the
	/// force-close tweens to their managers. QinZiPanelLogic.m_pIns and InitPanelLogic.m_pIns must
	/// be usable at this point.
	/// </summary>
	private void Awake()
	{
		m_pIns = this;

		for( int i = 0; i < qinZiShowArr.Length; i ++ )
		{
			QinZiPanelLogic.m_pIns.RegistQinZiShow( qinZiShowArr[i] );
		}

		for( int i = 0; i < qinZiHideArr.Length; i ++ )
		{
			QinZiPanelLogic.m_pIns.RegistQinZiHide( qinZiHideArr[i] );
		}

		QinZiPanelLogic.m_pIns.RegistQinZiHide( Coin_Txt.gameObject );
		QinZiPanelLogic.m_pIns.RegistQinZiHide( Score_Txt.gameObject );

		for( int i = 0; i < forceColseTweenArr.Length; i ++ )
		{
			if( forceColseTweenArr[i] != null )
				InitPanelLogic.m_pIns.RegistTween( forceColseTweenArr[i] );
		}

        // On screens narrower than 0.6 width per height, the container is widened to keep an
        // 800-unit height at the real aspect ratio. For example, 1080x2160 gives 0.5, and the
        // width becomes round(800 / 2160 * 1080) = 400.
        float _screenAspectRatio = (float)Screen.width / (float)Screen.height;
        if (_screenAspectRatio < 0.6f)
        {
            GameContainer.width = Mathf.RoundToInt(Convert.ToSingle(800) / Screen.height * Screen.width);
        }
    }

    public void PKSet()
    {
        for (int i = 0; i < PKHideObj.Length; i++)
        {
            PKHideObj[i].SetActive(false);
        }

        for (int i = 0; i < PKShowObj.Length; i++)
        {
            PKShowObj[i].SetActive(true);
        }
    }

    public void PKReset()
    {
        for (int i = 0; i < PKHideObj.Length; i++)
        {
            PKHideObj[i].SetActive(true);
        }

        for (int i = 0; i < PKShowObj.Length; i++)
        {
            PKShowObj[i].SetActive(false);
        }
    }

	void Start () 
	{
	}

	//绑定货币信息显示
	public void BindCurrencyValueShow( IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap )
	{
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange = ( int _currencyValue ) =>
		{
			GoldTxt.SetText ( _currencyValue );
		};


        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange = ( int _currencyValue )=>
		{
			GemTxt.SetText(_currencyValue);
		};
	}

	//绑定局内统计数据显示
	public void BindCurStatisticsInfoShow( CurStatistics _curStatisticsInfo )
	{
		// The gold handler refreshes the score display only while the main panel is the current
		// panel, so gold gained behind another panel changes only the label.
		_curStatisticsInfo.OnGoldChangeEvent += ( obj ) => 
		{
            Coin_Txt.SetText(obj);
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                RoleRunLogic.m_pIns.UpdateScore(0);
            }
		};	
		
		_curStatisticsInfo.OnGemChangeEvent += ( obj ) => 
		{
			Gem_Txt.SetText(obj);
		};

		_curStatisticsInfo.OnScoreChangeEvent += ( obj ) => 
		{
			setScoreTxt ( obj );
		};

		// Distance changes refresh the score on every call. The lantern skill is fed the distance
		// only while the current skill's type is AddLantern, which makes the cast to
		// SkillAddLantern valid. The suit heal is skipped while the limit dash is active
		// (bInLimitDash, set by ShowLimitDash).
		_curStatisticsInfo.OnLengthChangeEvent += ( obj ) =>
		{
			RoleRunLogic.m_pIns.UpdateScore( 0 );
            if (RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.AddLantern))
            {
                ((SkillAddLantern)RoleRunLogic.m_pIns.CurSkill).UseLanternSkill(obj);
            }
            if ((!bInLimitDash) && GameRunningData.m_pIns.HasHealHPBuff())
            {
                SuitSkillLogic.m_pIns.UseSuitHealHPSkill(obj);
            }
		};

		_curStatisticsInfo.OnMonsterKillChangeEvent += ( obj ) =>
		{
			MonsterKill_Txt.SetText(obj);
			RoleRunLogic.m_pIns.UpdateScore( 0 );
		};

		_curStatisticsInfo.OnReviveCountChangeEvent += ( obj ) =>
		{
			ReviveCount_Txt.SetText(obj);
		};

		_curStatisticsInfo.OnHPChangeEvent += ( obj ) =>
		{
			UpdateHPDisplay( obj );
		};
        
        // The fever value is turned into a 0..1 fraction of MAX_FEVER using float division before
        // it is passed on.
        _curStatisticsInfo.OnFeverChangeEvent+=(obj) =>
        {
            UpdateFeverRatio(obj / (float)CurStatistics.MAX_FEVER);
        };
        
        _curStatisticsInfo.OnProgressChangeEvent+= (obj) =>
        {
            ScoreMultipleLogic.m_pIns.UpdateMultipleProBar(obj / CurStatistics.MAX_PROGRESS);
        };
        
        _curStatisticsInfo.OnMultipleChangeEvent+= (obj) =>
        {
            ScoreMultipleLogic.m_pIns.UpdateMultileNumber((int)obj);
        };
		
		_curStatisticsInfo.OnMaxHPChangeEvent += ( obj ) =>
		{
			UpdateMaxHPDisplay( obj );
		};
	}

	/// <summary>
	/// Looked up from UILogic on every access rather than cached, so it reflects the panel's
	/// current registration state.
	/// </summary>
	public BaseWin LotteryPanel
	{
		get{
			return UILogic.m_pIns.GetPanel(PANEL_NAME.LOTTERY_PANEL);
		}
	}
	
    /// <summary>
    /// Clears haveShowResurrect before the forced-revive check, so that flag is reset even when the
    /// call is ignored during a tutorial forced revive. Otherwise it revives, resets the camera,
    /// marks the super revive, turns coin attraction back on, and closes the resurrect tip, the
    /// mask and the game-start UI.
    /// </summary>
    public  void Invoke_ResurrectYesSuper()
	{
        PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
        GameUIController.m_pIns.haveShowResurrect = false;
        if (IsForceRevive)
		{
            return;
		}
        
        PrixLogic.Instance.Revive();
        
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive( 1 );
        SuperReviveFlag = true;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
        hideResurrectTip();
        Mask.SetActive(false);

        UILogic.m_pIns.GameStartCloseUI();
	}

    /// <summary>
    /// Spends a free revive through VipRunningData before reviving. Unlike the super revive, it
    /// also runs during a forced revive. In that case it completes the tutorial's forced click and
    /// clears IsForceRevive instead of closing the game-start UI.
    /// </summary>
    public void Invoke_ResurrectYesGoOn()
    {
        PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
        Singleton<VipRunningData>.Instance.FreeRevive();
        PrixLogic.Instance.Revive();
        
        GameUIController.m_pIns.haveShowResurrect = false;
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive(1);
        hideResurrectTip();
        Mask.SetActive(false);

        if (IsForceRevive)
        {
            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceRevive = false;
        }
        else
        {
            UILogic.m_pIns.GameStartCloseUI();
        }
    }

    /// <summary>
    /// Declining a revive is ignored during a forced revive. Otherwise lottery coins are counted
    /// from the current run before any panel changes. The lottery opens only when the tutorial is
    /// off, at least one lottery is available, and the run is not in QinZi, PK or rank mode; in
    /// every other case Return goes straight to the end flow.
    /// </summary>
    public void Invoke_ResurrectNoReturn()
	{
		if( IsForceRevive )
		{
            return;
		}
		GameRunningData.m_pIns.UpdateLotteryCoinCount( RoleRunLogic.m_pIns.CurStatisticsInfo );

        BossViewLogic.m_pIns.HideHP();
		hideResurrectTip();
        PKEndTipObj.gameObject.SetActive(false);

        GameUIController.m_pIns.haveShowResurrect = false;
        Mask.SetActive(false);

        if (!TutorialManager.m_pIns.m_Enable && LotteryManager.m_pIns.LRunningData.LotteryCount > 0 && !QinZiLogic.m_pIns.IsInQinZiMode && !PKRunningLogic.m_pIns.BeInPKModel && !PrixLogic.Instance.IsInRankModel)
		{
			
			// The lottery panel is registered before showLotteryPanel, because the LotteryPanel
			// property fetches it from UILogic and needs it to exist.
			UILogic.m_pIns.RegistPanel( PANEL_NAME.LOTTERY_PANEL, "LotteryPanel" );
			showLotteryPanel();
			UILogic.m_pIns.PushPanel( PANEL_NAME.LOTTERY_PANEL );
		}
		else
		{
			Return();
		}
	}

    private PKEndTip _pkEndTipObj = null;
    /// <summary>
    /// Created through PopPackageLogic on first access and cached afterwards.
    /// </summary>
    public PKEndTip PKEndTipObj
    {
        get
        {
            if (null == _pkEndTipObj)
            {
                _pkEndTipObj = PopPackageLogic.m_pIns.RegistTip<PKEndTip>("PKEndTip");
            }
            return _pkEndTipObj;
        }
    }

    public void ShowPKGameOver(PKEND_TYPE _type)
    {
        PKEndTipObj.ShowPKGameOver(_type);
    }

	/// <summary>
	/// Ends the run. PK runs go to the PK contrast panel, which is registered first and given the
	/// end type GameUIController recorded. All other runs go to the finish panel. The answer-round
	/// flag is then cleared and the role's death is finalised. Nothing happens during a forced
	/// revive.
	/// </summary>
	public void Return()
	{
		if( IsForceRevive )
		{
			return;
		}
        HidLotteryPanel();
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCONTRASTPANEL, "PKContrastPanel");
            UILogic.m_pIns.BringIn(PANEL_NAME.PKCONTRASTPANEL);
            PKContrastPanelLogic.m_pIns.InitShow(GameUIController.m_pIns.CurPKGameEndType);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.FINISH_PANEL);
        }

        GameRunningData.m_pIns.m_BIsAnswerRound = false;
		MusicController.m_pIns.PlayMusicByIndex( 4 );
		GameUIController.m_pIns.RealDeath();
	}	

	/// <summary>
	/// Opens the upgrade panel from the HUD. The character panel is initialised before the upgrade
	/// panel is registered and brought in, and the main panel is then pushed onto UILogic's stack.
	/// </summary>
	public void Invoke_RoleUpgrade()
	{
		CharacterPanelLogic.m_pIns.Init();

        UILogic.m_pIns.RegistPanel( PANEL_NAME.UPGRADE_PANEL, "UpgradePanel" );
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.MAIN_PANEL);
	}

    /// <summary>
    /// While true, Invoke_ResurrectYesSuper, Invoke_ResurrectNoReturn and Return do nothing. Only
    /// Invoke_ResurrectYesGoOn clears it.
    /// </summary>
    public bool IsForceRevive = false;
    public void ForceRevive()
    {
        IsForceRevive = true;
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(130, 429,0), "FingerAnim");
    }

    /// <summary>
    /// Read only by Invoke_UseIPDash, which, while the tutorial is enabled, proceeds only when this
    /// is set and then clears it.
    /// </summary>
    private bool IsForceShield = false;
    public void ForceUseShield()
    {
        IsForceShield = true;
        // The first item button is activated directly because Update keeps the item buttons hidden
        // while the tutorial is enabled.
        IPItemBtnObj[0].SetActive(true);
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(159, 555, 0), "FingerAnim_2");
    }

	private void showLotteryPanel()
	{
		LotteryPanel.gameObject.SetActive( true );
        PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
	}
	
	public void HidLotteryPanel()
	{
		LotteryManager.m_pIns.ShowOrHideRewardList ( true );
		if( LotteryPanel != null )
		{
			LotteryPanel.gameObject.gameObject.SetActive( false );
		}
	}

    public UILabel TipDistance;
    public GameObject[] GoodTxt;
    public GameObject LoveEncourage;
    public Animation ShowTips;
    /// <summary>
    /// Shows the distance reached, then enables exactly one of the first three GoodTxt entries.
    /// Random.Range(0, 3) returns 0, 1 or 2, so GoodTxt needs at least three entries. It also
    /// collects the weapon, turns the role to look back and plays the current hero's cheer sound.
    /// </summary>
    public void ShowDistanceTips(int _inMeter)
    {
        TipDistance.SetText(_inMeter);
        for (int i = 0; i < GoodTxt.Length; i++)
        {
            GoodTxt[i].SetActive(false);
        }
        int _random = UnityEngine.Random.Range(0, 3);
        GoodTxt[_random].SetActive(true);
        ShowTips.gameObject.SetActive(true);
        ShowTips.Play();
        RoleControl.m_pIns.ImmeCollectWeapon();
        
        RoleLookBack.m_pIns.LookBack();
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetCheerSoundName());
    }
    
    /// <summary>
    /// Fraction of the HP bar drawn as the extra layer. Setting it redraws the bar with MaxHP
    /// passed as the current HP, so the normal layer is drawn as a full ratio of 1.
    /// </summary>
    public float ExHP
    {
		get{
			return exHP;
		}
		private set{
			exHP = value;
			UpdateHPDisplay(RoleRunLogic.m_pIns.CurStatisticsInfo.MaxHP);
		}
    }
    public void ShowLoveEncourage(float _moreHP)
    {
        ExHP = _moreHP;
        LoveEncourage.SetActive(true);
    }
    private float exHP;

    /// <summary>
    /// Per-run reset: clears the extra HP layer, hides the encouragement object and ends the
    /// limit-dash state.
    /// </summary>
    public void Init()
    {
        ExHP = 0;
        LoveEncourage.SetActive(false);
        bInLimitDash = false;
    }
	public UISprite ExHPObj;
	public UISprite NormalHPObj;
	public float CurHP;
	public UILabel HPTxt;
	public UILabel HPMaxTxt;
	/// <summary>
	/// Converts HP to a 0..1 ratio of MaxHP, using float math because of the 1.0f factor. The extra
	/// layer never exceeds the normal layer: with MaxHP 100 and ExHP 0.5, 80 HP draws extra 0.5 and
	/// normal 0.8, while 30 HP draws both at 0.3. Negative HP draws both bars and the text as 0.
	/// </summary>
	public void UpdateHPDisplay(int _curHP)
	{
		if (_curHP >= 0)
		{
		CurHP = _curHP * 1.0f / RoleRunLogic.m_pIns.CurStatisticsInfo.MaxHP;
		if(CurHP>ExHP)
		{
			ExHPObj.SetValue(ExHP);
			NormalHPObj.SetValue(CurHP);
		}
		else
		{
			ExHPObj.SetValue(CurHP);
			NormalHPObj.SetValue(CurHP);
		}
		
		HPTxt.SetText(_curHP);
		}
		else
		{
			ExHPObj.SetValue(0);
			NormalHPObj.SetValue(0);
			HPTxt.SetText(0);
		}
	}

	/// <summary>
	/// Updates the max label, then redraws the bar using the new maximum as the current HP, which
	/// draws it as full.
	/// </summary>
	public void UpdateMaxHPDisplay( int _maxHP )
	{
		HPMaxTxt.SetText( _maxHP );
		UpdateHPDisplay(_maxHP);
	}

    public void UpdateFeverRatio(float _value)
    {
    }
	
	public bool b_mIsVipRelive = false;
	private bool bInLimitDash = false;
	[SerializeField]
	private Transform rescurrectRootTrans;
	private ResurrectTip rescurrectTipObj;


	/// <summary>
	/// Resets the HUD for a new run. Setting haveShowItemBtn to true lets the next Update hide the
	/// item buttons until the camera has truly started. The PK widgets are reset only outside PK
	/// and QinZi modes, so those modes keep their own layout.
	/// </summary>
	public void GameStart()
    {
        hideResurrectTip();
        Mask.SetActive(false);
        haveShowItemBtn = true;
        UpdatePlayerScore(0);
        UpdateNPCScore(0);
        if (!PKRunningLogic.m_pIns.BeInPKModel && !QinZiLogic.m_pIns.IsInQinZiMode)
        {
            PKReset();
        }
    }
    
    private void hideResurrectTip()
    {
        if (null != rescurrectTipObj)
        {
            rescurrectTipObj.Hide();
        }
    }

    /// <summary>
    /// Loads and instantiates the resurrect tip from Resources on first use only, places it under
    /// the root at local position (25, 250) at double scale, and registers its tween once. Later
    /// calls just show it again.
    /// </summary>
    public void ShowResurrectTipReal()
    {
        if (null == rescurrectTipObj)
        {
            rescurrectTipObj = Instantiate(Resources.Load<ResurrectTip>("Tip/ResurrectTip")) as ResurrectTip;
            rescurrectTipObj.transform.parent = rescurrectRootTrans;
            rescurrectTipObj.transform.localPosition = new Vector3( 25, 250, 0 );
            rescurrectTipObj.transform.localScale = Vector3.one * 2;

            rescurrectTipObj.RegistTween();
        }

        rescurrectTipObj.ShowResurrectTipReal();
    }

    public void RefreshLockBtn()
    {
        if (rescurrectTipObj != null)
        {
            rescurrectTipObj.RefreshLockBtn();
        }
    }

    /// <summary>
    /// Dereferences the tip without a null check, so it must only be called after
    /// ShowResurrectTipReal has created the tip.
    /// </summary>
    public bool IsXiaoMing()
    {
        return rescurrectTipObj.showRoleIndex == (int)HeroType.XiaoMing;
    }

    /// <summary>
    /// Returns the tip's shown role index, or -1 if the tip has not been created yet.
    /// </summary>
    public int GetCurUnlockRole()
    {
        if (rescurrectTipObj != null)
        {
            return rescurrectTipObj.showRoleIndex;
        }
        return -1;
    }

    /// <summary>
    /// Plays the record animation and sound, adds a cloud effect that is destroyed after one
    /// second, and schedules resetNewRecord for the clip's length. resetNewRecord always hides
    /// GameNewRecord, whatever object was passed in.
    /// </summary>
    private void playNewRecordAnim(GameObject _newRecordAnimObj)
    {
        _newRecordAnimObj.SetActive(true);
        _newRecordAnimObj.animation.Play();
        RoleRunLogic.m_pIns.PlayHeroSound("RecordBreak");

        GameObject _cloudGo = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX);
		_cloudGo.transform.parent = GameNewRecord.transform;
        _cloudGo.transform.localPosition = Vector3.zero;
        Destroy(_cloudGo, 1.0f);

        Invoke("resetNewRecord", _newRecordAnimObj.animation.clip.length);
    }

    private void resetNewRecord()
    {
        GameNewRecord.SetActive(false);
    }

    private int lastScore;
    public GameObject GameNewRecord;
    /// <summary>
    /// Fires only on the frame the run score first passes a positive best. For example, with a best
    /// of 500, a previous frame at 490 and this frame at 510, it fires; on the next frame lastScore
    /// is 510, so it does not fire again. lastScore is written only here.
    /// </summary>
    public void NewRecord()
    {
        int _curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int _history = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        if (_history > 0 && lastScore <= _history && _curScore > _history)
        {
            SoundController.m_pIns.PlaySoundByName("Highscore");
            playNewRecordAnim(GameNewRecord);
        }
        lastScore = _curScore;
    }

	/// <summary>
	/// The new-record check runs only on the main panel outside QinZi and PK. haveShowItemBtn makes
	/// the item buttons change only on a state transition: they hide before the camera's true
	/// start, and show once it has started, the camera has chased, and the tutorial is off.
	/// </summary>
	private void Update()
	{
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL && !QinZiLogic.m_pIns.IsInQinZiMode && !PKRunningLogic.m_pIns.BeInPKModel)
        {
            NewRecord();
        } 

		if( CameraFocus.GameStartTruly == false && haveShowItemBtn == true )
		{
			HideAllBtn();
		}
		else if( CameraFocus.GameStartTruly == true && haveShowItemBtn == false && CameraFocus.m_pIns.m_HaveChased && !TutorialManager.m_pIns.m_Enable )
		{
			ShowAllBtn();
		}

		IPDashInShop.CallUpdate();
		IPHealHPInShop.CallUpdate();
		IPShieldInShop.CallUpdate();

	}

    public GameObject RewardCoinTipObj;
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    //货币数量显示
    public void ShowRewardCoinTip(int _coins)
    {
        UILabel obj = RewardCoinTipObj.GetComponent("UILabel") as UILabel;
        obj.SetText( _coins );
        RewardCoinTipObj.SetActive(true); 
        RewardCoinTipObj.animation.Play();
        Invoke("ResetRewardCoinTip", RewardCoinTipObj.animation.clip.length);
        SoundController.m_pIns.PlaySoundByName("RewardCoins");
    }

    private void ResetRewardCoinTip()
    {
        RewardCoinTipObj.SetActive(false);
    }

    /// <summary>
    /// Writes the current totals first, then adds "+=" handlers so later changes update them.
    /// BindCurrencyValueShow replaces the whole delegate, so it must run before this method if both
    /// handlers are to be kept.
    /// </summary>
    public void BindCurStatisticsInfoShow( IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap )
    {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += ( _currencyValue ) =>
        {
		    TotalCoinsTxt.SetText( _currencyValue );
        };


        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += ( _currencyValue ) =>
        {
			TotalGemsTxt.SetText(_currencyValue);
        };
    }
    

    #region 道具相关
    public ItemInMainPanelShop IPDashInShop;
    public ItemInMainPanelShop IPHealHPInShop;
    public ItemInMainPanelShop IPShieldInShop;
    /// <summary>
    /// The indices match the items: 0 is dash, 1 is shield, 2 is heal HP, as set in
    /// surplusNumberInit and the buy/use methods.
    /// </summary>
    public UILabel[] MainSurplusNumber;

    public void InitShow()
    {
        IPDashInShop.Init();
        IPHealHPInShop.Init();
        IPShieldInShop.Init();
        surplusNumberInit();
        HideItemThreeBtn();

		HPTxt.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.GetHP());
    }

    //价格不足会启用的
    public GameObject[] buyIAPTips;

    private void Invoke_ClosebuyIAPTips()
    {
        for (int i = 0; i < buyIAPTips.Length; i++)
        {
            buyIAPTips[i].SetActive(false);
        }
    }

    private void Invoke_OpenbuyIAPTips()
    {
        for (int i = 0; i < buyIAPTips.Length; i++)
        {
            buyIAPTips[i].SetActive(true);
        }
    }
    //购买道具（首先消耗状态道具，其次看是否有本局游戏可使用的道具，都没有就不让用）
    public bool buyItem = false;
    public void BuyIPDash_Back()
    {
        PayManager.m_pIns.callPluginPurchase(PayType.Item9, null, null);
    }

    /// <summary>
    /// Invoke_BuyBeginItem returns the count left after buying. A positive count records the
    /// purchase, updates the label, closes the shop and uses the dash at once. Otherwise a confirm
    /// tip is shown whose accept action starts the PayType.Item9 purchase through BuyIPDash_Back.
    /// The cost text is 20 followed by the currency word.
    /// </summary>
    public void Invoke_BuyIPDash()
    {
        int _surplusNumber = IPDashInShop.Invoke_BuyBeginItem();
        if (_surplusNumber > 0)
        {
            #region CollectInfo统计
            CollectInfoManager.instance.FinishBuyItem("IPDash");
            #endregion
            MainSurplusNumber[0].SetText(_surplusNumber);
            Invoke_ReturnFromShop();
            Invoke_UseIPDash();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
			string cost1 = 20 + "棒棒糖";
            //钻石不足
            PopPackageLogic.m_pIns.ShowSecConfirmTip(5, cost1, new Action(BuyIPDash_Back), false);
        }
    }

    /// <summary>
    /// Same flow as Invoke_BuyIPDash for the shield, using label index 1 and the same
    /// BuyIPDash_Back purchase action.
    /// </summary>
    public void Invoke_BuyIPShield()
    {
        int _surplusNumber =IPShieldInShop.Invoke_BuyBeginItem();
        if (_surplusNumber > 0)
        {
            #region CollectInfo统计
            CollectInfoManager.instance.FinishBuyItem("IPShield");
            #endregion
            MainSurplusNumber[1].SetText(_surplusNumber);
            Invoke_ReturnFromShop();
            Invoke_UseIPShield();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
			string cost1 = 20 + "棒棒糖";
            //钻石不足
            PopPackageLogic.m_pIns.ShowSecConfirmTip(5, cost1, new Action(BuyIPDash_Back), false);
        }
    }

    /// <summary>
    /// Same flow as Invoke_BuyIPDash for heal HP, using label index 2.
    /// </summary>
    public void Invoke_BuyIPHealHP()
    {
        int _surplusNumber = IPHealHPInShop.Invoke_BuyBeginItem();
        if (_surplusNumber > 0)
        {
            #region CollectInfo统计
            CollectInfoManager.instance.FinishBuyItem("IPHealHP");
            #endregion
            MainSurplusNumber[2].SetText(_surplusNumber);
            Invoke_ReturnFromShop();
            Invoke_UseIPHealHP();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
			string cost1 = 20 + "棒棒糖";
            //钻石不足
            PopPackageLogic.m_pIns.ShowSecConfirmTip(5, cost1, new Action(BuyIPDash_Back), false);
        }
    }

    //碎钻不足
    void showMoreCandyDialog()
    {
        HideAllBuyDialog();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Cast to PayType when Invoke_MoreCandyYes starts a purchase. It is not changed anywhere in
    /// this class.
    /// </summary>
    private int curBuyIndex = 9;
    public void Invoke_MoreCandyYes()
    {
        PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex, null, null);
    }

    /// <summary>
    /// True while the item buttons are considered shown. Update compares it with the camera state
    /// so it shows or hides the buttons once per change rather than every frame.
    /// </summary>
    private bool haveShowItemBtn = true;
    public GameObject[] IPItemBtnObj;

    private void ShowAllBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(true);
        }
        haveShowItemBtn = true;
    }

    private void HideAllBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
        haveShowItemBtn = false;
    }
    /// <summary>
    /// Hides the buttons without touching haveShowItemBtn, so Update may show them again when its
    /// conditions hold.
    /// </summary>
    public void InitItemBtn()
    {
        for (int i = 0; i < IPItemBtnObj.Length; i++)
        {
            IPItemBtnObj[i].SetActive(false);
        }
    }
    /// <summary>
    /// Moves each shop item far off screen to x = -3000 and deactivates it. The use methods move
    /// the chosen item back to (5, 23) when they open the shop.
    /// </summary>
    public void HideAllBuyDialog()
    {
        IPDashInShop.transform.localPosition = new Vector3(-3000, 0, 0);
        IPHealHPInShop.transform.localPosition = new Vector3(-3000, 0, 0);
        IPShieldInShop.transform.localPosition = new Vector3(-3000, 0, 0);
        IPDashInShop.gameObject.SetActive(false);
        IPHealHPInShop.gameObject.SetActive(false);
        IPShieldInShop.gameObject.SetActive(false);
    }
    public void surplusNumberInit()
    {
		MainSurplusNumber[0].SetText( ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash));
		MainSurplusNumber[1].SetText( ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPShield));
		MainSurplusNumber[2].SetText( ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPHealHP));
    }


    //购买图标位置变动
    void Invoke_IAPPos()
    {
        // Invoke_IAPPos drops the item button parents to local zero while the IAP tips are shown.
        // Invoke_OriginalPos restores them to y = 95.
        for (int i = 0; i < ItemBtnParObj.Length; i++)
        {
            ItemBtnParObj[i].transform.localPosition = Vector3.zero;
        }
    }
    //购买图标位置返回
    void Invoke_OriginalPos()
    {
        for (int i = 0; i < ItemBtnParObj.Length; i++)
        {
            ItemBtnParObj[i].transform.localPosition = new Vector3(0, 95, 0);
        }
    }
    public GameObject[] ItemBtnParObj;
    //三个道具按钮隐藏
    public void HideItemThreeBtn()
    {
        IPDashInShop.gameObject.SetActive(false);
        IPHealHPInShop.gameObject.SetActive(false);
        IPShieldInShop.gameObject.SetActive(false);
    }

    public Animation HPFull;
    /// <summary>
    /// Records the last item use attempt: 1 for dash, 2 for shield, 3 for heal HP. It is set before
    /// any early return. It starts at -1.
    /// </summary>
    public int buyItemIndex=-1;
    //使用道具
    public void Invoke_UseIPDash()
    {
        buyItemIndex = 1;
        Invoke_ClosebuyIAPTips();
        Invoke_OriginalPos();

        //如果是引导的话，由引导处理
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (!IsForceShield)
            {
                return;
            }
        }

        if (CameraFocus.BossAnimStart)
        {
            return;
        }

        if ( TutorialManager.m_pIns.m_Enable && IsForceShield )
        {
            //不需要卡点，直接使用道具即可
            int _itemSurplusNum = IPDashInShop.Invoke_UseBeginItem();

            MainSurplusNumber[0].SetText(_itemSurplusNum);

            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceShield = false;

            GameUIController.m_pIns.PauseGame(false);
            return;
        }
        else if( RoleControl.m_pIns.m_bDash )
        {
            return;
        }

        int _surplusNumber = IPDashInShop.Invoke_UseBeginItem();
        //如果没有道具了, 显示购买小菜单
        if (_surplusNumber == -1)
        {
            HideAllBuyDialog();
            PauseAndShowShop();
            _surplusNumber = 0;
            IPDashInShop.gameObject.SetActive(true);
            IPDashInShop.transform.localPosition = new Vector3(5, 23, 0);
            buyItem = true;
            int _diamond = (int)(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            if (_diamond < 2)
            {
                Invoke_OpenbuyIAPTips();
                Invoke_IAPPos();
            }
        }
        MainSurplusNumber[0].SetText(_surplusNumber);
    }

    /// <summary>
    /// Mirrors Invoke_UseIPDash for the shield but is inert during the whole tutorial. It also
    /// refuses while a shield is already active, and logs the refusal instead of using an item.
    /// </summary>
    public void Invoke_UseIPShield()
    {
        buyItemIndex = 2;
        Invoke_ClosebuyIAPTips();
        Invoke_OriginalPos();

        //如果是引导的话，由引导处理
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }

        if (CameraFocus.BossAnimStart)
        {
            return;
        }

        if ( RoleRunLogic.m_pIns.BeInShield )
        {
            MyDebug.LogError("Can Not Purchase Now!!");
            return;
        }
        
        int _surplusNumber = IPShieldInShop.Invoke_UseBeginItem();
        //如果没有道具了, 显示购买小菜单
        if (_surplusNumber == -1)
        {
            HideAllBuyDialog();
            PauseAndShowShop();
            _surplusNumber = 0;
            IPShieldInShop.gameObject.SetActive(true);
            IPShieldInShop.transform.localPosition = new Vector3(5, 23, 0);
            buyItem = true;

            int _diamond = (int)(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            if (_diamond < 2)
            {
                Invoke_OpenbuyIAPTips();
                Invoke_IAPPos();
            }
        }
        MainSurplusNumber[1].SetText(_surplusNumber);
    }

    public void ResetShieldProgress()
    {
        IPShieldInShop.ResetEffectProgress();
    }

    public void Reset()
    {
        IPShieldInShop.ResetEffectProgress();
        IPDashInShop.ResetEffectProgress();
        IPHealHPInShop.ResetEffectProgress();
    }

    /// <summary>
    /// Mirrors the other use methods for heal HP. At full HP it plays the HPFull animation and
    /// consumes nothing. The add-blood sound plays only when an item was actually used.
    /// </summary>
    public void Invoke_UseIPHealHP()
    {
        Invoke_ClosebuyIAPTips();
        buyItemIndex = 3;
        Invoke_OriginalPos();
        //如果是引导的话，由引导处理
        if( TutorialManager.m_pIns.m_Enable )
        {
            return;
        }

        if (CameraFocus.BossAnimStart)
        {
            return;
        }

        if ( RoleRunLogic.m_pIns.IsMaxHP() )
        {
            HPFull.gameObject.SetActive(true);
            HPFull.Play();
            return;
        }

        int _surplusNumber = IPHealHPInShop.Invoke_UseBeginItem();

        if ( _surplusNumber == -1 )
		{
			HideAllBuyDialog();
			PauseAndShowShop();
			_surplusNumber = 0;
			IPHealHPInShop.gameObject.SetActive(true);
			IPHealHPInShop.transform.localPosition = new Vector3(5,23,0);
			buyItem = true;
			
			int _diamond = (int)(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			if (_diamond<2) 
			{
				Invoke_OpenbuyIAPTips();
				Invoke_IAPPos();
			}
		}
		else
        {
            SoundController.m_pIns.PlaySoundByName("AddBlood");
        }
        MainSurplusNumber[2].SetText(_surplusNumber);
    }

    /// <summary>
    /// //暂停处理
    /// </summary>
    void PauseAndShowShop()
    {
        GameUIController.m_pIns.PauseGame(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        ShopTween.PlayForward();
        Mask.SetActive(true);
    }
    public TweenPosition ShopTween;
    public GameObject Mask;
    /// <summary>
    /// Reverses the shop tween, unpauses, lowers the mask, clears buyItem and hides all three shop
    /// items.
    /// </summary>
    public void Invoke_ReturnFromShop()
    {
        ShopTween.PlayReverse();
        GameUIController.m_pIns.PauseGame(false);
        Mask.SetActive(false);
        buyItem = false;
        HideItemThreeBtn();
    }

    //显示严选小马甲
    public GameObject LimitDash;
    /// <summary>
    /// bInLimitDash also blocks the suit heal in the distance handler until HideLimitDash or Init
    /// clears it.
    /// </summary>
    public void ShowLimitDash()
    {
        bInLimitDash = true;
        LimitDash.SetActive(true);
    }
    public void HideLimitDash()
    {
        bInLimitDash = false;
        LimitDash.SetActive(false);
    }
#endregion

#region 对局新功能
    public GameObject CoinBuffAnimPrefab;
    public GameObject ScoreBuffAnimPrefab;
    public Transform CoinBuffAnimRoot;
    public Transform ScoreBuffAnimRoot;

    /// <summary>
    /// Pools of inactive buff tips. An item is taken from the front when available and added back
    /// by collectBuff after its animation.
    /// </summary>
    protected IList<BuffTipAnim> CoinBuffLst = new List<BuffTipAnim>();
    protected IList<BuffTipAnim> ScoreBuffLst = new List<BuffTipAnim>();

    /// <summary>
    /// Does nothing while BossLogic.bossDeadth is set. Otherwise it reuses a pooled tip or
    /// instantiates one under CoinBuffAnimRoot, plays it with the buff value, spawns a one-second
    /// spark, and schedules the tip's return to the pool.
    /// </summary>
    public void CoinBuffAnim( int _buffValue )
    {
        if (BossLogic.bossDeadth)
        {
            return;
        }

		    BuffTipAnim _buffAnimItem;
        if ( CoinBuffLst.Count > 0 )
		{
            _buffAnimItem = CoinBuffLst[0];
			_buffAnimItem.gameObject.SetActive( true );
			CoinBuffLst.RemoveAt( 0 );
            _buffAnimItem.transform.localScale = BossLogic.bossDeadth ? new Vector3(1.3f, 1.3f, 1.3f) : Vector3.one;
            _buffAnimItem.transform.localPosition = BossLogic.bossDeadth ? new Vector3(160, 353, 0) : Vector3.zero;
		}
		else
		{
			GameObject _buffAnimObj = (GameObject)GameObject.Instantiate( CoinBuffAnimPrefab );
			_buffAnimObj.transform.parent = CoinBuffAnimRoot;
            _buffAnimObj.transform.localScale = BossLogic.bossDeadth ? new Vector3(1.3f, 1.3f, 1.3f) : Vector3.one;
            _buffAnimObj.transform.localPosition = BossLogic.bossDeadth ? new Vector3(160, 353, 0) : Vector3.zero;
			_buffAnimItem = _buffAnimObj.GetComponent<BuffTipAnim>();
		}
		_buffAnimItem.SetBuff( _buffValue );
		_buffAnimItem.animation.Play();

        GameObject _sparkEffect;
        if (BossLogic.bossDeadth)
        {
            _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO);
        }
        else
        {
            _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1);
        }
        // The spark is parented only to take a position relative to the score root and is then
        // unparented. Setting a Transform's parent to null keeps its world position, so it stays
        // in place until it is destroyed after one second.
        _sparkEffect.transform.parent = ScoreBuffAnimRoot.transform;
        _sparkEffect.transform.localPosition = new Vector3(18, -50, 0);
        if (BossLogic.bossDeadth)
        {
            _sparkEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            _sparkEffect.transform.localPosition = new Vector3(160, 353, 0);
        }
        _sparkEffect.transform.parent = null;
        Destroy(_sparkEffect, 1);

        // The coroutine runs on GameUIController, not on this component, so it keeps running while
        // this panel's GameObject is inactive and the tip still returns to its pool.
        GameUIController.m_pIns.StartCoroutine(collectBuff(CoinBuffLst, _buffAnimItem));
        BossLogic.bossDeadth = false;
    }

    public Animation BossCoinAnim;
    public UILabel BossCoinNum; 

    public void BossCoinBuffAnim(int _buffValue)
    {
        BossCoinAnim.gameObject.SetActive(true);
        BossCoinNum.SetText("+" + _buffValue);
        BossCoinAnim.Play();
        GameObject _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO);
        _sparkEffect.transform.parent = BossCoinAnim.transform;
        _sparkEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        _sparkEffect.transform.localPosition = new Vector3(160, 353, 0);
        _sparkEffect.transform.parent = null;
        Destroy(_sparkEffect, 1f);
    }

    /// <summary>
    /// Waits for the tip's AnimLength, deactivates it and adds it back to the given pool, making it
    /// available to the next buff call.
    /// </summary>
    private IEnumerator collectBuff( IList<BuffTipAnim> _lst, BuffTipAnim _buffTipItem )
    {
        yield return new WaitForSeconds( _buffTipItem.AnimLength );
        _buffTipItem.gameObject.SetActive( false );
        _lst.Add( _buffTipItem );
    }

	/// <summary>
	/// Same pooling as CoinBuffAnim, without the boss checks, using ScoreBuffLst, ScoreBuffAnimRoot
	/// and a fixed spark offset.
	/// </summary>
	public void ScoreBuffAnim( int _buffValue )
	{
		BuffTipAnim _buffAnimItem;
		if(ScoreBuffLst.Count > 0)
		{
			_buffAnimItem = ScoreBuffLst[ 0 ];
			_buffAnimItem.gameObject.SetActive( true );
			ScoreBuffLst.RemoveAt( 0 );
		}
		else
		{
			GameObject _buffAnimObj = (GameObject)GameObject.Instantiate( ScoreBuffAnimPrefab );
			_buffAnimObj.transform.parent = ScoreBuffAnimRoot;
			_buffAnimObj.transform.localPosition = Vector3.zero;
			_buffAnimObj.transform.localScale = Vector3.one;
			_buffAnimItem = _buffAnimObj.GetComponent<BuffTipAnim>();
		}
		_buffAnimItem.SetBuff( _buffValue );
		_buffAnimItem.animation.Play();
        GameObject _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MULTIPLE1);
        _sparkEffect.transform.parent = ScoreBuffAnimRoot.transform;
        _sparkEffect.transform.localPosition = new Vector3(20, -10, 0);
        _sparkEffect.transform.parent = null;
        Destroy(_sparkEffect, 1);
        GameUIController.m_pIns.StartCoroutine( collectBuff( ScoreBuffLst, _buffAnimItem ) );
	}


    public Animation TiTanAnim;
    public void PlayTiTanAnim()
    {
        TiTanAnim.gameObject.SetActive(true);
        TiTanAnim.Play();

        GameObject _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUREN);
        _sparkEffect.transform.parent = TiTanAnim.transform;
        _sparkEffect.transform.localPosition = new Vector3(0,0,0);
        Destroy(_sparkEffect, 1);
    }

    public Animation CaShenAnim;
    public void PlayCaShenAnim()
    {
        CaShenAnim.gameObject.SetActive(true);
        CaShenAnim.Play();

        GameObject _sparkEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CASHENERGUO);
        _sparkEffect.transform.parent = CaShenAnim.transform;
        _sparkEffect.transform.localPosition = new Vector3(0, 0, 0);
        Destroy(_sparkEffect, 1);
    }

    public int SumDeltaScore;
    /// <summary>
    /// Shows the multiplied score and stores its difference from the raw statistics score. For
    /// example, a shown value of 200 with a statistics Score of 100 leaves SumDeltaScore at 100.
    /// </summary>
    private void setScoreTxt( int _baseScore )
    {
        int _realScore = ScoreMultipleLogic.m_pIns.ScoreMultiplyMultiple(_baseScore);
        Score_Txt.SetText(_realScore);
        SumDeltaScore = _realScore - RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
    }

#endregion

#region  敌人出生位置规则
    /// <summary>
    /// Maps a boss level to its preferred hero ids. Only levels 1 to 3 are present, and indexing it
    /// with any other level throws KeyNotFoundException.
    /// </summary>
    public IDictionary<int, IList<int>> MapInfo = new Dictionary<int, IList<int>>()
    {
        { 1, new List<int>(){ HeroType.XiaoMing, HeroType.BHMother } },
        { 2, new List<int>() { HeroType.MeiXian, HeroType.IronFaceMan } },
        { 3, new List<int>() { HeroType.IronFaceMan} },
    };

    /// <summary>
    /// Picks a random preferred hero for the level whose HeroState is 0. If none qualifies, it
    /// picks from the other loaded heroes with state 0, skipping key 8. It returns -1 when neither
    /// list has a candidate. For example, at level 1 with XiaoMing at state 0 and BHMother at state
    /// 1, it always returns XiaoMing. Removal works on a copy, so MapInfo is never changed.
    /// </summary>
    public int RandomOneHero(int _bossLevel)
    {
        IList<int> _cmpLst = new List<int>(MapInfo[_bossLevel]);
        for (int i = MapInfo[_bossLevel].Count - 1; i >= 0; i--)
        {
            if ((int)(GameRunningData.m_pIns.LoadedHeroInfoMap[MapInfo[_bossLevel][i]].RoleRunningInfoObj.HeroState) != 0)
            {
                _cmpLst.Remove(MapInfo[_bossLevel][i]);
            }
        }
        if (_cmpLst.Count > 0)
        {
            return _cmpLst[UnityEngine.Random.Range(0, _cmpLst.Count)];
        }
        else
        {
            foreach (KeyValuePair<int, GameLogicNew.RoleLogicNew.HeroInfoBase> _item in GameRunningData.m_pIns.LoadedHeroInfoMap)
            {
                if (!MapInfo[_bossLevel].Contains(_item.Key) && (int)(_item.Value.RoleRunningInfoObj.HeroState) == 0 && _item.Key != 8)
                {
                    _cmpLst.Add(_item.Key);
                }
            }
            if (_cmpLst.Count > 0)
            {
                return _cmpLst[UnityEngine.Random.Range(0, _cmpLst.Count)];
            }
        }
        return -1;
    }
#endregion

    #region PK相关

    public UILabel PlayerScoreTxt;
    public UILabel NPCScoreTxt;

    public void UpdatePlayerScore(int _score)
    {
		PlayerScoreTxt.SetText(_score);
    }

    public void UpdateNPCScore(int _score)
    {
		NPCScoreTxt.SetText(_score);
    }
    #endregion

	#region Skill
    public Animation ReviveSkillAnim;
    
    public Animation AddLanternAnim;
    public Animation StartFlyAnim;

	public void PlayReviveAnim()
	{
		ReviveSkillAnim.gameObject.SetActive(true);
		ReviveSkillAnim.Play();
		RoleRunLogic.m_pIns.SkillReviveEff();
	}

	/// <summary>
	/// 提灯小侠的技能特效
	/// </summary>
	public void PlayLanternAnim()
	{
		if(!TutorialManager.m_pIns.m_Enable)
		{
			AddLanternAnim.gameObject.SetActive(true);
			AddLanternAnim.Play();
		}
	}
    /// <summary>
    /// 无敌小子的技能特效
    /// </summary>
    public void PlayStartFlyAnim()
    {
        StartFlyAnim.gameObject.SetActive(true);
        StartFlyAnim.Play();
    }

    [SerializeField]
    private GameObject pauseBtn;

    /// <summary>
    /// The pause button is hidden during the tutorial, and also when no TutorialManager exists. The
    /// revive-count subscription made here is removed in OnDisable, so repeated enables do not
    /// stack handlers.
    /// </summary>
    private void OnEnable()
    {
        if (TutorialManager.m_pIns != null)
        {
            pauseBtn.SetActive(!TutorialManager.m_pIns.m_Enable);
        }
        else
            pauseBtn.SetActive(false);
		PrixLogic.OnReviveCountChangeEvent += refreshLeftReviveCount;
    }

    /// <summary>
    /// Besides unsubscribing, it hides every one-shot animation object so none is left showing when
    /// the panel opens again.
    /// </summary>
    private void OnDisable()
    {
		PrixLogic.OnReviveCountChangeEvent -= refreshLeftReviveCount;
		AddLanternAnim.gameObject.SetActive (false);
		StartFlyAnim.gameObject.SetActive (false);
		ReviveSkillAnim.gameObject.SetActive (false);
		TiTanAnim.gameObject.SetActive (false);
		CaShenAnim.gameObject.SetActive (false);
		BossCoinAnim.gameObject.SetActive (false);
		HPFull.gameObject.SetActive (false);
		RewardCoinTipObj.SetActive (false);
		GameNewRecord.SetActive (false);
		ShowTips.gameObject.SetActive (false);
		HardAnim.gameObject.SetActive (false);
    }

	/// <summary>
	/// Shows the revives left, which is the rank limit minus the count used. For example, a limit
	/// of 3 with 1 used shows "2". Nothing happens if the tip has not been created.
	/// </summary>
	private void refreshLeftReviveCount( int _reviveCount )
	{
		if(null != rescurrectTipObj)
		{
			rescurrectTipObj.SetReviveCount( ( Singleton<RankConfigManager>.Instance.LimitReviveCount - _reviveCount).ToString() );
		}
	}

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

	#endregion
}
