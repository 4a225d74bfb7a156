using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The QinZi challenge and its slot lottery, the question panel, the pre-run and revive quiz, the end-of-run lottery.</summary>
public class QinZiTests
{
    #region Helpers
    /// <summary>
    /// A player past the tutorial, from the given saves (the server is down: the device's clock
    /// dates the day and the day's chances are dealt); the same random draws from there on.
    /// </summary>
    static void StartWithoutTutorial(params (string key, object value)[] saves)
    {
        Play.StartWithoutTutorial(saves);
        Host.Seed(1);
    }

    /// <summary>A button of the tip or panel carrying T, then a few frames.</summary>
    static void Press<T>(string method, int frames = 5) where T : Component
    {
        ((T)UnityEngine.Object.FindObjectOfType(typeof(T))).gameObject.SendMessage(method);
        Host.Frames(frames);
    }

    static bool Shown<T>() where T : Component
    {
        T tip = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
        return tip != null && tip.gameObject.activeInHierarchy;
    }

    static int Chips => StudyItemTool.ChipLst.Sum(Play.Collected);

    /// <summary>From the hero panel through the pre-run shop into a run, started with the first tap.</summary>
    static void Run(int frames = 100)
    {
        Play.StartRun();
        Play.Cmd("key W", "frames " + frames);
    }

    /// <summary>Rounds of the question panel started and left at once with back (each uses a chance).</summary>
    static void LeaveRounds(int count)
    {
        for (int round = 0; round < count; round++)
        {
            Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
            Play.Cmd("key Escape", "frames 5");
            Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
            Play.Send("/UI Root/InitPanel", "Invoke_QuestionButton");
        }
    }

    /// <summary>The quiz's right option or a wrong one chosen, then the 2 s until the quiz closes.</summary>
    static void Answer(bool right)
    {
        PreWarQuesOptionsLogic[] options = PreWarAnswerPanelLogic.m_pInstance.PreWarQuesOptions;
        options.First(option => option.thisOptionIsRight == right).gameObject.SendMessage("Invoke_ChoiceOption");
        Host.Frames(110);
    }
    #endregion

    #region Question panel
    [Fact]
    public void QuestionRoundPaysAChipARightAnswerUntilNoChanceIsLeft() => Sandbox.Run(typeof(QinZiTests), nameof(QuestionRound));

