/*
 * Runs the game's panel navigation. Panels are registered by enum key and loaded from Resources
 * under the UI root, and showing one hides the others and triggers camera, model, pop-up and
 * game-reset side effects chosen per panel. One shared instance lives in m_pIns, set in Awake, and
 * the UI root transforms found there are needed before Init or RegistPanel run. Forward navigation
 * records panels in a PanelHistoryLst. The Escape key in Update passes a chain of guards before
 * BringLastPanelIn cleans up after the panel being left, pops that history and brings the popped
 * panel in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILogic : MonoBehaviour
{
    /// <summary>
    /// Cached result of GetQZLotteryPanel; null until the first call loads it.
    /// </summary>
    private GameObject qzLotteryPanelObj;
    /// <summary>
    /// Set by PushPanel when the lottery panel is recorded and cleared by PanelHistoryLst.ExQueue
    /// when that entry is popped; while true, Back on the main panel is ignored.
    /// </summary>
    public bool inLottorPanel = false;

    /// <summary>
    /// Shared backdrop behind menu panels; bringInPanel shows it for every panel except the main
    /// and pause panels, and StartGameCloseOtherPanel hides it.
    /// </summary>
    public GameObject BackGround;
    public GameObject[] GameStartClosed;

    /// <summary>
    /// Enum key to prefab and object name, filled by RegistPanel; a key is registered at most once,
    /// so later RegistPanel calls for the same key do nothing.
    /// </summary>
    private Dictionary<PANEL_NAME, string> panelNameMap = new Dictionary<PANEL_NAME, string>();
    /// <summary>
    /// bringInPanel iterates over this map, so a panel missing here is never shown or hidden by
    /// navigation.
    /// </summary>
    private Dictionary<PANEL_NAME, BaseWin> panelMap = new Dictionary<PANEL_NAME, BaseWin>();
    /// <summary>
    /// Tweens looked up once when a panel is mapped; a value is null when the panel lacks that
    /// component, hence the null checks before playing.
    /// </summary>
    private IDictionary<PANEL_NAME, TweenScale> panelScaleMap = new Dictionary<PANEL_NAME, TweenScale>();
    /// <summary>
    /// The position tween plays forward when its panel is shown and in reverse when it is hidden.
    /// </summary>
    private IDictionary<PANEL_NAME, TweenPosition> panelPosMap = new Dictionary<PANEL_NAME, TweenPosition>();
    /// <summary>
    /// Filled by initPanelIconMap; a second fill would throw because Dictionary.Add rejects
    /// duplicate keys.
    /// </summary>
    private Dictionary<PANEL_NAME, ALWAYS_ICON> panelIconMap = new Dictionary<PANEL_NAME, ALWAYS_ICON>();

    /// <summary>
    /// Back-navigation history; its last entry is the panel the next pop returns, and each panel
    /// appears in it at most once.
    /// </summary>
    private PanelHistoryLst panelHistoryLst = new PanelHistoryLst();

    /// <summary>
    /// Set by Update when any pop-up package is open, then cleared again by CloseAllPackage.
    /// </summary>
    private bool havePackageShow = false;

    /// <summary>
    /// Shared instance assigned in Awake; other classes and PanelHistoryLst reach UILogic through
    /// it.
    /// </summary>
    public static UILogic m_pIns = null;

    public Transform UIRootTrans
    { get; private set; }
    public Transform PopPackageRootTrans
    { get; private set; }

    /// <summary>
    /// GameObject.Find only returns active objects, so the UI Root and its PopPackage child must be
    /// active when this runs; RegistPanel and LoadPanel parent new panels under UIRootTrans.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        UIRootTrans = GameObject.Find("/UI Root").transform;
        PopPackageRootTrans = GameObject.Find("/UI Root/PopPackage").transform;
    }

    /// <summary>
    /// Picks up registered names with no panelMap entry by finding them as direct children of the
    /// UI root and hiding each one found. An object without a BaseWin logs an error and ends the
    /// whole loop, so later names stay unmapped; a name with no object is logged and skipped.
    /// </summary>
    private void initPanelMap()
    {
        foreach (KeyValuePair<PANEL_NAME, string> kvp in panelNameMap)
        {
            if (!panelMap.ContainsKey(kvp.Key))
            {
                GameObject temp = GameObject.Find("/UI Root/" + kvp.Value);

                if (temp != null)
                {
                    temp.SetActive(false);
                    BaseWin temp_win = temp.GetComponent<BaseWin>();
                    if (temp_win == null)
                    {
                        Debug.LogError("没有找到basewin继承者 ： "+temp.gameObject);
                        break;
                    }

                    panelMap.Add(kvp.Key, temp_win);
                    if (!panelScaleMap.ContainsKey(kvp.Key))
                    {
                        panelScaleMap.Add(kvp.Key, temp_win.gameObject.GetComponentInChildren<TweenScale>());
                        panelPosMap.Add(kvp.Key, temp_win.gameObject.GetComponent<TweenPosition>());
                    }
                }
                else
                {
                    MyDebug.LogError("Some Panel Can Not Be Found!!!" + kvp.Value);
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a panel that was never registered or whose object had no BaseWin.
    /// </summary>
    public BaseWin GetPanel(PANEL_NAME _panel)
    {
        if (panelMap.ContainsKey(_panel))
        {
            return panelMap[_panel];
        }

        return null;
    }

    /// <summary>
    /// Only the first call per key does work: it records the name, instantiates
    /// Resources/Panel/&lt;name&gt; under the UI root at zero local position and unit scale, and
    /// renames the clone so lookups by name match. Repeated calls, such as the pause registration
    /// in BringLastPanelIn, create no second copy.
    /// </summary>
    public void RegistPanel(PANEL_NAME _panel, string _panelName)
    {
        if (!panelNameMap.ContainsKey(_panel))
        {
            panelNameMap.Add(_panel, _panelName);

            Object temp_obj = Resources.Load("Panel/" + _panelName);

            GameObject temp = Instantiate(temp_obj) as GameObject;
            if (temp != null)
            {

                temp.transform.parent = UIRootTrans;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.name = _panelName;

                // Without a BaseWin the clone stays in the scene but gets no panelMap entry, so
                // navigation never shows it, although its tweens are still recorded.
                BaseWin temp_win = temp.GetComponent<BaseWin>();
                if (temp_win == null)
                {
                    Debug.LogError("Error : 面板 -> " + temp.name + " 没有找到basewin");
                }
                else
                {
                    panelMap.Add(_panel, temp_win);
                }

                if (!panelScaleMap.ContainsKey(_panel))
                {
                    panelScaleMap.Add(_panel, temp.GetComponentInChildren<TweenScale>());
                    panelPosMap.Add(_panel, temp.GetComponent<TweenPosition>());
                }
            }
        }
    }

    /// <summary>
    /// Loads a panel outside the registry: an existing direct child of the UI root with that name
    /// is reused, otherwise the prefab is instantiated as in RegistPanel. The result is not added
    /// to panelMap, so bringInPanel never toggles it.
    /// </summary>
    public GameObject LoadPanel(string _panelName)
    {
        Transform tran = UIRootTrans.FindChild(_panelName);
        if (tran != null)
        {
            return tran.gameObject;
        }
        Object temp_obj = Resources.Load("Panel/" + _panelName);
        GameObject temp = Instantiate(temp_obj) as GameObject;
        if (temp != null)
        {
            temp.transform.parent = UIRootTrans;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            temp.name = _panelName;
        }

        // Only a newly created Pop_Handnew starts hidden; a reused child keeps its current active
        // state.
        if (temp.name.Equals("Pop_Handnew"))
            temp.SetActive(false);
        return temp;

    }

    /// <summary>
    /// Loads the panel on first use and returns the same object afterwards.
    /// </summary>
    public GameObject GetQZLotteryPanel()
    {
        if (null == qzLotteryPanelObj)
        {
            qzLotteryPanelObj = LoadPanel("QZLotteryPanel");
        }
        return qzLotteryPanelObj;
    }

    /// <summary>
    /// Activates the target and deactivates every other active mapped panel, running side effects
    /// chosen by the target and by CurPanelName, which here still names the panel being left
    /// because BringIn assigns it afterwards. If the target has no panelMap entry, nothing is shown
    /// while the others are still hidden.
    /// </summary>
    private void bringInPanel(PANEL_NAME _panelName)
    {
		PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);

        if (_panelName != PANEL_NAME.MAIN_PANEL && _panelName != PANEL_NAME.PAUSE_PANEL)
        {
            BackGround.SetActive(true);
        }

        if (_panelName == PANEL_NAME.CHARACTER_PANEL)
        {
            PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
        }
        

        foreach (KeyValuePair<PANEL_NAME, BaseWin> kvp in panelMap)
        {
            if (kvp.Key == _panelName)
            {
                kvp.Value.gameObject.SetActive(true);
                if (panelPosMap[kvp.Key] != null)
                {
                    panelPosMap[kvp.Key].PlayForward();
                }

                // Leaving the init panel hides its icons and prepares the options and redeem
                // button, whatever the target is.
                if(CurPanelName == PANEL_NAME.INIT_PANEL)
                {
                    PopPackageLogic.m_pIns.HideInitPanelIcon();
                    if (OptionPanelLogic.m_pIns != null)
                        OptionPanelLogic.m_pIns.SomeInit();
                    InitPanelLogic.m_pIns.InitRedeemBtn();
                }

                if (_panelName == PANEL_NAME.PAUSE_PANEL)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    GameEndOpenUI();
                }
                else if (_panelName == PANEL_NAME.FINISH_PANEL)
                {
                    CharacterManager.m_pIns.HideAll();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                    FinishPanelLogic.m_pIns.HidePackage();
                    // Finishing a run from the main panel drops the most recent history entry,
                    // sets up the result screen and resets the game; reaching the finish panel
                    // from elsewhere only resets the role and camera focus.
                    if (CurPanelName == PANEL_NAME.MAIN_PANEL)
                    {
                        panelHistoryLst.ExQueue();
                        FinishPanelLogic.m_pIns.ShareAwardTipsInit();
                        FinishPanelLogic.m_pIns.InitShareState(GameUIController.m_pIns.enableShare);
                        FinishPanelLogic.m_pIns.ShowSpecialEffect();
                        HideItemProgress();
                        SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
                        resetGame();

                        PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.CoinAddition);
                    }
                    else
                    {
                        RoleControl.m_pIns.Reset();
                        CameraFocus.m_pIns.ResetToInit();
                    }                    
                }
                else if (_panelName == PANEL_NAME.MAIN_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
					
                    // Hides every other panel and the backdrop, so starting a run leaves only the
                    // main panel visible.
                    m_pIns.StartGameCloseOtherPanel();

                    CharacterManager.m_pIns.HideAll();
		
                }
                else if (_panelName == PANEL_NAME.CHARACTER_PANEL)
                {
                    CharacterPanelLogic.m_pIns.Init();

                    PopPackageLogic.m_pIns.CharacterPanelPopPackage();

                    CharacterPanelLogic.m_pIns.ShowEffect();

                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleSetCamera();

                    
                    HideItemProgress();
                    BossViewLogic.m_pIns.HideHP();
                    // Reaching the character panel from pause or finish resets the run that was
                    // still in progress.
                    if (CurPanelName != _panelName)
                    {
                        if (CurPanelName == PANEL_NAME.PAUSE_PANEL || CurPanelName == PANEL_NAME.FINISH_PANEL)
                        {
                            resetGame();
                        }
                    }
                }
                else if (_panelName == PANEL_NAME.INIT_PANEL)
                {
                    InitPanelLogic.m_pIns.PlayIconAnim();

                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();


                    PopPackageLogic.m_pIns.ShowInitPanelIcon();
                }
                else if (_panelName == PANEL_NAME.UPGRADE_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleSetCamera();

                    // Coming from the powerups panel keeps the current model instead of switching
                    // it.
                    if (CurPanelName != PANEL_NAME.POWERUPS_PANEL)
                    {
                        CharacterManager.m_pIns.ChangeModel();
                    }

                    PopPackageLogic.m_pIns.UpgradePanelPopPackage();

                }
                else if (_panelName == PANEL_NAME.POWERUPS_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();

                    PopPackageLogic.m_pIns.PowerupPanelPopPackage();
                }
                else if (_panelName == PANEL_NAME.RANK_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }

                else if (_panelName == PANEL_NAME.PKCONTRASTPANEL)
                {
                    CharacterManager.m_pIns.HideAll();

                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                    // As with the finish panel, the most recent history entry is dropped and the
                    // run reset.
                    panelHistoryLst.ExQueue();
                    HideItemProgress();
                    PKProgressbar.m_pIns.ResetProgress();
                    NPCViewLogic.m_pIns.HideHP();
                    resetGame();
                }
                else if (_panelName == PANEL_NAME.ITEMBEGIN_PANEL)
                {
                    PopPackageLogic.m_pIns.ItemBeginPanelPopPackage();

                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();

                    PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.CoinAddition);
                }
                else if (_panelName == PANEL_NAME.CURRANKRULE_PANEL)
                {
                    // The rank view is refreshed only when the rule panel opens from the character
                    // panel.
                    if (CurPanelName == PANEL_NAME.CHARACTER_PANEL)
                    {
                        RankViewManager.m_pIns.RefreshShow();
                    }
                }
                else
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }


				// These VIP tips run after the chain above, in addition to the default camera
				// setup these panels get there.
				if (_panelName == PANEL_NAME.DAILYLOG_PANEL)
				{
					PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.DailyAward);
				}
				if(_panelName == PANEL_NAME.PKENTERANCEPANEL)
				{
					PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.PkFree);
				}
            }
            else
            {
                if (kvp.Value.gameObject.activeSelf)
                {
                    // Opening pause over the main panel leaves the main panel and any other active
                    // panel visible underneath.
                    if (CurPanelName == PANEL_NAME.MAIN_PANEL && _panelName == PANEL_NAME.PAUSE_PANEL)
                    {
                        continue;
                    }
                    if (panelPosMap[kvp.Key] != null)
                    {
                        panelPosMap[kvp.Key].PlayReverse();
                    }

                    kvp.Value.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Resets the run through GameUIController and switches the music to track index 6.
    /// </summary>
    private void resetGame()
    {
        GameUIController.m_pIns.ResetGame();
        MusicController.m_pIns.PlayMusicByIndex(6);
    }


    private void initPanelIconMap()
    {
        panelIconMap.Add(PANEL_NAME.INIT_PANEL, ALWAYS_ICON.MAINMENU);
        panelIconMap.Add(PANEL_NAME.MAIN_PANEL, ALWAYS_ICON.PAUSE);
        panelIconMap.Add(PANEL_NAME.PAUSE_PANEL, ALWAYS_ICON.BACKARROW);

    }

    /// <summary>
    /// Records the panel itself in history, then shows it.
    /// </summary>
    public void BringPanelIn(PANEL_NAME _panelName)
    {
        panelHistoryLst.EnQueue(_panelName);

        BringIn(_panelName);
    }

    /// <summary>
    /// Records a panel in history without showing it, setting where Back returns;
    /// Invoke_BringInRankLstPanel uses it this way after bringing in the rank list.
    /// </summary>
    public void PushPanel(PANEL_NAME _panelName)
    {
        if (_panelName == PANEL_NAME.LOTTERY_PANEL)
        {
            inLottorPanel = true;
            PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
        }
        panelHistoryLst.EnQueue(_panelName);
    }

    /// <summary>
    /// Drops the most recent history entry without showing anything.
    /// </summary>
    public void ExPanel()
    {
        panelHistoryLst.ExQueue();
    }

    /// <summary>
    /// Back navigation: cleanup for the panel being left may stop early to block Back or show a
    /// confirmation first, and may drop extra history entries; then the last entry is popped and
    /// brought in. Example: from a panel with no case here and history [INIT_PANEL,
    /// CHARACTER_PANEL], Back brings in CHARACTER_PANEL and leaves [INIT_PANEL].
    /// </summary>
    public void BringLastPanelIn()
    {
        // Back during play opens the pause panel on top of MAIN_PANEL, and the pop at the end
        // brings in PAUSE_PANEL, which the pre-run panel and the pause panel's resume push; it is
        // skipped until the run has really started, and during the boss intro, the lottery or a
        // tutorial.
        if (CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            if (!CameraFocus.GameStartTruly || CameraFocus.BossAnimStart || inLottorPanel || TutorialManager.m_pIns.m_Enable)
            {
                return;
            }

            // Before pausing, PK runs reset the role's slip and other runs reset the active boss's
            // time scale when a boss is running.
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                RoleControl.m_pIns.ResetSlip();
            }
            else
            {
                if (BossLogicManager.m_pIns.CurBossLogic != null) BossLogicManager.m_pIns.CurBossLogic.ResetTimeScale();
            }
            // Registration instantiates the pause panel only on the first pause; later pauses
            // activate the same object.
            RegistPanel(PANEL_NAME.PAUSE_PANEL, "PausePanel");
            panelMap.GetValueByKey(PANEL_NAME.PAUSE_PANEL).gameObject.SetActive(true);

            // When this channel flag is set, the payment script's own pause view is shown as well.
            if(GameRunningData.m_pIns.m_bIsBaiduChannel)
            {
                PayThreeNet baiduScript = PGIAPManager.sharedInstance.payInfo as PayThreeNet;

                baiduScript.ShowBaiduPause();
            }
        }
        else if (CurPanelName == PANEL_NAME.INIT_PANEL)
        {
            // Back on the init screen asks about exiting and never pops history.
            InitPanelLogic.m_pIns.Invoke_ShowExitGameTip();
            return;
        }
        else if (CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterManager.m_pIns.HideAll();
        }
        else if (CurPanelName == PANEL_NAME.PAUSE_PANEL)
        {
            // While QinZiLogic reports the mode active, Back hands over to ExitInPlayQinZiGame and
            // stops.
            if (QinZiLogic.m_pIns.IsInQinZiMode)
            {
                QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
                SoundController.m_pIns.PlaySoundByName("Button");
                return;
            }
            else if (QinZiPanelLogic.m_pIns.QinZiExitFromGame)
            {
                // After a mode exit from the game, two history entries are dropped, three when
                // CurrentGameNum is 2, and the run is reset before the pause cleanup continues.
                panelHistoryLst.ExQueue();
                panelHistoryLst.ExQueue();
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    panelHistoryLst.ExQueue();
                }
                QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;
                resetGame();
            }

            // In a PK run the first Back from pause shows the exit pop-up and stops; once
            // HaveShowExitInGame is set, Back goes on to give up the run.
            if (PKRunningLogic.m_pIns.BeInPKModel && (!PKEntrancePanelLogic.m_pIns.HaveShowExitInGame))
            {
                PKEntrancePanelLogic.m_pIns.ShowExitInGamePop();
                return;
            }

            GameRunningData.m_pIns.m_BIsAnswerRound = false;



            MBSystem.m_pIns.Reset();
            HideItemProgress();
            BossViewLogic.m_pIns.HideHP();
            CameraController.m_pIns.MainPanelRoleResetCamera();
            GameEndOpenUI();
            // A PK run ends here: the run is reset, one history entry dropped and the give-up
            // handler invoked, and this method returns without bringing in a panel.
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                CameraController.m_pIns.CharacterPanelRoleResetCamera();
                PKProgressbar.m_pIns.ResetProgress();
                resetGame();
                panelHistoryLst.ExQueue();
                PKEntrancePanelLogic.m_pIns.Invoke_ArchivePopGiveUp();
                return;
            }
        }
        else if (CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            // Back is blocked on the finish panel during the upgrade tutorial and during any
            // forced upgrade, powerup or restart flow.
            if (GameRunningData.m_pIns.m_bIsTutorialUpgrade)
            {
                return;
            }

            if (FinishPanelLogic.m_pIns.IsForceIntoUpgrade
                || Singleton<PowerupLogic>.Instance.IsForcePowerup || FinishPanelLogic.m_pIns.IsForceRestart)
            {
                return;
            }

            if (QinZiLogic.m_pIns.IsInQinZiMode)
            {
                QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
                return;
            }
            else if (QinZiPanelLogic.m_pIns.QinZiExitFromGame)
            {
                // Same history trimming as in the pause case, but without resetting the run.
                panelHistoryLst.ExQueue();
                panelHistoryLst.ExQueue();
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    panelHistoryLst.ExQueue();
                }
                QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;

            }

            FinishPanelLogic.m_pIns.StopSpecialEffect();
        }
        else if(CurPanelName == PANEL_NAME.UPGRADE_PANEL)
        {
            // A forced role upgrade blocks Back; a forced powerup lets it through but first shows
            // the finger prompt at a fixed screen point.
            if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole)
            {
                return;
            }

            if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
            {
                TutorialDialogManager.m_pIns.ForceClick(new Vector3(145f, 417.4f, 0), "FingerAnim");
            }

            CharacterManager.m_pIns.ResetModel();

            UpgradePanelLogic.m_pIns.DestroyLevelUpEff();
        }else if(CurPanelName == PANEL_NAME.POWERUPS_PANEL)
        {
            // Blocked during a forced powerup or the SDK login state; during a forced restart the
            // scroll bar resets and a finger prompt is shown before Back continues.
            if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
            {
                return;
            }
			if (LayoutManager4360SDK.m_pIns.Is360LoginState)
			{
				return ;
			}
            if (FinishPanelLogic.m_pIns.IsForceRestart)
            {
                PowerupsPanelLogic.m_pIns.ResetScrollBar();
                TutorialDialogManager.m_pIns.ForceClick(new Vector3(139f, 338.1f, 0), "FingerAnim");
            }
        }
        else if (CurPanelName == PANEL_NAME.QINZI_PANEL)
        {
            // Three entries are dropped, plus a fourth and a mode reset when CurrentGameNum is not
            // 1; the mode flag is then cleared.
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();
            if (QinZiLogic.m_pIns.CurrentGameNum != 1)
            {
                panelHistoryLst.ExQueue();
                QinZiPanelLogic.m_pIns.ExitQinZiReset();
            }
            QinZiLogic.m_pIns.IsInQinZiMode = false;
        }
        else if (CurPanelName == PANEL_NAME.QINZIRESULT_PANEL)
        {
            QinZiPanelLogic.m_pIns.ExitQinZiReset();
        }
        else if (CurPanelName == PANEL_NAME.PKTREEVIEWPANEL)
        {
            // The first Back shows the exit confirmation and stops; once it has been shown, two
            // entries are dropped and navigation continues.
            if (!PKEntrancePanelLogic.m_pIns.HaveShowExit)
            {
                PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
                return;
            }
            else
            {
                panelHistoryLst.ExQueue();
                panelHistoryLst.ExQueue();
            }
        }
        else if (CurPanelName == PANEL_NAME.PKLOSEORGIVEUPPANEL)
        {
            // Back accepts the award and resets the PK state before dropping two entries.
            PKLoseOrGiveUpPanelLogic.m_pIns.AcceptAward();
            PKEntrancePanelLogic.m_pIns.PKReset();
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();

        }
        else if (CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            PKEntrancePanelLogic.m_pIns.PKReset();
            PKLogic.m_pIns.NPCReset(false);
        }
        else if (CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            CharacterManager.m_pIns.ResetModel();
        }

        // After BringIn, CurPanelName already names the popped panel, so the mail check below
        // refers to the newly shown panel.
        PANEL_NAME temp_panel = panelHistoryLst.ExQueue();
        BringIn(temp_panel);

        SoundController.m_pIns.PlaySoundByName("Button");

        if(CurPanelName == PANEL_NAME.MAIL_PANEL)
        {
            MailViewManager.m_pIns.RefreshShow();
        }
    }


    /// <summary>
    /// Shows the panel without touching history and only then updates CurPanelName, so bringInPanel
    /// still sees the previous panel.
    /// </summary>
    public void BringIn(PANEL_NAME _panelName)
    {
        bringInPanel(_panelName);

        CurPanelName = _panelName;
    }

    /// <summary>
    /// Shows the init panel and records it as the first history entry.
    /// </summary>
    private void initPanel()
    {
        BringPanelIn(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Hides every mapped panel except the main panel, active or not, and hides the backdrop.
    /// </summary>
    public void StartGameCloseOtherPanel()
    {
        foreach (KeyValuePair<PANEL_NAME, BaseWin> kvp in panelMap)
        {
            if (kvp.Key != PANEL_NAME.MAIN_PANEL)
            {
                kvp.Value.gameObject.SetActive(false);
            }
        }

        BackGround.SetActive(false);

        GameStartCloseUI();
    }



    public void EndGameOpenPanel()
    {
        BackGround.SetActive(true);
    }

    public void SetBackGround(bool _show)
    {
        BackGround.SetActive(_show);
    }


    public void GameStartCloseUI()
    {
    }



    public void GameEndOpenUI()
    {
    }

    public PANEL_NAME CurPanelName
    { get; private set; }

    #region inherit MonoBehaviour methods

    /// <summary>
    /// Must run after Awake, since the lookups need the UI root. Panels are mapped before the init
    /// panel is shown, and a second call would throw in initPanelIconMap.
    /// </summary>
    public void Init()
    {
        initPanelMap();
        initPanelIconMap();
        initPanel();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is also the Android back key; each early return below swallows the press without
        // navigating.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Ignored during a tutorial or while the question box animation plays.
            if (TutorialManager.m_pIns.m_Enable || QuestionLogic.Instance.BoxAnimPlaying)
            {
                return;
            }

            // An open pre-war answer panel is closed by quitting its answer.
            if (PreWarAnswerPanelLogic.m_pInstance != null && PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf)
            {
                PreWarAnswerPanelLogic.m_pInstance.AnswerQuit();
                return;
            }

            if (PayManager.m_pIns.purchaseSuccess)
            {
                return;
            }

            // Some panels handle Back themselves (pause resumes the game, the mode panel uses its
            // return button) and some ignore it; the rank panel resets its model and falls
            // through.
            if (CurPanelName == PANEL_NAME.PAUSE_PANEL)
            {
                PausePanelLogic.m_pIns.Invoke_BackToGame();
                return;
            }
            else if (CurPanelName == PANEL_NAME.QINZIRESULT_PANEL)
            {
                return;
            }
            else if (CurPanelName == PANEL_NAME.QINZI_PANEL)
            {
                QinZiPanelLogic.m_pIns.Invoke_QinZiReturnBtn();
                return;
            }
			else if (CurPanelName == PANEL_NAME.RANK_PANEL)
			{
				RankPanelLogic.m_pIns.ResetModelAbout();
			} 
			else if (CurPanelName == PANEL_NAME.PKCONTRASTPANEL)
            {
				return;
            }
            else if(CurPanelName== PANEL_NAME.PKTREEVIEWPANEL)
            {
                if (!PKEntrancePanelLogic.m_pIns.HaveShowExit)
                {
                    PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
                }
                return;
			}
			else if (CurPanelName == PANEL_NAME.LOTTERY_PANEL)
			{
				return;
			}

            // In the answer state the question panel's return handler runs, and processing
            // continues.
            if(QuestionPanelLogic.m_pIns != null && QuestionPanelLogic.m_pIns.CurQuestionState == QuestionState.ANSWER)
            {
                QuestionPanelLogic.m_pIns.Invoke_ReturnYesForUILogic();
            }

			// HideHighScoreShareTip is called only when no shop purchase is open, and its result
			// decides whether the press is consumed.
			if (MainPanelLogic.m_pIns.buyItem)
            {
                MainPanelLogic.m_pIns.Invoke_ReturnFromShop();
                return;
            }
            else if (FinishPanelLogic.m_pIns.HideHighScoreShareTip())
                return;
			
			#region add support pop package close
            else if (PopPackageLogic.m_pIns.IsShowPKIF)
            {
                PopPackageLogic.m_pIns.Invoke_CloseIconFacePackage();
                return;
            }

            // Finds the first open package; entries 2 and 16 also get the close callback. An open
            // package marks havePackageShow so the whole set is closed below.
            for (int i = 0; i < PopPackageLogic.m_pIns.AllPackageParObjLst.Count; i++)
			{
                GameObject tempObj = PopPackageLogic.m_pIns.AllPackageParObjLst[i];

                if (tempObj.gameObject.activeSelf)
				{
				    if (i == 2 || i == 16)
				    {
                        Debug.LogError("uilogic-----callback");
                        PopPackageLogic.m_pIns.Invoke_ClosePackageCallback();
				    }
					havePackageShow = true;
					if (QuestionPanelLogic.m_pIns != null)
					{
                        QuestionPanelLogic.m_pIns.BuyQuesChance = false;
					}
					break;
				}
			}
			#endregion

			// Priority: open packages are closed, then a pending resurrect offer is declined, then
			// a locked lottery, a ranked finish or the login state ignore the press; only
			// otherwise does Back navigate.
			if (havePackageShow)
            {
                CloseAllPackage();
            }
            else if (GameUIController.m_pIns.haveShowResurrect)
            {
				 MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
			}
			else if(PKLotteryPanel.m_pIns!=null && !PKLotteryPanel.m_pIns.CanClick)
			{
				return;
			}
			else if(PrixLogic.Instance.IsInRankModel && CurPanelName == PANEL_NAME.FINISH_PANEL)
			{
				return;
			}
			else if (MISDKLoginManager.m_pIns.IsMILoginState)
			{
				return;
			}
            else
            {


                BringLastPanelIn();
            }
        }
    }
    #endregion

    /// <summary>
    /// Hides every package object, not only the open one, and clears the role-purchase flag on
    /// UnLockCharacterWin.
    /// </summary>
    private void CloseAllPackage()
    {


        foreach (GameObject tempPackageObj in PopPackageLogic.m_pIns.AllPackageParObjLst)
        {
            tempPackageObj.SetActive(false);
        }
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;

        havePackageShow = false;
    }

    /// <summary>
    /// Shows the rank list, then records the init panel, so Back from the rank list returns to the
    /// init panel.
    /// </summary>
    public void Invoke_BringInRankLstPanel()
    {
        m_pIns.BringIn(PANEL_NAME.RANKLST_PANEL);
        m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
    }
    /// <summary>
    /// Does nothing when no ProgressManager instance exists.
    /// </summary>
    public void HideItemProgress()
    {
        if (ProgressManager.m_pIns != null)
        {
            ProgressManager.m_pIns.Reset();
        }
    }
}

/// <summary>
/// Stack-like history of panel keys without duplicates; the last entry is the most recent and the
/// one the next pop returns.
/// </summary>
public class PanelHistoryLst
{
    private List<PANEL_NAME> panelHistory;



    public PanelHistoryLst()
    {
        panelHistory = new List<PANEL_NAME>();
    }

    /// <summary>
    /// An existing entry is moved to the end instead of being added twice. Example: [INIT_PANEL,
    /// CHARACTER_PANEL] plus INIT_PANEL gives [CHARACTER_PANEL, INIT_PANEL].
    /// </summary>
    public void EnQueue(PANEL_NAME _panelName)
    {
        if (panelHistory.Contains(_panelName))
        {
            panelHistory.Remove(_panelName);
        }

        panelHistory.Add(_panelName);
    }

    /// <summary>
    /// Removes and returns the last entry; since entries are unique, Remove deletes exactly that
    /// one. Popping the lottery panel clears UILogic's inLottorPanel flag, and an empty history
    /// yields INIT_PANEL without changing anything.
    /// </summary>
    public PANEL_NAME ExQueue()
    {
        if (panelHistory.Count > 0)
        {
            var rtnPanel = panelHistory[panelHistory.Count - 1];
            if (rtnPanel == PANEL_NAME.LOTTERY_PANEL)
            {
                UILogic.m_pIns.inLottorPanel = false;
            }
            panelHistory.Remove(rtnPanel);
            return rtnPanel;
        }

        return PANEL_NAME.INIT_PANEL;
    }

    /// <summary>
    /// Like ExQueue but leaves the history unchanged and does not touch the lottery flag.
    /// </summary>
    public PANEL_NAME GetLastPanel()
    {
        if (panelHistory.Count > 0)
        {
            var lastPanel = panelHistory[panelHistory.Count - 1];
           
            return lastPanel;
        }

        return PANEL_NAME.INIT_PANEL;
    }
}
