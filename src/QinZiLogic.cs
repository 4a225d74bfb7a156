using System;

/// <summary>
/// The QinZi (parent-child) challenge: a random goal, the child and the parents each run one game
/// for it in a random order, the second game shows when the first score is beaten, and the better
/// result wins (a tie goes to the child). The winner's side then plays the slot lottery.
/// </summary>
public class QinZiLogic
{
    /// <summary>
    /// One side of the challenge. Both sides share the goal; IsChild tells whether the child plays
    /// the first game.
    /// </summary>
    public class QinZiInfo
    {
        public QinZiInfo(QinZiGameTarget _goal, bool _isChild)
        {
            CurGoal = _goal;
            IsChild = _isChild;
        }

        public QinZiGameTarget CurGoal { get; private set; }
        public bool IsChild { get; private set; }
        /// <summary> The hero this side ran with. </summary>
        public int RoleType;
        public Int Result;
    }

    public static QinZiLogic m_pIns { get { return Singleton<QinZiLogic>.Instance; } }

    public bool IsInQinZiMode;
    /// <summary> Games started so far: 0 before play, then 1 and 2. </summary>
    public int CurrentGameNum;
    /// <summary> The goal's count in the game just finished. </summary>
    public Int CurrentGameResult;

    public QinZiInfo ChildInfo { get; private set; }
    public QinZiInfo ParentInfo { get; private set; }
    public bool ChildWin { get; private set; }

    private bool childFirst
    {
        get { return ChildInfo.IsChild; }
    }

    /// <summary>
    /// The side playing the current game.
    /// </summary>
    private QinZiInfo curInfo
    {
        get { return (CurrentGameNum == 1) == childFirst ? ChildInfo : ParentInfo; }
    }

    /// <summary>
    /// The side that played the first game.
    /// </summary>
    private QinZiInfo firstInfo
    {
        get { return childFirst ? ChildInfo : ParentInfo; }
    }

    /// <summary>
    /// Draws the goal and who starts, and shows the first game's goal.
    /// </summary>
    public void StartQinZiGame()
    {
        Array _goals = Enum.GetValues(typeof(QinZiGameTarget));
        QinZiGameTarget _goal = (QinZiGameTarget)_goals.GetValue(UnityEngine.Random.Range(0, _goals.Length));
        bool _childFirst = UnityEngine.Random.Range(0, 2) == 0;
        ChildInfo = new QinZiInfo(_goal, _childFirst);
        ParentInfo = new QinZiInfo(_goal, _childFirst);
        ChildWin = false;

        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo, true);
    }

    /// <summary>
    /// A run starts (any mode; nothing to do outside QinZi): the main panel shows the first game's
    /// score, or in the second game the first side's result to beat.
    /// </summary>
    public void QinZiGameStart()
    {
        if (!IsInQinZiMode)
        {
            return;
        }
        CurrentGameNum++;
        CurrentGameResult = 0;
        QinZiPanelLogic.m_pIns.hide = false;
        QinZiPanelLogic.m_pIns.ResetMainPanelShow();
        if (CurrentGameNum == 1)
        {
            QinZiPanelLogic.m_pIns.ShowFirstGame(ChildInfo);
        }
        else
        {
            QinZiPanelLogic.m_pIns.ShowSecondGame(ParentInfo, ChildInfo);
        }
    }

    /// <summary>
    /// Keeps the result and the hero of the game just finished for the side that played it.
    /// </summary>
    public void RecordGrades()
    {
        QinZiInfo _info = curInfo;
        _info.Result = CurrentGameResult;
        _info.RoleType = GameRunningData.m_pIns.CurHeroType;
    }

    public bool QinZiHaveFinishTwoGame()
    {
        return CurrentGameNum >= 2;
    }

    /// <summary>
    /// Shows the second game's goal, for the other side.
    /// </summary>
    public void StartSecondGame()
    {
        QinZiPanelLogic.m_pIns.StartSecondQinZiGame();
        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo, false);
        QinZiPanelLogic.m_pIns.ChangeQinZiStateShow(QinZiState.GOAL);
    }

    /// <summary>
    /// During the second game: announces once that the first side's result has been beaten.
    /// </summary>
    public void WhetherExceed(int _curNum)
    {
        if (CurrentGameNum == 2 && _curNum > firstInfo.Result)
        {
            QinZiPanelLogic.m_pIns.LatterExceedFormer();
        }
    }

    public void GetFinallyResult()
    {
        ChildWin = ChildInfo.Result >= ParentInfo.Result;
        QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
    }
}