    static void QuestionRound()
    {
        StartWithoutTutorial();
        Play.Send("/UI Root/InitPanel", "Invoke_QuestionButton");
        Assert.Equal(PANEL_NAME.QUESTION_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("10", Play.Label("/UI Root/QuestionPanel/RemainChanceTxt"));

        // A round left half-way pays the right answers so far.
        int chips = Chips;
        Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
        Play.Send("/UI Root/QuestionPanel", "Invoke_Choice" + "ABCD"[QuestionLogic.Instance.CurQuestion.QAnswerIndex]);
        Play.Cmd("key Escape", "frames 5");
        Assert.Equal(chips + 1, Chips);
        Play.Send("/UI Root/InitPanel", "Invoke_QuestionButton");

        // Eight more left at once; the last one is played: right, wrong, right, wrong, right.
        LeaveRounds(8);
        chips = Chips;
        Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
        Assert.Equal(QuestionState.ANSWER, QuestionPanelLogic.m_pIns.CurQuestionState);
        for (int i = 0; i < QuestionLogic.QUESTION_COUNT; i++)
        {
            int option = (QuestionLogic.Instance.CurQuestion.QAnswerIndex + i % 2) % 4;
            Play.Send("/UI Root/QuestionPanel", "Invoke_Choice" + "ABCD"[option], 60);
        }

        Assert.Equal(QuestionState.FINISH, QuestionPanelLogic.m_pIns.CurQuestionState);
        Assert.Equal("答对3题", Play.Label("/UI Root/QuestionPanel/ResultTxt"));
        Assert.Equal(chips + 3, Chips);
        Assert.Equal(0, PlayerPrefs.GetInt("TodayAnswerChance"));
        Assert.True(Shown<NoAnswerChanceTip>());
        Press<NoAnswerChanceTip>("Invoke_HaveNoChanceOK");
        Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
        Assert.True(Shown<MoreAnswerChanceTip>());
        Assert.Equal(QuestionState.REGULATION, QuestionPanelLogic.m_pIns.CurQuestionState);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MoreAnswerChancesCostGemsOrAPaidGemPack() => Sandbox.Run(typeof(QinZiTests), nameof(MoreAnswerChances));

    static void MoreAnswerChances()
    {
        StartWithoutTutorial();
        Play.Send("/UI Root/InitPanel", "Invoke_QuestionButton");
        LeaveRounds(10);
        Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
        Assert.True(Shown<MoreAnswerChanceTip>());

        // No gems: the gem pack is offered; unpaid, nothing is bought.
        Press<MoreAnswerChanceTip>("Invoke_MoreAnswerChanceYes");
        Assert.True(PopPackageLogic.m_pIns.SecConfirmTipObj.activeSelf);
        Play.Cmd("send /PopPackageLogic Invoke_SecConfirmTip_OK", "frames 2");
        Assert.Equal(0, Play.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("TodayAnswerChance"));

        // Paid: the pack's gems buy the chances once its success tip is closed.
        Play.Send("/UI Root/QuestionPanel", "Invoke_StartAnswer");
        Press<MoreAnswerChanceTip>("Invoke_MoreAnswerChanceYes");
        AndroidActivity.BillingSucceeds = true;
        Play.Cmd("send /PopPackageLogic Invoke_SecConfirmTip_OK", "frames 2");
        int paid = Play.Gems;
        Assert.True(paid >= 20);
        Press<SuccessPayTip>("Invoke_CloseSuccessBuy");
        Assert.Equal(paid - 10, Play.Gems);
        Assert.Equal(5, PlayerPrefs.GetInt("TodayAnswerChance"));
        Assert.Equal("5", Play.Label("/UI Root/QuestionPanel/RemainChanceTxt"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Pre-run and revive quiz
    [Fact]
    public void PreRunQuizGrantsABoxForARightAnswerFreeThenPaid() => Sandbox.Run(typeof(QinZiTests), nameof(PreRunQuiz));

    static void PreRunQuiz()
    {
        StartWithoutTutorial(("GEM", 5));
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_StartGame");
        Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
        MagicBoxRunningData box = MagicBoxManager.m_pIns.MBRunningData;

        // Three free chances a day: a wrong answer grants nothing, a right one a random box.
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_PrewarAnswer");
        Assert.True(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Answer(false);
        Assert.False(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.Equal(-1, box.CurActiveMB);
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_PrewarAnswer");
        Answer(true);
        Assert.InRange(box.CurActiveMB, (int)MagicBoxType.MBScore, (int)MagicBoxType.MBHurt);
        Assert.Equal(MagicBoxManager.m_pIns.GetDesc((MagicBoxType)box.CurActiveMB), Play.Label("/UI Root/MagicBoxView/MagicBoxDesc"));
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_PrewarAnswer");
        Answer(false);
        Assert.Equal(5, Play.Gems);

        // Then each costs 5 gems; short of them the quiz does not open.
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_PrewarAnswer");
        Assert.True(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.Equal(0, Play.Gems);
        Answer(true);
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_PrewarAnswer");
        Assert.False(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void QuizReviveOnceADayForARightAnswer() => Sandbox.Run(typeof(QinZiTests), nameof(QuizRevive));

    static void QuizRevive()
    {
        StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Run();
        Play.Die();

        // The day's quiz revive: a right answer revives the runner.
        Press<ResurrectTip>("Invoke_BuyRevive");
        Assert.True(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ReviveAnswerChance"));
        Answer(true);
        Assert.False(GameUIController.m_pIns.haveShowResurrect);
        Host.Frames(300);
        Assert.False(RoleControl.m_pIns.m_bDead);

        // Used up: the next revive offers the special package instead.
        Play.Die();
        Press<ResurrectTip>("Invoke_BuyRevive");
        Assert.False(PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf);
        Assert.True(Shown<SpecialOfferPackageTip>());
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region QinZi
    /// <summary>Into the challenge from the start screen: today's sign-in comes first, then the rules and the goal.</summary>
    static void StartQinZi()
    {
        Play.Send("/UI Root/InitPanel", "Invoke_StartQinZi");
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Send("/UI Root/DailyLogPanel", "Invoke_GetTodayAward");
        Play.Send("/UI Root/DailyLogPanel", "Invoke_LogAwardOK");
        Play.Send("/UI Root/InitPanel", "Invoke_StartQinZi");
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Send("/UI Root/QinZiPanel", "Invoke_StartQinZiGame");
        Assert.Equal("第一局", Play.Label("/UI Root/QinZiPanel/GameNumberTxt"));
    }

    /// <summary>A game of the challenge: its goal, a run to the end, and on from the finish panel.</summary>
    static int QinZiGame()
    {
        Play.Send("/UI Root/QinZiPanel", "Invoke_ContinueIntoQinZiGame");
        Run();
        Play.Die();
        Play.Send("/UI Root/MainPanel", "Invoke_ResurrectNoReturn");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        int result = QinZiLogic.m_pIns.CurrentGameResult;
        Play.Send("/UI Root/FinishPanel", "Invoke_QinZiContinue");
        return result;
    }

    [Fact]
    public void QinZiTwoGamesThenTheWinnersSlotLottery() => Sandbox.Run(typeof(QinZiTests), nameof(QinZiChallenge));

    static void QinZiChallenge()
    {
        StartWithoutTutorial();
        StartQinZi();
        QinZiLogic qinZi = QinZiLogic.m_pIns;
        bool childFirst = qinZi.ChildInfo.IsChild;
        Assert.Equal(childFirst ? "宝宝" : "爸爸妈妈", Play.Label("/UI Root/QinZiPanel/ParentOrChildTxt"));
        int first = QinZiGame();

        // The other side plays the same goal.
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("第二局", Play.Label("/UI Root/QinZiPanel/GameNumberTxt"));
        Assert.Equal(childFirst ? "爸爸妈妈" : "宝宝", Play.Label("/UI Root/QinZiPanel/ParentOrChildTxt"));
        int second = QinZiGame();

        Assert.Equal(PANEL_NAME.QINZIRESULT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(first.ToString(), Play.Label("/UI Root/QinZiResultPanel/FormerResultNumber"));
        Assert.Equal(second.ToString(), Play.Label("/UI Root/QinZiResultPanel/LatterResultNumber"));
        bool childWon = (childFirst ? first - second : second - first) >= 0;
        Assert.Equal(childWon, qinZi.ChildWin);

        // The winner's side spins; the promise the reels stop on is shown on the challenge panel.
        Play.Send("/UI Root/QinZiResultPanel", "Invoke_StartQinZiLottory", 300);
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.StartsWith(childWon ? "爸爸妈妈" : "宝宝", Play.Label("/UI Root/QinZiPanel/LottoryResultTxt"));
        Assert.Equal(childWon ? "宝宝赢了！转动转盘，爸爸妈妈要遵守约定哦！" : "爸爸妈妈赢了！转动转盘，宝宝要遵守约定哦！", Play.Label("/UI Root/QinZiPanel/AwardAbide"));
        Play.Send("/UI Root/QinZiPanel", "Invoke_QinZiReturnBtn");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(qinZi.IsInQinZiMode);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AFruitGoalCountsTheFruitOfEachGameAlone() => Sandbox.Run(typeof(QinZiTests), nameof(FruitGoal));

    static void FruitGoal()
    {
        Play.StartWithoutTutorial();
        Host.Seed(9);
        StartQinZi();
        Assert.Equal("比一比谁拾取的水果多", Play.Label("/UI Root/QinZiPanel/GoalTxt"));

        // The first game meets fruit, then numbers, in the middle lane: the goal shows the fruit alone.
        Play.Send("/UI Root/QinZiPanel", "Invoke_ContinueIntoQinZiGame");
        Run();
        FinishPanelLogic finish = FinishPanelLogic.m_pIns;
        Assert.True(Play.Until(() => finish.totalFruit > 0, 3000));
        int numbers = finish.totalNumber;
        Assert.True(Play.Until(() => finish.totalNumber > numbers, 3000));
        Assert.Equal(((int)finish.totalFruit).ToString(), MainPanelLogic.m_pIns.LatterScore.text);
        Play.Die();
        Play.Send("/UI Root/MainPanel", "Invoke_ResurrectNoReturn");
        Assert.Equal((int)finish.totalFruit, (int)QinZiLogic.m_pIns.CurrentGameResult);
        Play.Send("/UI Root/FinishPanel", "Invoke_QinZiContinue");

        // The second counts from 0.
        Play.Send("/UI Root/QinZiPanel", "Invoke_ContinueIntoQinZiGame");
        Run();
        Assert.Equal(0, (int)finish.totalFruit);
        Assert.Equal("0", MainPanelLogic.m_pIns.LatterScore.text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LeavingQinZiHalfWayAsksFirst() => Sandbox.Run(typeof(QinZiTests), nameof(LeaveQinZi));

    static void LeaveQinZi()
    {
        StartWithoutTutorial();
        StartQinZi();
        Play.Send("/UI Root/QinZiPanel", "Invoke_ContinueIntoQinZiGame");
        Run();
        Play.Cmd("key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);

        // Back to the menu asks first; "no" stays in the game.
        Play.Send("/UI Root/PausePanel", "Invoke_BackToMenu");
        Assert.True(Shown<QinZiExitTip>());
        Press<QinZiExitTip>("InvokeQinZiExitNo");
        Assert.False(Shown<QinZiExitTip>());
        Assert.True(QinZiLogic.m_pIns.IsInQinZiMode);

        Play.Send("/UI Root/PausePanel", "Invoke_BackToMenu");
        Press<QinZiExitTip>("Invoke_QinZiExitYes");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(QinZiLogic.m_pIns.IsInQinZiMode);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BackBeforePlayStepsFromGoalToRulesToStart() => Sandbox.Run(typeof(QinZiTests), nameof(BackBeforePlay));

    static void BackBeforePlay()
    {
        StartWithoutTutorial();
        StartQinZi();
        Play.Cmd("key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameObject.Find("/UI Root/QinZiPanel/State0") != null);
        Play.Cmd("key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(QinZiLogic.m_pIns.IsInQinZiMode);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region End-of-run lottery
    [Fact]
    public void EndOfRunLotteryDrawsForTheRunsCoins() => Sandbox.Run(typeof(QinZiTests), nameof(EndOfRunLottery));

    static void EndOfRunLottery()
    {
        StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Run(5);
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        Play.Until(() => run.Gold >= LotteryManager.LotteryRunningData.COIN_PER_DRAW || RoleControl.m_pIns.m_bDead, 10000);
        Assert.True(run.Gold >= LotteryManager.LotteryRunningData.COIN_PER_DRAW);
        Play.Die();

        // Declining the revive: one draw (the lottery power-up at level 0), spun on the lottery panel.
        Play.Send("/UI Root/MainPanel", "Invoke_ResurrectNoReturn");
        Assert.True(Shown<LotteryPanelLogic>());
        Assert.Equal("1", Play.Label("/UI Root/LotteryPanel/LotteryCountTxt"));
        int gold = Play.Gold;
        Host.Seed(14); // a draw that wins coins
        Play.Send("/UI Root/LotteryPanel", "Invoke_Spin", 200);
        Assert.Equal(0, LotteryManager.m_pIns.LRunningData.LotteryCount);
        Assert.Equal("0", Play.Label("/UI Root/LotteryPanel/LotteryCountTxt"));
        int won;
        LotteryManager.m_pIns.RewardMap.TryGetValue(ChipType.Coin, out won);
        Assert.True(won > 0);
        Assert.Equal(gold + won, Play.Gold);
        Assert.Equal("金币 x" + won + "\n", Play.Label("/UI Root/LotteryPanel/RewardListTxt"));

        // Then the finish panel, and back from it to the heroes as after any run.
        Play.Send("/UI Root/LotteryPanel", "Invoke_Return", 150);
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(Shown<LotteryPanelLogic>());
        Play.Cmd("key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Empty(Host.Exceptions);
    }
    #endregion
}
