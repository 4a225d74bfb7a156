using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PK entrance: four rooms (1 kindergarten, 2 primary school, 3 middle school, 4 university),
/// each entered for a fee, for free with a VIP free entry, or (room 1) free once a day. Continues
/// or gives up a saved tournament, leads to the lottery wheel and the rules, tells where tickets
/// come from, and asks before a tournament or a race is left.
/// </summary>
public class PKEntrancePanelLogic : BaseWin
{
    /// <summary>
    /// One room of the entrance with its entry fee and its labels.
    /// </summary>
    public class PKRoom
    {
        private UILabel feeTxt;
        private UILabel freeTxt;
        private GameObject progressObj;

        public PKRoom(int _modelID, CurrencyTypeValuePair _entryFee, UILabel _feeTxt, UILabel _freeTxt, GameObject _progressObj)
        {
            ModelID = _modelID;
            EntryFee = _entryFee;
            feeTxt = _feeTxt;
            freeTxt = _freeTxt;
            progressObj = _progressObj;
        }

        public int ModelID { get; private set; }
        public CurrencyTypeValuePair EntryFee { get; private set; }

        /// <summary>
        /// The free entries left today: room 1's daily first entry counts as one.
        /// </summary>
        public int FreeCount
        {
            get
            {
                int _count = Singleton<VipRunningData>.Instance.GetcurRoomCount(ModelID);
                if (ModelID == 1)
                {
                    _count += GamePlayerPrefsData.Instance.TodayFirstEntryPKRoom1;
                }
                return _count;
            }
        }

        public void Refresh()
        {
            feeTxt.SetText(EntryFee.CurrencyValue);
            freeTxt.SetText(FreeCount > 0 ? "免费" + FreeCount + "次" : string.Empty);
            PKLogic.PKProgressInfo _progress = PKLogic.m_pIns.PKProgressInfoObj;
            progressObj.SetActive(_progress.IsInProgress && _progress.CurModelID == ModelID);
        }

        /// <summary>
        /// The room's tournament is over: it no longer shows as in progress.
        /// </summary>
        public void CloseThisModel()
        {
            progressObj.SetActive(false);
        }
    }

    static PKEntrancePanelLogic _pIns = null;
    public static PKEntrancePanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKENTERANCEPANEL, "PKEntrancePanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    /// <summary> Per room, index 0 for room 1. </summary>
    public UILabel[] RoomFeeTxt;
    public UILabel[] RoomFreeTxt;
    public GameObject[] RoomProgressObj;

    public GameObject HowToGetTicketObj;
    public UILabel HowToGetTicketTxt;

