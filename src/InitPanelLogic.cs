/*
 * Drives the start screen. On Awake it becomes the singleton and hooks tutorial dialog changes, so
 * the lazily created skip button is shown only early in the tutorial on the init or main panel.
 * Most buttons open another panel in three steps: register it with UILogic, bring it in, then push
 * this init panel. While the tutorial is enabled, most entries return early, and the start button
 * runs the tutorial dialog instead. Mail and rank lists come from the server behind a loading
 * animation that each callback hides.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using System.Collections;
using LitJson;
using NetLogic;

public class InitPanelLogic : BaseWin
{
    #region Member

    #region Window

    /// <summary>
    /// Created on first access through gameExitTipObj, not in Awake.
    /// </summary>
    private GameExitTip _gameExitTipObj;

    #endregion

    #region ItemSetting
    public UISprite BG;
    public Transform LastBG;
    /// <summary>
    /// Set by HideSkipBtn and cleared by RefreshSkipBtn. While it is true, dialog index changes
    /// keep the skip button hidden.
    /// </summary>
    private bool bInCameraAnim;

    public GameObject[] TutorHidQinZi;
    public GameObject Finger;

    public UIPlayTween[] InitPanelCloseTween;
    /// <summary>
    /// Created in Awake. RegistTween appends to it, OpenTween re-enables every entry, and starting
    /// the tutorial disables them. No code here removes entries, so a tween registered twice
    /// appears twice.
    /// </summary>
    private IList<UIPlayTween> forceColseTweenLst;


    #endregion

    public Animation startAnim;
    bool havePlay = false;

    public GameObject BackBtn;
    public GameObject SetBtn;
    public GameObject MailBtn;

    #endregion

    #region UnderlyingDatum

    private static InitPanelLogic _pIns = null;
    

    #endregion

    #region Properties

    #region Singleton

    /// <summary>
    /// If no instance has awoken yet, it first asks UILogic to register the init panel and then
    /// returns _pIns. The result is non-null only if that registration led Awake to run.
    /// </summary>
    public static InitPanelLogic m_pIns
    {
        get
        {
            if (null == _pIns)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.INIT_PANEL, "InitPanel");
            }

            return _pIns;
        }
        private set { _pIns = value; }
    }

    private GameExitTip gameExitTipObj
    {
        get
        {
            if (null == _gameExitTipObj)
            {
                // Registered and bound to this panel once, so later Show calls reuse the same tip.
                _gameExitTipObj = PopPackageLogic.m_pIns.RegistTip<GameExitTip>("GameExitTip");
                _gameExitTipObj.Init(this);
            }

            return _gameExitTipObj;
        }
    }

    #endregion
    #endregion

    #region Events & Delegates
    void Awake()
    {
        m_pIns = this;

        // Each dialog index change re-evaluates the skip button through refreshSkipBtn.
        TutorialDialogManager.OnDialogIndexChangeEvent += refreshSkipBtn;

        // RegistTween adds to this list, so calling it before Awake would hit a null list.
        if (null == forceColseTweenLst)
        {
            forceColseTweenLst = new List<UIPlayTween>();
        }

        // Requires a TweenPosition on the same object. When that tween finishes, the pop-up UI
        // under freshRoot is refreshed.
        EventDelegate.Add(this.GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
        });

        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveLastBG(LastBG);
    }

    private void refreshSkipBtn(int _index)
    {
        // The button is hidden first and shown only if every condition holds. For example, index
        // 14 on the main panel shows it, while index 15 never does.
        StepBtn.SetActive(false);
        if (_index < 15 && !bInCameraAnim && TutorialManager.m_pIns != null && TutorialManager.m_pIns.m_Enable)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.INIT_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                StepBtn.SetActive(true);
            }
        }
    }

    public void HideSkipBtn()
    {
        // The flag is set before hiding, so dialog changes during the camera animation leave the
        // button hidden.
        bInCameraAnim = true;

        StepBtn.SetActive(false);
    }

    public void RefreshSkipBtn()
    {
        bInCameraAnim = false;

        StepBtn.SetActive(false);
        // Reads the index from TutorialDialogManager instead of an argument, with the same
        // threshold of 15 and the same panel check.
        if (TutorialDialogManager.m_pIns != null && TutorialDialogManager.m_pIns.DialogIndex < 15 && TutorialManager.m_pIns.m_Enable)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.INIT_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
            {
                StepBtn.SetActive(true);
            }
        }
    }

    public void ShowTutorHidQinZi(bool _set)
    {
        // Tutorial-hidden objects and close tweens follow _set, while the finger pointer gets the
        // opposite state.
        for (int i = 0; i < TutorHidQinZi.Length; i++)
        {
            TutorHidQinZi[i].SetActive(_set);
        }

        for (int i = 0; i < InitPanelCloseTween.Length; i++)
        {
            InitPanelCloseTween[i].enabled = _set;
        }

        Finger.SetActive(!_set);
    }

    public void RegistTween(UIPlayTween _playTween)
    {
        forceColseTweenLst.Add(_playTween);
    }

    /// <summary>
    /// 打开关闭状态暂存项
    /// </summary>
    public void OpenTween()
    {
        for (int i = 0; i < forceColseTweenLst.Count; i++)
        {
            forceColseTweenLst[i].enabled = true;
        }
    }

    #endregion

    #region Functions
    public void Invoke_CharacterPanel()
    {
        CollectInfoManager.instance.GuideEvent("Guide_GoStart");
        CollectInfoManager.GameLogin();

        //--------------------------------------------------------------------酷到后先判断是否在游戏时间段内
        if(GameRunningData.m_pIns.m_bIsKugouChannel)
        {
            // The cast expects PayThreeNet; any other pay info type throws InvalidCastException.
            PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            pay.YKLoading();
        }

        // Enabled tutorial plus unfinished key node starts dialog 0 here. The early return skips
        // the timer, the character panel, the package pop-up and the button sound.
        if (TutorialManager.m_pIns.m_Enable&&!TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            Finger.SetActive(false);

            TutorialDialogManager.m_pIns.TutorialDialogLogic(0);
            SoundPlayerController.m_pIns.PlaySoundByName("BigHead_", "Tutorial");

            //--------------------------------把状态暂存项关闭，否者会在教学过程中返回时把主界面会错误默认归位
            for (int i = 0; i < forceColseTweenLst.Count; i++)
            {
                forceColseTweenLst[i].enabled = false;
            }

            return;
        }

        TimeLimitActivityColdDown.instance.m_bIsStart = true;//-------------------首次点击START启动计时--------
        // Bringing in the character panel and pushing the init panel is the same pair most entries
        // here use.
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);

        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        //------------------------------显示铁面侠礼包界面

        if (GameUIController.m_pIns.enable_IAP_tip) PopPackageLogic.m_pIns.OpenAllHeroPackage();

        //------------------中文最后提示2分钟商品存在下必须检测下拆礼物界面状态并清理
        UnLockCharacterWin.m_pInstance.OnExit();

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_HelpPanel()
    {

    }

    public void Invoke_CreditPanel()
    {
        // The daily log is registered, filled through its instance, then brought in. Unlike the
        // other entries, it pushes OPTIONS_PANEL rather than INIT_PANEL.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
        DailyLogPanel.m_pIns.ShowDailyLog();
        UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.OPTIONS_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_OptionsPanel()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.OPTIONS_PANEL, "OptionsPanel");
        GameRunningData.m_pIns.RegistOption();
        UILogic.m_pIns.BringIn(PANEL_NAME.OPTIONS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_ShowExitGameTip()
    {
        // Ignored during the tutorial. Otherwise exit goes through the pay object, while
        // DefaultExit shows the local confirmation tip.
        if (TutorialManager.m_pIns.m_Enable) return;

        PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        pay.Exit();
    }

    public void DefaultExit()
    {
        // Accessing gameExitTipObj creates and initialises the tip on first use.
        gameExitTipObj.Show(true);
    }

    public void Invoke_ExitGameTipYes()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        Application.Quit();
    }

    public void Invoke_ExitGameTipNo()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameExitTipObj.Show(false);
    }

    public void PlayIconAnim()
    {
    }

    private void delayPlayAnim()
    {
    }

    void Update()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.INIT_PANEL && startAnim.gameObject.activeSelf && !startAnim.isPlaying)
        {
        }
    }

    public void InitRedeemBtn()
    {
        // True when there is no tutorial manager, or when the tutorial is enabled with its key
        // node unfinished. In that case the back and settings buttons and the tutorial-hidden
        // objects are hidden, and the finger is shown.
        bool _bIsTrue = (TutorialManager.m_pIns == null || (TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode()));

        BackBtn.SetActive(!_bIsTrue);
        SetBtn.SetActive(!_bIsTrue);
        ShowTutorHidQinZi(!_bIsTrue);
    }

    /// <summary>
    /// 显示对战
    /// </summary>
    public void Invoke_ShowPK()
    {
        if (TutorialManager.m_pIns.m_Enable) return;

        // An active PK event with an unregistered account leads to the registration panel, titled
        // to continue to the PK entrance. Otherwise the PK entrance opens directly.
        if (Singleton<PKActivityManager>.Instance.IsActive() && !UserAccount.Instance.IsRegisted)//--------------检测是否开启对战活动
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.REGIST_PANEL, "RegistPanel");

            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);//------------------------打开注册界面
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            RegistPanel.m_pIns.InitTitle("加入对战赛", PANEL_NAME.PKENTERANCEPANEL);//----加入对战赛  加入大奖赛
        }
        else
        {
            // Before entering PK, the iron-face package is also shown when that hero's state is 0
            // and IAP tips are enabled.
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == 0 && GameUIController.m_pIns.enable_IAP_tip)
            {
                PopPackageLogic.m_pIns.IsShowPKIF = true;
                PopPackageLogic.m_pIns.ShowIconFacePackage();
            }

            PKEntrancePanelLogic.m_pIns.Init();
            UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

            SoundController.m_pIns.PlaySoundByName("Button");
        }
    }

    #region Step Btn

    [SerializeField]
    private UIButton StepBtnPrefab;
    private GameObject stepBtn;
    public GameObject StepBtn
    {
        get
        {
            if (null == stepBtn)
            {
                // Created on first access from the prefab, parented under the pop-up root at a
                // fixed local position, with its click running Invoke_StepTutor. Any read of
                // StepBtn, even one that only hides it, creates the button.
                UIButton _ins = Instantiate(StepBtnPrefab) as UIButton;
                EventDelegate.Set(_ins.onClick, () =>
                {
                    Invoke_StepTutor();
                });
                stepBtn = _ins.gameObject;
                stepBtn.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
                stepBtn.transform.localPosition = new Vector3(145.0f, 351.27f, 0.0f);
                stepBtn.transform.localRotation = Quaternion.identity;
                stepBtn.transform.localScale = Vector3.one;
            }

            return stepBtn;
        }
    }

    /// <summary>
    /// 教学跳过按钮响应
    /// </summary>
    public void Invoke_StepTutor()
    {
        // Resets the game and music, then skips the tutorial and sets dialog index 14. That index
        // is still under the threshold of 15, so the button is hidden explicitly below.
        GameUIController.m_pIns.ResetGame();
        MusicController.m_pIns.PlayMusicByIndex(6);
        TutorialDialogManager.m_pIns.SkipTutorial();
        TutorialDialogManager.m_pIns.DialogIndex = 14;
        FinishPanelLogic.m_pIns.Force_SkipTutorial();
        StepBtn.SetActive(false);
        UILogic.m_pIns.HideItemProgress();
        CollectInfoManager.instance.GuideEvent("Guide_Skip");

        //--------------------------------------------------------------------酷到后判断游戏时间开始游戏
        if (GameRunningData.m_pIns.m_bIsKugouChannel)
        {
            PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            pay.YKLoading();
        }
    }

    public void UpdateStepBtnPos()
    {
        // Moves the skip button to a second fixed spot; reading StepBtn creates it if needed.
        StepBtn.transform.localPosition = new Vector3(102.24f, 320.31f, 0);
    }


    #endregion
    public void Invoke_OpenMailPanel()
    {
        // The mail panel opens at once. For a registered account, the list is then requested by
        // UID with a loading animation that either callback turns off.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.MAIL_PANEL, "MailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        //--------------------------刷新邮件列表
        if (UserAccount.Instance.IsRegisted)
        {
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, false);
            Singleton<ServerLogic>.Instance.GetMailLst(UserAccount.Instance.UID, refreshMailLstSuccess, refreshMailLstFail);
        }
    }

    private void refreshMailLstSuccess(string _mailJson)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        // Only the segment after the first '|' is parsed, so text after any further '|' is
        // dropped. For example, "a|{\"mail\":[]}" parses {"mail":[]}, and its mail entry goes to
        // MailManager with the view callback.
        Singleton<MailManager>.Instance.Init(JsonMapper.ToObject(_mailJson.Split('|')[1])["mail"], MailViewManager.m_pIns.ShowMailInfo);
    }

    private void refreshMailLstFail(string _err)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        PopPackageLogic.m_pIns.ShowRequestFail("您的网络连接有问题，请稍后重试！");
    }

    public void Invoke_EnterRankModel()
    {

        // The checks run in order: the tutorial returns silently, an inactive event shows a
        // message, and an unregistered account is sent to registration.
        if (TutorialManager.m_pIns.m_Enable) return;

        if (!Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            PopPackageLogic.m_pIns.ShowRequestFail("大奖赛活动暂未开启，请稍后再试！");
            return;
        }

        if (!UserAccount.Instance.IsRegisted)
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.REGIST_PANEL, "RegistPanel");

            UILogic.m_pIns.BringIn(PANEL_NAME.REGIST_PANEL);//------------------------打开注册界面
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
            RegistPanel.m_pIns.InitTitle("加入大奖赛", PANEL_NAME.RANKLST_PANEL);//----加入对战赛  加入大奖赛
        }
        else
        {
            //-------------请求大奖赛数据
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, false);
            // The rank panel is registered, preset and brought in right away, before the server
            // answers; getRankLstSuccess fills it later.
            UILogic.m_pIns.RegistPanel(PANEL_NAME.RANKLST_PANEL, "CurRankPanel");
            Singleton<ServerLogic>.Instance.GetRankLstInfo(UserAccount.Instance.UID, getRankLstSuccess, getRankLstFail);
            RankPanel.m_pIns.PreSet();
            UILogic.m_pIns.BringIn(PANEL_NAME.RANKLST_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
    }

    private void getRankLstSuccess(string _rankJson)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        // Activity status is checked again on reply. If the activity has ended in the meantime,
        // the last list is shown and the reply is not parsed.
        if (Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            JsonData _jsonHandle = JsonMapper.ToObject(_rankJson.Split('|')[1]);
            Singleton<ClientRankLogic>.Instance.UpdateCurRankLst(_jsonHandle, false);
            RankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        else
        {
            RankPanel.m_pIns.Invoke_ShowLastRankLst();
        }
    }

    private void getRankLstFail(string _param)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        PopPackageLogic.m_pIns.ShowRequestFail("网络请求失败，请稍后重试！");
    }

    /// <summary>
    /// 开启铁面侠权限面板
    /// </summary>
    public void Invoke_EnterVipSystemPanel()
    {
        // Ignored during the tutorial. Otherwise the VIP panel is registered, shown and entered,
        // with a button sound.
        if (TutorialManager.m_pIns.m_Enable) return;

        UILogic.m_pIns.RegistPanel(PANEL_NAME.VIPSYSTEM_PANEL, "VIPInfoPannel");
        UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        VipSystemPanelLogic.m_pIns.OnEnter();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public GameObject GiveGemTips;

    private void OnEnable()
    {
        Singleton<PrixLogic>.Instance.GameFinish_Rank();//------------------------------------用于游戏结算通知所有后台需要在游戏结算要做的经济逻辑

        // Runs each time the panel is enabled, refreshing tutorial-dependent buttons.
        InitRedeemBtn();

        // The gem tip shows only at VIP level 0.
        GiveGemTips.SetActive(Singleton<VipRunningData>.Instance.CurVipLevel == 0);
    }

    public void Invoke_EnterActivityCenter()
    {
        if (TutorialManager.m_pIns.m_Enable) return;

        UILogic.m_pIns.RegistPanel(PANEL_NAME.ACTIVITYCENTER_PANEL, "ActivityCenterPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.ACTIVITYCENTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        // The activity list is handed to the view and the display refreshed after the panel is
        // brought in.
        ActivityViewManager.m_pIns.ShowMailInfo(Singleton<ActivityItemManager>.Instance.ItemLst);
        ActivityViewManager.m_pIns.RefreshShow();
    }
    /// <summary>
    /// 邮件面板图标数字刷新位置
    /// </summary>
    [SerializeField]
    private UILabel mailNewCountTxt;

    public UILabel GetMailNewCountTxt()
    {
        return mailNewCountTxt;
    }

    // Use this for initialization
    void Start()
    {
        BackBtn.SetActive(BackBtn.activeSelf);
    }

    [SerializeField]
    private UnityEngine.GameObject freshRoot;

    [SerializeField]
    private float time = 0.8f;

    /// <summary>
    /// 启动前的准备动画
    /// </summary>
    public void Invoke_StartQinZi()
    {
        QinZiPanelLogic.m_pIns.Invoke_StartQinZi();
    }

    public void Invoke_QuestionButton()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.QUESTION_PANEL, "QuestionPanel");//-------------添加问号面板
        // The question panel is registered and prepared in the rules view with its remaining
        // chances updated, then brought in.
        GameRunningData.m_pIns.RegistQuestion();
        QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
        QuestionPanelLogic.m_pIns.UpdateRemainChance();
        UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button");
    }


    #endregion
}
