/*
 * Drives the parent-child two-round mode panel. It moves through rule, goal and result views,
 * fills the main panel's shared score labels and the result panel's labels, and handles entering
 * and leaving the mode. Awake borrows widget references from MainPanelLogic and
 * QinZiResultPanelLogic, so both panels must be reachable when this one wakes. Other code
 * registers objects to hide or show while the 3D round runs, and ExitQinZiReset reverses what
 * Invoke_ContinueIntoQinZiGame did to them. QinZiLogic holds the game count and mode flag that the
 * buttons here read and write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QinZiPanelLogic : BaseWin
{
    /// <summary>
    /// One object per QinZiState view; ChangeQinZiStateShow keeps exactly one of them active.
    /// </summary>
    public GameObject[] QinZiTreeStateObj;

    public UILabel RegulationTxt;

    public Animation ShowGoalAnim;
    public UILabel GameNumberTxt;
    public UILabel GoalTxt;
    public UILabel ParentOrChildTxt;
    public UILabel ParentOrChildTxt2;

    //比赛结果界面
    UILabel[] GameGoalContext;
    UILabel[] ResultName;
    UILabel FormerResultNumber;
    UILabel LatterResultNumber;
    GameObject[] FormerPicObj;
    GameObject[] LatterPicObj;
    GameObject[] FormerNamePic;
    GameObject[] LatterNamePic;
    UILabel FormerRoleName;
    UILabel LatterRoleName;
    Animation GameResultAnim;
    Animation[] WinAnim;
    GameObject[] TimeShort;
    public UILabel AwardAbide;
    Animation[] ScoreAnim;
    GameObject[] FailLine;
    UISprite[] GoalIcon;

    public UILabel LottoryResultTxt;

    QinZiExitTip _qinZiExitTipObj;
    public bool QinZiExitFromGame = false;
    //主界面分数显示
    UILabel FormerScore;
    UILabel LatterScore;
    UISprite FormerName;
    UISprite LatterName;
    UISprite ExceedPic;
    GameObject FormerDesc;
    UISprite GameIcon;
    Animation ExceedAnim;

    //横跨3D游戏状态下这些元素需要显示与否
    IList<GameObject> QinZiHideObjLst = new List<GameObject>();
    IList<GameObject> QinZiShowObjLst = new List<GameObject>();

    /// <summary>
    /// Starts at REGULATION and changes only through ChangeQinZiStateShow; the return button
    /// branches on it.
    /// </summary>
    QinZiState curQinZiState = QinZiState.REGULATION;

    static QinZiPanelLogic _pIns = null;
    /// <summary>
    /// Asks UILogic to register the panel when no instance exists yet, then returns whatever _pIns
    /// holds. Awake is what assigns it, so the result is null if registration did not wake this
    /// component.
    /// </summary>
    public static QinZiPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZI_PANEL, "QinZiPanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }
    /// <summary>
    /// These fields copy references owned by the other two panels, so text and sprites set here
    /// appear on those panels. Reading QinZiResultPanelLogic.m_pIns may itself register that panel.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        FormerScore = MainPanelLogic.m_pIns.FormerScore;
        LatterScore = MainPanelLogic.m_pIns.LatterScore;
        FormerName = MainPanelLogic.m_pIns.FormerName;
        LatterName = MainPanelLogic.m_pIns.LatterName;
        ExceedPic = MainPanelLogic.m_pIns.ExceedPic;
        FormerDesc = MainPanelLogic.m_pIns.FormerDesc;
        GameIcon = MainPanelLogic.m_pIns.GameIcon;
        ExceedAnim = MainPanelLogic.m_pIns.ExceedAnim;

        GameGoalContext = QinZiResultPanelLogic.m_pIns.GameGoalContext;
        ResultName = QinZiResultPanelLogic.m_pIns.ResultName;
        FormerResultNumber = QinZiResultPanelLogic.m_pIns.FormerResultNumber;
        LatterResultNumber = QinZiResultPanelLogic.m_pIns.LatterResultNumber;
        FormerPicObj = QinZiResultPanelLogic.m_pIns.FormerPicObj;
        LatterPicObj = QinZiResultPanelLogic.m_pIns.LatterPicObj;
        FormerNamePic = QinZiResultPanelLogic.m_pIns.FormerNamePic;
        LatterNamePic = QinZiResultPanelLogic.m_pIns.LatterNamePic;
        FormerRoleName = QinZiResultPanelLogic.m_pIns.FormerRoleName;
        LatterRoleName = QinZiResultPanelLogic.m_pIns.LatterRoleName;
        GameResultAnim = QinZiResultPanelLogic.m_pIns.GameResultAnim;
        WinAnim = QinZiResultPanelLogic.m_pIns.WinAnim;
        TimeShort = QinZiResultPanelLogic.m_pIns.TimeShort;
        ScoreAnim = QinZiResultPanelLogic.m_pIns.ScoreAnim;
        FailLine = QinZiResultPanelLogic.m_pIns.FailLine;
        GoalIcon = QinZiResultPanelLogic.m_pIns.GoalIcon;
    }

    /// <summary>
    /// Objects registered here are switched off on entering the 3D round and back on in
    /// ExitQinZiReset. Adding the same object twice only toggles it twice.
    /// </summary>
    public void RegistQinZiHide(GameObject _obj)
    {
        QinZiHideObjLst.Add(_obj);
    }
    public void RegistQinZiShow(GameObject _obj)
    {
        QinZiShowObjLst.Add(_obj);
    }

    /// <summary>
    /// Deactivates every view first, then activates the element at the enum value minus one, so a
    /// state with value 1 shows element 0. A value of 0 or one above the array length would throw.
    /// The goal animation replays each time GOAL is entered.
    /// </summary>
    public void ChangeQinZiStateShow(QinZiState _state)
    {
        for (int i = 0; i < QinZiTreeStateObj.Length; i++)
        {
            QinZiTreeStateObj[i].SetActive(false);
        }

        curQinZiState = _state;
        QinZiTreeStateObj[(int)_state - 1].SetActive(true);

        if (_state == QinZiState.GOAL)
        {
            ShowGoalAnim.Play();
        }
    }

    public void Invoke_StartQinZi()
    {
        // While the tutorial is enabled the button does nothing.
        if (TutorialManager.m_pIns.m_Enable) return;

        // A game count of 0 makes the return button treat the session as not yet started.
        QinZiLogic.m_pIns.CurrentGameNum = 0;

        ShowTimeShort(false);

        QinZiLogic.m_pIns.IsInQinZiMode = true;
        ChangeQinZiStateShow(QinZiState.REGULATION);
        RegulationTxt.SetText(QinZiConfig.RuleDesc);

        // 数据统计Custom Event
        CollectInfoManager.GameLogin();

        // When the daily log must be shown, it is brought in instead of this panel. In both
        // branches the init panel is pushed beneath, so going back returns there.
        if (DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowDailyLog();
            UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_StartQinZiGame()
    {
        // 开始倒计时
        TimeLimitActivityColdDown.instance.m_bIsStart = true;

        QinZiLogic.m_pIns.StartQinZiGame();

        ChangeQinZiStateShow(QinZiState.GOAL);
        GameNumberTxt.SetText("第一局");
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void StartSecondQinZiGame()
    {
        GameNumberTxt.SetText("第二局");
    }

    public void UpdateGoalShow(string _goal, string _whitchOne, string _WhitchDesc)
    {
        GoalTxt.SetText(_goal);
        ParentOrChildTxt.SetText(_whitchOne);
        ParentOrChildTxt2.SetText(_WhitchDesc);
    }

    /// <summary>
    /// Picks the description entry for the player's own IsChild flag, or for the opposite flag when
    /// _state is false. For example, IsChild true with _state false uses the entry keyed false. The
    /// goal text always comes from CurGoal.
    /// </summary>
    public void UpdateGoalShow(QinZiLogic.QinZiInfo _qinziInfo, bool _state)
    {
        QinZiConfig.GoalDescUp _refit = QinZiConfig.WitchPlayDesMap[_qinziInfo.IsChild];
        //获取下一个
        if (!_state)
        {
            _refit = QinZiConfig.WitchPlayDesMap[!_qinziInfo.IsChild];
        }
        UpdateGoalShow(QinZiConfig.GoalDescMap[_qinziInfo.CurGoal].GoalStr, _refit.Desc1, _refit.Desc2);
    }

    /// <summary>
    /// Hides the registered hide list and shows the show list. It then brings in the character
    /// panel with this panel pushed beneath, so returning comes back here.
    /// </summary>
    public void Invoke_ContinueIntoQinZiGame()
    {
        for (int i = 0; i < QinZiHideObjLst.Count; i++)
        {
            QinZiHideObjLst[i].SetActive(false);
        }
        for (int i = 0; i < QinZiShowObjLst.Count; i++)
        {
            QinZiShowObjLst[i].SetActive(true);
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.QINZI_PANEL);
        UnLockCharacterWin.m_pInstance.OnExit();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Exact inverse of the toggling in Invoke_ContinueIntoQinZiGame.
    /// </summary>
    public void ExitQinZiReset()
    {
        for (int i = 0; i < QinZiHideObjLst.Count; i++)
        {
            QinZiHideObjLst[i].SetActive(true);
        }
        for (int i = 0; i < QinZiShowObjLst.Count; i++)
        {
            QinZiShowObjLst[i].SetActive(false);
        }
    }

    string getRoleName(int _roleType)
    {
        return RolePropertyManager.m_pIns.GetRoleName(_roleType);
    }
    /// <summary>
    /// Whichever side _childInfo.IsChild selects is placed first. When it is true, the child's
    /// result, name picture 0 and role name fill the former slots. Otherwise the parent's do, and
    /// the win flag is inverted so that it still means the former side won.
    /// </summary>
    public void ShowResult(bool _childWin, QinZiLogic.QinZiInfo _childInfo, QinZiLogic.QinZiInfo _parentInfo)
    {
        showGoalIcon(_childInfo.CurGoal);
        //显示子女父母比赛内容
        for (int i = 0; i < GameGoalContext.Length; i++)
        {
            GameGoalContext[i].SetText(QinZiConfig.GoalDescMap.GetValueByKey(_childInfo.CurGoal).GoalStr);
            ResultName[i].SetText(QinZiConfig.GoalDescMap.GetValueByKey(_childInfo.CurGoal).FinishStr);
        }
        if (_childInfo.IsChild)//子女显示在前面
        {
            FormerResultNumber.SetText(_childInfo.Result);
            LatterResultNumber.SetText(_parentInfo.Result);
            // showLoseOrWinPic clears all name pictures, so it must run before the name pictures
            // below are switched on.
            showLoseOrWinPic(_childWin);
            FormerNamePic[0].SetActive(true);//子女显示在前面
            LatterNamePic[1].SetActive(true);
            FormerRoleName.SetText(getRoleName(_childInfo.RoleType));
            LatterRoleName.SetText(getRoleName(_parentInfo.RoleType));
        }
        else//父母显示在前面
        {
            FormerResultNumber.SetText(_parentInfo.Result);
            LatterResultNumber.SetText(_childInfo.Result);
            showLoseOrWinPic(!_childWin);
            FormerNamePic[1].SetActive(true);
            LatterNamePic[0].SetActive(true);
            FormerRoleName.SetText(getRoleName(_parentInfo.RoleType));
            LatterRoleName.SetText(getRoleName(_childInfo.RoleType));
        }

        // The result panel then shows the 3D models and fireworks for the same outcome.
        QinZiResultPanelLogic.m_pIns.ShowResult(_childWin, _childInfo, _parentInfo);

        GameResultAnim.Play();
        // The reward text is looked up by the child-win flag, not by which side was shown first.
        AwardAbide.SetText(QinZiConfig.IsChildWinAbideMap.GetValueByKey(_childWin));
    }
    void showLoseOrWinPic(bool _formerWin)
    {
        ScoreAnim[0].Stop();
        ScoreAnim[1].Stop();
        for (int i = 0; i < FormerPicObj.Length; i++)
        {
            FormerPicObj[i].SetActive(false);
            LatterPicObj[i].SetActive(false);
            FormerNamePic[i].SetActive(false);
            LatterNamePic[i].SetActive(false);
        }
        if (_formerWin)
        {
            FormerPicObj[1].SetActive(true);
            LatterPicObj[0].SetActive(true);
            WinAnim[0].Play();
            ScoreAnim[0].Play();
            FailLine[0].SetActive(false);
            FailLine[1].SetActive(true);
            FailLine[1].GetComponent<Animation>().Play();
        }
        else
        {
            FormerPicObj[0].SetActive(true);
            LatterPicObj[1].SetActive(true);
            WinAnim[1].Play();
            ScoreAnim[1].Play();
            FailLine[0].SetActive(true);
            FailLine[1].SetActive(false);
            FailLine[0].GetComponent<Animation>().Play();
        }
    }
    /// <summary>
    /// Every goal icon gets the same sprite for the given target.
    /// </summary>
    void showGoalIcon(QinZiGameTarget _target)
    {
        for (int i = 0; i < GoalIcon.Length; i++)
        {
            GoalIcon[i].spriteName = QinZiConfig.GoalIconMap.GetValueByKey(_target);
        }
    }

    public GameObject QZSlot
    {
        get
        {
            return UILogic.m_pIns.GetQZLotteryPanel();
        }
    }
    /// <summary>
    /// Shows the lottery text in the result view and hides the slot panel. It then brings this
    /// panel back with the init panel pushed beneath.
    /// </summary>
    public void ShowLottoryResult(string _resultString)
    {
        LottoryResultTxt.SetText(_resultString);
        ChangeQinZiStateShow(QinZiState.RESULT);
        QZSlot.SetActive(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Only showing schedules the warning sound, 0.8 seconds later. Hiding does not cancel a sound
    /// that is already scheduled.
    /// </summary>
    public void ShowTimeShort(bool _show)
    {
        for (int i = 0; i < TimeShort.Length; i++)
        {
            TimeShort[i].SetActive(_show);
        }

        if (_show)
            Invoke("timeShortSound", 0.8f);
    }

    void timeShortSound()
    {
        SoundController.m_pIns.PlaySoundByName("Time Short");
    }

    /// <summary>
    /// Created and initialised with this panel on first use only, then reused for every later show
    /// and hide.
    /// </summary>
    QinZiExitTip qinZiExitTipObj
    {
        get
        {
            if (null == _qinZiExitTipObj)
            {
                _qinZiExitTipObj = PopPackageLogic.m_pIns.RegistTip<QinZiExitTip>("QinZiExitTip");
                _qinZiExitTipObj.Init(this);
            }
            return _qinZiExitTipObj;
        }
    }
    /// <summary>
    /// After the second round's result view, the button just returns to the previous panel. During
    /// any started round it asks for exit confirmation. Before any round, it steps back from goal
    /// to rules, or leaves from the rules view. In the RESULT state with a count of 0, nothing
    /// happens.
    /// </summary>
    public void Invoke_QinZiReturnBtn()
    {
        if (QinZiLogic.m_pIns.CurrentGameNum == 2 && curQinZiState == QinZiState.RESULT)
        {
            UILogic.m_pIns.BringLastPanelIn();
            return;
        }
        if (QinZiLogic.m_pIns.CurrentGameNum > 0)
        {
            ExitInPlayQinZiGame();
            SoundController.m_pIns.PlaySoundByName("Button");
        }
        else if (curQinZiState == QinZiState.REGULATION)
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
        else if (curQinZiState == QinZiState.GOAL)
        {
            ChangeQinZiStateShow(QinZiState.REGULATION);
            SoundController.m_pIns.PlaySoundByName("Button");
        }
    }

    /// <summary>
    /// Clears the mode flag and closes the tip. QinZiExitFromGame is set only when the exit is
    /// confirmed while the pause or finish panel is current, and it is never cleared here.
    /// </summary>
    public void Invoke_QinZiExitYes()
    {
        QinZiLogic.m_pIns.IsInQinZiMode = false;
        qinZiExitTipObj.Show(false);

        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.PAUSE_PANEL
         || UILogic.m_pIns.CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            QinZiExitFromGame = true;
        }

        // The panel switch happens before the registered objects are restored.
        UILogic.m_pIns.BringLastPanelIn();

        ExitQinZiReset();
    }

    public void InvokeQinZiExitNo()
    {
        qinZiExitTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Only opens the confirmation tip; leaving happens in Invoke_QinZiExitYes.
    /// </summary>
    public void ExitInPlayQinZiGame()
    {
        qinZiExitTipObj.Show(true);
    }

    /// <summary>
    /// For the first round only the latter score slot is used. Its label names the current player,
    /// the game icon shows the goal, and the former description stays hidden.
    /// </summary>
    public void ShowFirstGame(QinZiLogic.QinZiInfo _childInfo)
    {
        GameIcon.spriteName = QinZiConfig.GoalIconMap.GetValueByKey(_childInfo.CurGoal);
        if (_childInfo.IsChild)
        {
            LatterName.spriteName = "Text_Baby Results";
        }
        else
        {
            LatterName.spriteName = "Text_FatherResults";
        }
        FormerDesc.SetActive(false);
    }

    /// <summary>
    /// Moves the first round's score into the former slot and resets the latter to 0 for the second
    /// round. When _childInfo.IsChild is true, the labels put the child first and the exceed text
    /// refers to beating the child; otherwise they refer to the parents.
    /// </summary>
    public void ShowSecondGame(QinZiLogic.QinZiInfo _parentInfo, QinZiLogic.QinZiInfo _childInfo)
    {
        LatterScore.SetText("0");
        if (_childInfo.IsChild)
        {
            FormerScore.SetText(_childInfo.Result);
            FormerName.spriteName = "Text_Baby Results1";
            LatterName.spriteName = "Text_FatherResults";
            ExceedPic.spriteName = "Text_More than Baby";
        }
        else
        {
            FormerScore.SetText(_parentInfo.Result);
            FormerName.spriteName = "Text_FatherResults1";
            LatterName.spriteName = "Text_Baby Results";
            ExceedPic.spriteName = "Text_More than parents";
        }
        FormerDesc.SetActive(true);
    }

    /// <summary>
    /// Updates only the latter score, which is the one being played.
    /// </summary>
    public void ChangeGoalNumber(int _num)
    {
        LatterScore.SetText(_num);
    }

    public void ResetMainPanelShow()
    {
        FormerScore.SetText("0");
        LatterScore.SetText("0");
        ExceedPic.gameObject.SetActive(false);
    }

    public bool hide;
    /// <summary>
    /// The hide flag makes this run at most once while it stays true. The picture shows, the sound
    /// plays, and the picture is hidden 3 seconds later; the animation object stays active until
    /// OnDisable.
    /// </summary>
    public void LatterExceedFormer()
    {
        if (hide) return;
        ExceedPic.gameObject.SetActive(true);
        ExceedAnim.gameObject.SetActive(true);
        ExceedAnim.Play();
        SoundController.m_pIns.PlaySoundByName("Highscore");
        hide = true;
        Invoke("hideExceed", 3f);
    }
    void hideExceed()
    {
        ExceedPic.gameObject.SetActive(false);
    }


    /// <summary>
    /// The null check skips this when Awake never copied the reference.
    /// </summary>
    void OnDisable()
    {
        if (ExceedAnim != null)
        {
            ExceedAnim.gameObject.SetActive(false);
        }
    }
}