    private static readonly CurrencyTypeValuePair[] entryFeeArr =
    {
        new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 1000),
        new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 3000),
        new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 10),
        new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 20),
    };

    private static readonly IDictionary<TICKET_TYPE, string> ticketWhereMap = new Dictionary<TICKET_TYPE, string>()
    {
        { TICKET_TYPE.Cu, "参加小学运动会获得铜奖券" },
        { TICKET_TYPE.Ag, "参加中学体育考试获得银奖券" },
        { TICKET_TYPE.Au, "参加大学体能测试获得金奖券" },
    };

    public IList<PKRoom> RoomInfo { get; private set; }

    /// <summary> Set once the leave-the-tournament prompt is up; the next back leaves. </summary>
    public bool HaveShowExit { get; private set; }
    /// <summary> Set once the leave-the-race prompt is up; the next back leaves. </summary>
    public bool HaveShowExitInGame { get; private set; }

    private PKExitTip _exitTipObj;
    private PKExitInGameTip _exitInGameTipObj;
    private PKArchiveTip _archiveTipObj;

    void Awake()
    {
        m_pIns = this;
        RoomInfo = new List<PKRoom>();
        for (int i = 0; i < entryFeeArr.Length; i++)
        {
            RoomInfo.Add(new PKRoom(i + 1, entryFeeArr[i], RoomFeeTxt[i], RoomFreeTxt[i], RoomProgressObj[i]));
        }
    }

    #region tips
    PKExitTip exitTipObj
    {
        get
        {
            if (null == _exitTipObj)
            {
                _exitTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitTip>("PKExitTip");
                _exitTipObj.Init(this);
            }
            return _exitTipObj;
        }
    }

    PKExitInGameTip exitInGameTipObj
    {
        get
        {
            if (null == _exitInGameTipObj)
            {
                _exitInGameTipObj = PopPackageLogic.m_pIns.RegistTip<PKExitInGameTip>("PKExitInGameTip");
                _exitInGameTipObj.Init(this);
            }
            return _exitInGameTipObj;
        }
    }

    PKArchiveTip archiveTipObj
    {
        get
        {
            if (null == _archiveTipObj)
            {
                _archiveTipObj = PopPackageLogic.m_pIns.RegistTip<PKArchiveTip>("PKArchiveTip");
                _archiveTipObj.Init(this);
            }
            return _archiveTipObj;
        }
    }
    #endregion

    /// <summary>
    /// Readies the entrance; a saved tournament is offered at once, or after the hero package
    /// that may be showing first (PopPackageLogic calls ShowPKProgress when it closes).
    /// </summary>
    public void Init()
    {
        PKReset();
        HowToGetTicketObj.SetActive(false);
        refreshRooms();
        if (!PopPackageLogic.m_pIns.IsShowPKIF)
        {
            ShowPKProgress();
        }
    }

    private void refreshRooms()
    {
        for (int i = 0; i < RoomInfo.Count; i++)
        {
            RoomInfo[i].Refresh();
        }
    }

    /// <summary>
    /// Leaves PK mode: the main panel's normal layout, the normal road and no rivals.
    /// </summary>
    public void PKReset()
    {
        PKRunningLogic.m_pIns.BeInPKModel = false;
        PKRunningLogic.m_pIns.TurnID = 0;
        PKRunningLogic.m_pIns.RestoreRoadNum2Change();
        PKLogic.m_pIns.NPCReset(false);
        MainPanelLogic.m_pIns.PKReset();
        HaveShowExit = false;
        HaveShowExitInGame = false;
    }

    public void VipUpgradeRefreshFreeTimes()
    {
        refreshRooms();
    }

    /// <summary>
    /// Offers to continue a saved tournament.
    /// </summary>
    public void ShowPKProgress()
    {
        PKLogic.PKProgressInfo _progress = PKLogic.m_pIns.PKProgressInfoObj;
        if (_progress.IsInProgress)
        {
            archiveTipObj.ShowArchivePop(_progress.CurTurnID);
        }
    }

    #region rooms
    public void Invoke_EnterRoom1()
    {
        enterRoom(1);
    }

    public void Invoke_EnterRoom2()
    {
        enterRoom(2);
    }

    public void Invoke_EnterRoom3()
    {
        enterRoom(3);
    }

    public void Invoke_EnterRoom4()
    {
        enterRoom(4);
    }

    /// <summary>
    /// Pays the entry (room 1's daily first entry, then a VIP free entry, then the fee) and starts
    /// a tournament in the room. A saved tournament has to be continued or given up first.
    /// </summary>
    private void enterRoom(int _model)
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        if (PKLogic.m_pIns.PKProgressInfoObj.IsInProgress)
        {
            ShowPKProgress();
            return;
        }

        if (_model == 1 && GamePlayerPrefsData.Instance.TodayFirstEntryPKRoom1 == 1)
        {
            GamePlayerPrefsData.Instance.SetTodayFirstEntryPKRoom1Value(0);
        }
        else if (!Singleton<VipRunningData>.Instance.CanEnterPKRoomFree(_model))
        {
            CurrencyTypeValuePair _fee = RoomInfo[_model - 1].EntryFee;
            if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_fee))
            {
                return;
            }
            GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_fee);
        }

        PKLogic.m_pIns.StartModel(_model);
        PKRunningLogic.m_pIns.TurnID = PKLogic.MAX_TURN;
        refreshRooms();
        enterTournament();
    }

    /// <summary>
    /// PK mode on, the turn being played set up, and the knockout tree shown.
    /// </summary>
    private void enterTournament()
    {
        PKRunningLogic.m_pIns.BeInPKModel = true;
        RoleControl.m_pIns.PKGameSet();

        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
        UIExtension.PKTreeViewPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
    }
    #endregion

    #region saved tournament
    public void Invoke_ArchivePopContinue()
    {
        archiveTipObj.Show(false);
        PKRunningLogic.m_pIns.TurnID = PKLogic.m_pIns.PKProgressInfoObj.CurTurnID;
        enterTournament();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Gives up the tournament, the saved one or (after leaving a race) the one being played: its
    /// awards for the turn reached are shown and paid when that panel is left.
    /// </summary>
    public void Invoke_ArchivePopGiveUp()
    {
        if (null != _archiveTipObj)
        {
            _archiveTipObj.Show(false);
        }
        PKLogic.PKProgressInfo _progress = PKLogic.m_pIns.PKProgressInfoObj;
        int _model = _progress.CurModelID;
        int _turn = _progress.CurTurnID;

        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
        PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(false, PKLogic.m_pIns.GetAward(_model, _turn, false),
            PKLogic.m_pIns.GetAward(_model, _turn, true), PKLogic.m_pIns.GetAward(_model, 1, true));
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
    }
    #endregion

    #region leaving
    public void ShowExitPKPop()
    {
        HaveShowExit = true;
        exitTipObj.Show(true);
    }

    /// <summary>
    /// Leaves the knockout tree; the tournament stays saved.
    /// </summary>
    public void Invoke_ExitPKPopOK()
    {
        exitTipObj.Show(false);
        UILogic.m_pIns.BringLastPanelIn();
        PKReset();
    }

    public void Invoke_ExitPKPopNO()
    {
        exitTipObj.Show(false);
        HaveShowExit = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void ShowExitInGamePop()
    {
        HaveShowExitInGame = true;
        exitInGameTipObj.Show(true);
    }

    /// <summary>
    /// Leaves the race; the back action then gives the tournament up.
    /// </summary>
    public void Invoke_ExitInGamePopOK()
    {
        exitInGameTipObj.Show(false);
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_ExitInGamePopNO()
    {
        exitInGameTipObj.Show(false);
        HaveShowExitInGame = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
    #endregion

    #region lottery, rules and tickets
    public void Invoke_OpenLottery()
    {
        bool _first = PKLotteryPanel.m_pIns == null;
        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOTTERY_PANEL, "PKLotteryPanel");
        if (_first)
        {
            PKLotteryPanel.m_pIns.BindCurStatisticsInfoShow(GameRunningData.m_pIns.CurrencyInfoMap);
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOTTERY_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        PKLotteryPanel.m_pIns.Invoke_SwitchCuLottery();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_OpenDetail()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKDETAIL_PANEL, "PKDetailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.PKDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKENTERANCEPANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void ShowHowToGetTicket(TICKET_TYPE _ticketType)
    {
        HowToGetTicketTxt.SetText(ticketWhereMap[_ticketType]);
        HowToGetTicketObj.SetActive(true);
    }

    public void Invoke_CloseHowToGetTicket()
    {
        HowToGetTicketObj.SetActive(false);
    }
    #endregion
}
