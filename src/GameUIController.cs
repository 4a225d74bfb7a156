/*
 * Drives one run of the game by calling into many singleton managers. _invoke_StartGame rebuilds
 * the scene and sets up plane, music, boss and tutorial state, and RealStartGame then lifts the
 * pause. EnterDeath sends a death to a revive, a resurrect prompt or a PK game-over, and RealDeath
 * saves the run's results. Every pause goes through PauseGame, so the speed and roadside-monster
 * managers share one flag. While enabled it listens to ServerControl and stores the server's
 * feature switches and pay channel.
 */
using System;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class GameUIController : MonoBehaviour
{
    public Transform DoorEffectRoot;
    [HideInInspector]
    public bool haveShowResurrect = false;
    public bool IsTutorialRevive = false;

    public PKEND_TYPE CurPKGameEndType = PKEND_TYPE.PlayerDeath;
    /// <summary>
    /// Awake sets this to the instance that woke most recently, and other code reaches the
    /// controller through it.
    /// </summary>
    public static GameUIController m_pIns = null;

    bool _PauseGame = false;
    /// <summary>
    /// Only this class can write it. Each write also pauses or resumes RoadSideMonsterManager when
    /// that manager exists, which keeps the two in step.
    /// </summary>
    public bool m_PauseGame
    {
        get { return _PauseGame; }
        private set
        {
            if (RoadSideMonsterManager.m_pIns != null)
            {
                RoadSideMonsterManager.m_pIns.Pause(value);
            }
            _PauseGame = value;
        }
    }
    [HideInInspector]
    public bool enableShare = false;
    
    [HideInInspector]
    public bool enableVideo = false;

    [HideInInspector]
    public bool enableGameWin = true;

    [HideInInspector]
    public bool enable_IAP_tip = false;

    [HideInInspector]
    public string curPayChannel = string.Empty;

    NewVersionTip _newVersionTipObj;

    public string url = string.Empty;
    private void Awake()
    {
        m_pIns = this;
        Screen.sleepTimeout = 0;
        // With multi-touch off, Unity reports only one touch at a time.
        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        UpdateGameNumberDisplay();
       
    }

    void Update()
    {
        if (m_PauseGame)
        {
            return;
        }
        computeScore(false);
    }

    /// <summary>
    /// Sets the flag, which forwards to the roadside monsters, and then passes the same value to
    /// SpeedManager.
    /// </summary>
    public void PauseGame(bool bPause)
    {
        m_PauseGame = bPause;
        SpeedManager.m_pIns.Pause(m_PauseGame);
    }

    /// <summary>
    /// Returns to the start screen: it resets the role, speed, tips, tutorials, camera and boss HP,
    /// clears all roads and leaves the game paused. Unlike RestartGame, it builds no road and does
    /// not call RoleRunLogic.GameStart.
    /// </summary>
    public void ResetGame()
    {
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);

        SceneStartObj.m_pIns.DestoryStartCoins();
        FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset();
        InitTips();
        PauseGame(true);
        SceneBuilder.m_pIns.ClearAllRoads();
        if (TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.Reset();
        SceneStartObj.m_pIns.SetActive(true);
        AudioManager.m_pIns.SetPause(false);
        CameraFocus.m_pIns.ResetToInit();
        SwitchRoleTextureLogic.m_pIns.Reset();
        BossViewLogic.m_pIns.HideHP();

        // MudTrpLogic may have no instance, so it is reset only when one exists.
        if (MudTrpLogic.m_pIns != null)
        {
            MudTrpLogic.m_pIns.ResetMud();
        }
    }

	/// <summary>
	/// Builds a fresh run: it resets the score delta, item buttons and finish panel, marks touch
	/// input as started and calls RoleRunLogic.GameStart. The game stays paused until
	/// RealStartGame.
	/// </summary>
	void RestartGame (bool _useBeginItem=true)
	{
        SceneStartObj.m_pIns.DestoryStartCoins();
        FinishPanelLogic.m_pIns.HidBuffObj();
		FlyControl.m_pIns.Init ();
		RoleControl.m_pIns.Reset ();
		SpeedManager.m_pIns.Reset ();
		InitTips ();
		MainPanelLogic.m_pIns.SumDeltaScore = 0;
		MainPanelLogic.m_pIns.InitItemBtn ();
		FinishPanelLogic.m_pIns.Reset();
        PauseGame(true);
        // The roads are cleared before CreateFirstRoad runs. In the other order, the new first
        // road would be removed.
        SceneBuilder.m_pIns.ClearAllRoads();
        
        TutorialManager.m_pIns.ShowFreePackageState = true;
        if (TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        SceneBuilder.m_pIns.CreateFirstRoad();
		DeathControl.m_pIns.Reset();
		TouchScreenInput.m_pIns.m_bStart = true;
		SceneStartObj.m_pIns.SetActive (true);
		AudioManager.m_pIns.SetPause (false);

        RoleRunLogic.m_pIns.GameStart(_useBeginItem);
        RoadSideMonsterManager.m_pIns.Reset();

        // Clears the collections from the previous run so the new run counts from empty.
        GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.Clear();
    }

    /// <summary>
    /// With begin items, the role's real start runs first. The opening camera animation is skipped
    /// while the role is on the paper plane.
    /// </summary>
    private void CameraSet(bool _useBeginItem)
    {
        if (_useBeginItem)
        {
            RoleRunLogic.m_pIns.GameRealStart(true);
        }
        if (!RoleRunLogic.m_pIns.IBPaperPlane)
        {
            CameraFocus.m_pIns.StartAnim_Begin();
        }
    }

    /// <summary>
    /// Plays the hero's appear sound unless a tutorial is running whose key node is not finished.
    /// It then rebuilds the scene through RestartGame and plays the start paper animation.
    /// </summary>
    public void _invoke_StartGame()
	{
		if (!TutorialManager.m_pIns.m_Enable || (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode()))
        {
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType)
                .GetAppearSoundName());
        }
        ChestMonsterLogicManager.m_pIns.SomeInit();

        RestartGame ();
		RoleControl.m_pIns.PlayStartPaperAnim ();

        // When UseSuitSpecialEff(HeroType.Panada, 2) holds outside PK, QinZi and rank modes, one
        // IBPlane is granted. This must happen before SetFlyState, which reads the remaining
        // IBPlane count.
        if (GameRunningData.m_pIns.UseSuitSpecialEff(HeroType.Panada, 2) && 
            !PKRunningLogic.m_pIns.BeInPKModel && 
            !QinZiLogic.m_pIns.IsInQinZiMode &&
            !PrixLogic.Instance.IsInRankModel)
        {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
        }
        CameraFocus.m_pIns.SetFlyState (ItemClassManager.m_pIns.GetItemSurplusNumber (GameLogicNew.ItemLogic.ItemType.IBPlane) > 0);

        // PK runs use track 3 at volume 0.6. Every other run uses track 2 at 0.35, the same pair
        // that Revive restores.
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
        else
        {
            MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
        }
        
        // Bosses are initialised in a tutorial once its key node is finished, and outside
        // tutorials except in PK mode. In every other case the boss icons are hidden.
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            BossLogicManager.m_pIns.Init();
        }
        else if (!TutorialManager.m_pIns.m_Enable)
        {
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                BossViewLogic.m_pIns.HideAllBossIcon();
            }
            else
            {
                BossLogicManager.m_pIns.Init();
            }
        }
        else
        {
            BossViewLogic.m_pIns.HideAllBossIcon();
        }
        
        TutorialDialogManager.m_pIns.LoadTutorialInfo();
        TutorialManager.m_pIns.StartTutorial();
    }

    /// <summary>
    /// Starts the role and camera and initialises the countdown, then lifts the pause that
    /// RestartGame left in place.
    /// </summary>
    public void RealStartGame()
    {
        CameraSet(true);

        CountDownLogic.m_pIns.Init();
        PauseGame(false);
    }

    public void _invoke_ReplayGame()
    {
        _invoke_StartGame();
    }

    // Compute the score in each frame.
    void computeScore(bool SubmitToRecord)
    {
        if (TutorialManager.m_pIns.m_Enable)
            return;

        // With SubmitToRecord set, as RealDeath passes it, the run statistics and collections are
        // saved and then chip-based hero unlocks are checked.
        if (SubmitToRecord)
        {
            RoleRunLogic.m_pIns.UpdateCurStatisticsInfo();

            GameRunningData.m_pIns.CollectionManager.SumbitAndSave2Local();
    
            //  Unlock hero with chip.
            string[] _tmpNameArray = Enum.GetNames(typeof(StudyItemType));
            // Walks every StudyItemType by name. Each role chip gets one unlock attempt for every
            // hero type the chip config maps it to, so one chip can unlock several heroes.
            for (int i = 0; i < _tmpNameArray.Length; ++i)
            {
                StudyItemType _itemEnum = _tmpNameArray[i].Convert2EnumType<StudyItemType>();

                if (_itemEnum.IsRoleChip())
                {
                    var _lst = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(_itemEnum);

                    for (int j = 0; j < _lst.Count; ++j )
                    {
                        GameRunningData.m_pIns.UnlockHeroByChips(_itemEnum, _lst[j]);
                    }
                }
            }
        }        
    }

    //=========================================================
    // Death
    //=========================================================
    public void TutorialRevive()
    {
        // In a boss tutorial past the node after TutorialBossNode (for example node 4 with
        // DialogIndex 6), the game stays paused and a dialog is shown instead of a revive. At or
        // before that node with the key node finished, the hero revives without a message. Every
        // other tutorial death revives and reports HERO_DIE.
        if (TutorialManager.m_pIns.IsBossTutorial() && TutorialDialogManager.m_pIns.DialogIndex > (TutorialDialogManager.m_pIns.TutorialBossNode + 1))
        {
            PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogicNew(20);
            SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Make persistent efforts");
        }
        else if (TutorialManager.m_pIns.IsBossTutorial() && TutorialDialogManager.m_pIns.FinishKeyNode() && TutorialDialogManager.m_pIns.DialogIndex <= (TutorialDialogManager.m_pIns.TutorialBossNode + 1))
        {
            Revive();

        }
        else
        {
            Revive();
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
        }
    }

    /// <summary>
    /// Shows the full-blood dialog only the first time. A stored count of 0 becomes 1, is saved,
    /// and true is returned. Once 1 is stored, the count becomes 2 and false is returned, so the
    /// normal resurrect prompt is used.
    /// </summary>
    bool showTutorialRevive()
    {
        int _count= LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0);
        _count += 1;

        if (_count == 1)
        {
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(3, null);
            SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Full blood");

            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", _count);
            return true;
        }

        return false;
    }
    
    
	/// <summary>
	/// Handles a death after a short delay. Tutorials revive through TutorialRevive after 0.7 s,
	/// and a PK player death shows the resurrect prompt after 0.7 s. Any other PK end goes straight
	/// to the game-over tip, and normal runs prompt after 0.8 s. Invoke finds the methods by name,
	/// so renaming them breaks these calls.
	/// </summary>
	public void EnterDeath(DEATH_TYPE inDeathType, PKEND_TYPE _pkEndType = PKEND_TYPE.PlayerDeath)
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            Invoke("TutorialRevive", 0.7f);
        }
        else if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            NPCViewLogic.m_pIns.HideHP();
            CurPKGameEndType = _pkEndType;
            if (_pkEndType == PKEND_TYPE.PlayerDeath)
            {
                Invoke("ShowResurrectTip", 0.7f);
            }
            else
            {
                this.pkGameOverTip();
            }
        }
        else
        {
            Invoke("ShowResurrectTip", 0.8f);
        }
    }

	/// <summary>
	/// Pauses, then shows the main resurrect prompt with sounds, unless the one-time tutorial
	/// dialog was shown instead.
	/// </summary>
	public void ShowResurrectTip()
	{
        PauseGame(true);

        if (!showTutorialRevive())
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
            if (!PKRunningLogic.m_pIns.BeInPKModel)
            {
                // Integer Random.Range excludes its upper bound, so this picks 1 or 2, giving
                // "Failure1" or "Failure2".
                int _rnd = UnityEngine.Random.Range(1, 3);
                RoleRunLogic.m_pIns.PlayHeroSound("Failure" + _rnd);
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("PK_Lose");
            }
            SoundController.m_pIns.PlaySoundByName("Failure");
        }	
	}

    /// <summary>
    /// Shows the same prompt as ShowResurrectTip, without the one-time check or the PK sound, and
    /// marks the revive as a tutorial one.
    /// </summary>
    public void ShowTutorialResurrectTip()
    {
        IsTutorialRevive = true;
        PauseGame(true);

        MainPanelLogic.m_pIns.ShowResurrectTipReal();
        int _rnd = UnityEngine.Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("Failure" + _rnd);
        SoundController.m_pIns.PlaySoundByName("Failure");
    }

    /// <summary>
    /// Reads CurPKGameEndType, which EnterDeath sets before calling this method.
    /// </summary>
    void pkGameOverTip()
    {
        UILogic.m_pIns.GameEndOpenUI();

        PauseGame(true);

        MainPanelLogic.m_pIns.ShowPKGameOver(CurPKGameEndType);
    }

	// Real enter death
	public void RealDeath()
	{
        UILogic.m_pIns.GameEndOpenUI();

        UILogic.m_pIns.EndGameOpenPanel();
		// Passing true makes computeScore save the run and process chip unlocks.
		computeScore(true);
	}

    /// <summary>
    /// Clears super-revive and coin absorbing, restores normal music and spawns the revive effect
    /// at the role. It then leaves the game paused while the countdown starts. _rate is passed on
    /// to RoleControl.Revive.
    /// </summary>
    public void Revive(float _rate=1f)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Revive);
        }
        
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);

        SoundController.m_pIns.PlaySoundByName("Revive");
        RoleControl.m_pIns.Revive(_rate);
        SpeedManager.m_pIns.SetEnable(true);
        CameraFocus.m_pIns.Reset();
        AudioManager.m_pIns.SetPause(false);
        MusicController.m_pIns.PlayMusicByIndex(2);
        GameRunningData.m_pIns.UpdateMusicVolume(0.35f);

        EffectFactory.m_pInstance.CreateEffect(
            EFFECT_TYPE.EFFECT_REVIVE, 
            RoleControl.m_pIns.transform.position, 
            RoleControl.m_pIns.transform.rotation);

        PauseGame(true);
        CountDownLogic.m_pIns.CountDownStart();

        // Speed drops by REVIVE_REDUCE_SPEED only when it is above REVIVE_TEST_SPEED, so slower
        // runs keep their speed.
        if (SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
        {
            SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
        }

        ScoreMultipleLogic.m_pIns.ResetMultiply();

        RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount++;
    }

	void InitTips()
	{
        MainPanelLogic.m_pIns.GameStart();
	}

    /// <summary>
    /// The run length is truncated to an int. ProcDistanceTip returns -1 when no tip applies, and
    /// any other value is shown along with a sound.
    /// </summary>
    public void UpdateGameNumberDisplay()
    {
        int _curLen = (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length;

        int _progressVal = RoleRunLogic.m_pIns.ProcDistanceTip(_curLen);

        if (_progressVal != -1)
        {
            MainPanelLogic.m_pIns.ShowDistanceTips(_progressVal);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
    }


    // Share
    public void _invoke_Share()
    {
        if (TutorialManager.m_pIns.m_Enable)
            return;

        // Sharing is blocked during tutorials and while the finish panel cannot be left.
        if (!FinishPanelLogic.m_pIns.CouldExitFinishPanel)
            return;

        FinishPanelLogic.m_pIns.ShareHighScorePanelShow ();
    }

    /// <summary>
    /// Each share entry casts the pay info to PayThreeNet, which throws InvalidCastException for
    /// any other pay type, and then records the click.
    /// </summary>
    public void _invoke_ShareWEIXIN ()
    {
        PayThreeNet payInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; payInfo.ShareWeixin ();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareWEIXIN_CIRCLE ()
    {
        PayThreeNet payInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; payInfo.ShareWeixinCIRCLE();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareQZONE ()
    {
        PayThreeNet payInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; payInfo.ShareQQZone ();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareTENCENT_WEIBO ()
    {
        PayThreeNet payInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; payInfo.ShareTencentWB ();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareSINA ()
    {
        PayThreeNet payInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; payInfo.ShareSina ();
        CollectInfoManager.instance.ClickShareBtn();
    }

    void OnConnectionSuccess( string[] strs )
    {
    }

    void OnConnectionFailed(string[] strs)
    {
    }

    /// <summary>
    /// Returns true only on the PC_THREENET channel when the local version code is lower than the
    /// server's, for example local 5 against server 6. An equal or newer local code is logged and
    /// returns false, as does a null info or any other channel.
    /// </summary>
    bool checkVersion(ServerInfo info)
    {
        if (null != info)
        {
            if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
            {
                PayThreeNet threeNet = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;

                int localVersionCode = threeNet.GetVersionCode();
             
                int serverVersionCode = info.versionCode;

                if (localVersionCode < serverVersionCode)
                    return true;
                else
                    MyDebug.LogError("CheckVerionSuccess: local=" + localVersionCode + ", server=" + serverVersionCode);
            }
        }
        return false;
    }

    /// <summary>
    /// Registers the new-version tip with PopPackageLogic on first use and reuses it after that.
    /// </summary>
    NewVersionTip newVersionTipObj
    {
        get
        {
            if (null == _newVersionTipObj)
            {
                _newVersionTipObj = PopPackageLogic.m_pIns.RegistTip<NewVersionTip>(TipType.HaveNewVersionPanel.ToString());
            }
            return _newVersionTipObj;
        }
    }

    /// <summary>
    /// The update tip and the IAP tip are switched on only by "1", while share, video and the
    /// second IAP tip are on for any value but "0". pay_Channel must parse as an integer. Otherwise
    /// int.Parse throws after the earlier fields are already set.
    /// </summary>
    void OnGetServerControlSuccess(ServerInfo info)
    {
        
        url = info.downloadURL;

        if (info.enableUpdate == "1")
        {
            newVersionTipObj.Show();
        }

        enableShare = (info.enableShare != "0");

        if (enableShare)
            FinishPanelLogic.m_pIns.ShareCodeInit(info.enableShare);

        enableVideo = (info.enableAD != "0");

        enable_IAP_tip = (info.enable_IAP_TIP == "1");

        enableGameWin = (info.enableSecondIAPTip != "0");

        curPayChannel = info.pay_Channel;
        PayThreeNet threeNet = (PayThreeNet)PGIAPManager.sharedInstance.payInfo; 
        threeNet.SetPayChannelID(int.Parse(info.pay_Channel));

    }
    
    void OnGetServerControlFailed()
    {
        
    }


    /// <summary>
    /// The handlers are subscribed only while the component is enabled. OnDisable can remove them
    /// with new delegates because delegates compare equal by target and method.
    /// </summary>
    void OnEnable()
    {
        ServerControl.OnConnectionSuccess += new EventResult(OnConnectionSuccess);
        ServerControl.OnConnectionFailed += new EventResult(OnConnectionFailed);
        ServerControl.OnGetServerControlInfoSuccess += new EventResultWithServerInfo(OnGetServerControlSuccess);
        ServerControl.OnGetServerControlInfoFailed += new EventResultNoParam(OnGetServerControlFailed);

    }
    void OnDisable()
    {
        ServerControl.OnConnectionSuccess -= new EventResult(OnConnectionSuccess);
        ServerControl.OnConnectionFailed -= new EventResult(OnConnectionFailed);
        ServerControl.OnGetServerControlInfoSuccess -= new EventResultWithServerInfo(OnGetServerControlSuccess);
        ServerControl.OnGetServerControlInfoFailed -= new EventResultNoParam(OnGetServerControlFailed);
    }
}
