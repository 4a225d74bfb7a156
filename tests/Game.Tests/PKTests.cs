using System;
using System.Linq;
using GameServerStub;
using UnityEngine;
using Xunit;

/// <summary>The PK jobs: a tournament against NPC rivals (rooms, races, knockout tree, awards) and the PK lottery wheel.</summary>
public class PKTests
{
    #region Helpers
    /// <summary>
    /// Starts the server stand-in in-process, then the game for a player who has played before
    /// (tutorial done, and the given saves).
    /// </summary>
    static GameServer StartWithServer(params (string key, object value)[] saves)
    {
        GameServer server = Play.StartServer();
        Play.StartReturningPlayer(saves);
        AwaitPK();
        return server;
    }

    /// <summary>
    /// Runs the game until the server's PK season has come; the day's login award (and a VIP's
    /// daily award) is taken when it shows, so the start screen is up.
    /// </summary>
    static void AwaitPK()
    {
        Assert.True(Play.Until(() => Singleton<PKActivityManager>.Instance.IsActive()));
        Host.Frames(2);
        Play.TakeDailyAward();
    }

    /// <summary>From the start screen to the PK entrance, closing the hero package that the server's switch shows first.</summary>
    static void ShowPK()
    {
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2", "send /PopPackageLogic Invoke_CloseIconFacePackage", "frames 2");
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, Panel);
    }

    static PANEL_NAME Panel
    {
        get { return UILogic.m_pIns.CurPanelName; }
    }

    /// <summary>The tournament's rivals as saved: type, level and theme of each.</summary>
    static string Rivals()
    {
        return string.Join(",", PKLogic.m_pIns.PKHistoryInfo.HistoryMap.Values.Select(r => r.NPCType + ":" + r.NPCLevel + ":" + r.ThemeID));
    }

    /// <summary>
    /// From the knockout tree: picks the hero, starts the race, runs it until the end tip shows
    /// and confirms it, which leads to the contrast panel.
    /// </summary>
    static void Race()
    {
        Play.Cmd("send \"/UI Root/PKTreeViewPanel\" Invoke_Continue", "frames 2");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
        Play.StartRun();
        Play.Cmd("key UpArrow");
        for (int i = 0; i < 100 && GameObject.Find("/UI Root/PopPackage/PKEndTip(Clone)") == null; i++)
            Host.Frames(50);
        Play.Cmd("send \"/UI Root/PopPackage/PKEndTip(Clone)\" Invoke_PKGameOverOK", "frames 2");
        Assert.Equal(PANEL_NAME.PKCONTRASTPANEL, Panel);
    }

    /// <summary>
    /// A new player, the server down (the entrance opens at once), draws room 1's tree with the
    /// seed: its first round, on the given theme, waits for the first tap.
    /// </summary>
    static void FirstRoundOfRoom1(int seed, string theme)
    {
        Play.StartWithoutTutorial();
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2");
        Host.Seed(seed);
        Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom1", "frames 2");
        Assert.Equal("本轮比赛：" + theme, Play.Label("/UI Root/PKTreeViewPanel/ThemeTxt"));
        Play.Cmd("send \"/UI Root/PKTreeViewPanel\" Invoke_Continue", "frames 2");
        Play.StartRun();
    }
    #endregion

    [Fact]
    public void PKMatchFromSignUpToChampion() => Sandbox.Run(typeof(PKTests), nameof(PKMatchBody));

    static void PKMatchBody()
    {
        GameServer server = StartWithServer();
        // The PK season is on and the account is not registered: sign up first.
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2");
        Assert.Equal(PANEL_NAME.REGIST_PANEL, Panel);
        Play.Cmd("type \"/UI Root/RegistPanel/nameInput\" 小跑手", "send \"/UI Root/RegistPanel\" Invoke_Regist");
        Assert.True(Play.Until(() => Panel == PANEL_NAME.PKENTERANCEPANEL));
        Assert.True(UserAccount.Instance.IsRegisted);
        Assert.Contains(server.Requests, r => r.Contains("/regist.php?name="));
        Assert.Equal("免费1次", Play.Label("/UI Root/PKEntrancePanel/RoomFreeTxt0"));

        // Room 1's first entry of the day is free; every turn of this draw is a distance race.
        int gold = Play.Gold, gem = Play.Gems;
        Host.Seed(59);
        Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom1", "frames 2");
        Assert.Equal(gold, Play.Gold);
        Assert.Equal(string.Empty, PKEntrancePanelLogic.m_pIns.RoomFreeTxt[0].text);
        Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, Panel);
        Assert.Equal("本轮比赛：比谁跑得远", Play.Label("/UI Root/PKTreeViewPanel/ThemeTxt"));

        for (int turn = PKLogic.MAX_TURN; turn >= 1; turn--)
        {
            Assert.NotNull(GameObject.Find("/UI Root/PKTreeViewPanel/CurTurnObj" + (PKLogic.MAX_TURN - turn)));
            Race();
            Assert.NotNull(GameObject.Find("/UI Root/PKContrastPanel/PlayerItem/WinObj"));
            Assert.Null(GameObject.Find("/UI Root/PKContrastPanel/AgainBtn"));
            Play.Cmd("send \"/UI Root/PKContrastPanel\" Invoke_Continue", "frames 2");
            Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, Panel);
            Assert.Equal(turn - 1, PKRunningLogic.m_pIns.TurnID);
        }

        // The final won: the champion's awards of room 1 are paid and the tournament is over.
        Assert.NotNull(GameObject.Find("/UI Root/PKTreeViewPanel/ChampionObj"));
        Play.Cmd("send \"/UI Root/PKTreeViewPanel\" Invoke_Continue", "frames 2");
        Assert.Equal(PANEL_NAME.PKCHAMPIONPANEL, Panel);
        Assert.Equal("3000", Play.Label("/UI Root/PKChampionPanel/AwardIcon0/AwardTxt"));
        Assert.Equal(gold + 3000, Play.Gold);
        Assert.Equal(gem + 5, Play.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("PKInProgress", -1));
        Play.Cmd("send \"/UI Root/PKChampionPanel\" Restart", "frames 2");
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, Panel);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LostRaceIsReplayedForAFeeThenItsAwardsArePaid() => Sandbox.Run(typeof(PKTests), nameof(LostRaceBody));

    static void LostRaceBody()
    {
        StartWithServer(("UserUID", "10001"), ("GOLD", 5000), ("GEM", 10));
        // Room 2 has no free entry: its fee is paid. Turn 4 of this draw counts the coins picked up.
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2");
        int gold = Play.Gold;
        Host.Seed(157);
        Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom2", "frames 2");
        Assert.Equal(gold - 3000, Play.Gold);
        Assert.Equal("本轮比赛：比谁拾取的金币多", Play.Label("/UI Root/PKTreeViewPanel/ThemeTxt"));

        // The runner keeps to the side lane and the rival picks up more coins: the race is lost
        // and may be played again for 4 gems.
        Race();
        Assert.NotNull(GameObject.Find("/UI Root/PKContrastPanel/PlayerItem/LoseObj"));
        Assert.Equal("4", Play.Label("/UI Root/PKContrastPanel/AgainCostTxt"));
        Play.Cmd("send \"/UI Root/PKContrastPanel\" Invoke_RestartThisTurn", "frames 2");
        Assert.Equal(6, Play.Gems);
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, Panel);
        Play.Cmd("send \"/UI Root/CharacterPanel\" Invoke_Return", "frames 2");
        Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, Panel);
        Assert.Equal(PKLogic.MAX_TURN, PKRunningLogic.m_pIns.TurnID);

        // Lost again: going on shows the awards for going out in the first round, paid on leaving.
        Race();
        gold = Play.Gold;
        Play.Cmd("send \"/UI Root/PKContrastPanel\" Invoke_Continue", "frames 2");
        Assert.Equal(PANEL_NAME.PKLOSEORGIVEUPPANEL, Panel);
        Assert.Equal("x500", Play.Label("/UI Root/PKLoseOrGiveUpPanel/AwardIcon0/AwardTxt"));
        Assert.Null(GameObject.Find("/UI Root/PKLoseOrGiveUpPanel/AwardIcon1"));
        Play.Cmd("send \"/UI Root/PKLoseOrGiveUpPanel\" Invoke_OK", "frames 2");
        Assert.Equal(gold + 500, Play.Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("PKInProgress", -1));
        Assert.False(PKRunningLogic.m_pIns.BeInPKModel);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void FruitRaceIsDecidedByTheFruitEachSidePickedUp() => Sandbox.Run(typeof(PKTests), nameof(FruitRaceBody));

    static void FruitRaceBody()
    {
        // Both sides pick some up on the way; the race shows their counts and is decided by them.
        FirstRoundOfRoom1(2, "比谁拾取的水果多");
        Play.Cmd("key UpArrow");
        Assert.True(Play.Until(() => GameObject.Find("/UI Root/PopPackage/PKEndTip(Clone)") != null, 5000));
        int fruit = StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap);
        int rival = StudyItemTool.GetCollectedFruitNum(PKLogic.m_pIns.CurNPCMap.Values.Single().CurCollectionInfo.CollectionMap);
        Assert.True(fruit > 0 && rival > 0 && fruit != rival);
        Assert.Equal(fruit.ToString(), Play.Label("/UI Root/MainPanel/PlayerScoreTxt"));
        Play.Cmd("send \"/UI Root/PopPackage/PKEndTip(Clone)\" Invoke_PKGameOverOK", "frames 2");
        Assert.Equal(fruit.ToString(), Play.Label("/UI Root/PKContrastPanel/PlayerItem/ScoreTxt"));
        Assert.NotNull(GameObject.Find("/UI Root/PKContrastPanel/PlayerItem/" + (fruit > rival ? "WinObj" : "LoseObj")));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CoinRaceIsWonOnTheCoinLaneAndALevelUpRivalGathersMore() => Sandbox.Run(typeof(PKTests), nameof(CoinRaceBody));

    static void CoinRaceBody()
    {
        // The runner lands in the left lane and takes the middle one, where most coins lie: the
        // level-1 rival gathers fewer and the tree goes on to the second round.
        FirstRoundOfRoom1(155, "比谁拾取的金币多");
        Play.Cmd("key W");
        Assert.True(Play.Until(() => RoleControl.m_pIns.transform.position.z > 32f, 1000));
        Play.Cmd("key D");
        Assert.True(Play.Until(() => GameObject.Find("/UI Root/PopPackage/PKEndTip(Clone)") != null, 3000));
        PKCurNPC first = PKLogic.m_pIns.CurNPCMap.Values.Single();
        Assert.True(FinishPanelLogic.m_pIns.TotalCoin > first.CurStatisticsInfo.Gold, FinishPanelLogic.m_pIns.TotalCoin + " vs " + first.CurStatisticsInfo.Gold);
        Play.Cmd("send \"/UI Root/PopPackage/PKEndTip(Clone)\" Invoke_PKGameOverOK", "frames 2");
        Assert.NotNull(GameObject.Find("/UI Root/PKContrastPanel/PlayerItem/WinObj"));
        Play.Cmd("send \"/UI Root/PKContrastPanel\" Invoke_Continue", "frames 2");
        Assert.Equal(3, PKRunningLogic.m_pIns.TurnID);

        // The level-2 rival of the next round gathers more coins a metre.
        Race();
        SingleStatistics second = PKLogic.m_pIns.CurNPCMap.Values.Single().CurStatisticsInfo;
        Assert.True(second.Gold / second.Length > first.CurStatisticsInfo.Gold / first.CurStatisticsInfo.Length);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SavedTournamentIsOfferedAfterARestartAndMayBeGivenUp() => Sandbox.Run(typeof(PKTests), nameof(SavedTournamentBody));

    static void SavedTournamentBody()
    {
        StartWithServer(("UserUID", "10001"), ("GOLD", 5000));
        // The tree is left through its exit prompt, back to the start screen (not to the day's
        // login panel shown before); the entrance then offers to continue.
        Host.Seed(59);
        ShowPK();
        Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom1", "frames 2", "key Escape", "frames 2");
        Play.Cmd("send \"/UI Root/PopPackage/PKExitTip(Clone)\" Invoke_ExitPKPopOK", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, Panel);
        Assert.False(PKRunningLogic.m_pIns.BeInPKModel);
        ShowPK();
        Play.Cmd("send \"/UI Root/PopPackage/PKArchiveTip(Clone)\" Invoke_ArchivePopContinue", "frames 2");
        Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, Panel);

        // The first round is won and the tree left again.
        Race();
        Play.Cmd("send \"/UI Root/PKContrastPanel\" Invoke_Continue", "frames 2", "key Escape", "frames 2",
            "send \"/UI Root/PopPackage/PKExitTip(Clone)\" Invoke_ExitPKPopOK", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, Panel);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(PKTests), nameof(SavedTournamentRestarted), Rivals());
    }

    /// <summary>
    /// After a restart the entrance offers the saved tournament, at its round and with its
    /// rivals, once the hero package that the server's switch shows first is closed.
    /// </summary>
    static void SavedTournamentRestarted(string prefs, string rivals)
    {
        Play.StartGame(prefs);
        Play.AwaitServerTime();
        AwaitPK();
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2");
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, Panel);
        Assert.NotNull(GameObject.Find("/UI Root/PKEntrancePanel/RoomProgressObj0"));
        Assert.Null(GameObject.Find("/UI Root/PopPackage/PKArchiveTip(Clone)"));
        Play.Cmd("send /PopPackageLogic Invoke_CloseIconFacePackage", "frames 2");
        Assert.Equal("（已保存的锦标赛进度：第二轮）", Play.Label("/UI Root/PopPackage/PKArchiveTip(Clone)/ArchiveTxt"));
        Assert.Equal(rivals, Rivals());

        // Giving it up shows the awards for going out in the second round, paid on leaving.
        int gold = Play.Gold;
        Play.Cmd("send \"/UI Root/PopPackage/PKArchiveTip(Clone)\" Invoke_ArchivePopGiveUp", "frames 2");
        Assert.Equal(PANEL_NAME.PKLOSEORGIVEUPPANEL, Panel);
        Assert.Equal("你放弃了这次比赛！", Play.Label("/UI Root/PKLoseOrGiveUpPanel/TitleTxt"));
        Play.Cmd("send \"/UI Root/PKLoseOrGiveUpPanel\" Invoke_OK", "frames 2");
        Assert.Equal(gold + 500, Play.Gold);
        Assert.False(PKEntrancePanelLogic.m_pIns.RoomProgressObj[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PKInProgress", -1));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EntryIsFreeOnceADayThenByVipThenPaidAndRefusedWhenShort() => Sandbox.Run(typeof(PKTests), nameof(EntryBody));

    static void EntryBody()
    {
        // A VIP who has logged in today already, with the day's free entries still to use.
        StartWithServer(("UserUID", "10001"), ("GOLD", 1500), ("GEM", 5), ("CurVipLevel", 1),
            ("ThisWeekLastDay", DateTime.Now.Date.AddDays(7).ToString()), ("LoginDayOfWeek" + (int)DateTime.Now.DayOfWeek, 1),
            ("TodayFirstEntryPKRoom1", 1), ("FreeCountPKRoom1", 1), ("FreeCountPKRoom4", 1));
        // Room 1: the day's free entry and the VIP's one, then the fee; room 4: the VIP's entry.
        ShowPK();
        Assert.Equal("免费2次", Play.Label("/UI Root/PKEntrancePanel/RoomFreeTxt0"));
        (int room, int gold)[] entries = { (1, 0), (1, 0), (1, 1000), (4, 0) };
        foreach ((int room, int gold) entry in entries)
        {
            // Each entry starts a tournament, which is then left and given up (its first-round
            // award of 200 coins paid, 2000 in room 4) so that the next one starts anew.
            int gold = Play.Gold;
            Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom" + entry.room, "frames 2");
            Assert.Equal(PANEL_NAME.PKTREEVIEWPANEL, Panel);
            Assert.Equal(gold - entry.gold, Play.Gold);
            Play.Cmd("key Escape", "frames 2", "send \"/UI Root/PopPackage/PKExitTip(Clone)\" Invoke_ExitPKPopOK", "frames 2");
            Assert.Equal(PANEL_NAME.INIT_PANEL, Panel);
            ShowPK();
            Play.Cmd("send \"/UI Root/PopPackage/PKArchiveTip(Clone)\" Invoke_ArchivePopGiveUp", "frames 2",
                "send \"/UI Root/PKLoseOrGiveUpPanel\" Invoke_OK", "frames 2");
            Assert.Equal(gold - entry.gold + (entry.room == 1 ? 200 : 2000), Play.Gold);
            ShowPK();
        }
        Assert.Equal(string.Empty, Play.Label("/UI Root/PKEntrancePanel/RoomFreeTxt0"));

        // 5 gems do not pay room 4's 20: no tournament starts and the shortage is shown.
        Play.Cmd("send \"/UI Root/PKEntrancePanel\" Invoke_EnterRoom4", "frames 2");
        Assert.Equal(PANEL_NAME.PKENTERANCEPANEL, Panel);
        Assert.Equal(5, Play.Gems);
        Assert.False(PKLogic.m_pIns.PKProgressInfoObj.IsInProgress);
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage/NeedMoreCoinCandyTip(Clone)"));
        Assert.Empty(Host.Exceptions);
    }

    const string Lottery = "/UI Root/PKLotteryPanel";
    const string WinTip = "/UI Root/PKLotteryPanel/curLotteryView/winTip";
    const string FailTip = "/UI Root/PKLotteryPanel/curLotteryView/failTip";

    /// <summary>From the start screen to the lottery wheel of the entrance (copper tickets first).</summary>
    static void OpenLottery()
    {
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_ShowPK", "frames 2", "send \"/UI Root/PKEntrancePanel\" Invoke_OpenLottery", "frames 2");
        Assert.Equal(PANEL_NAME.PKLOTTERY_PANEL, Panel);
    }

    static int Tickets(TICKET_TYPE type)
    {
        return Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(type);
    }

    [Fact]
    public void PKLotteryDrawWithATicketMailsThePrize() => Sandbox.Run(typeof(PKTests), nameof(LotteryWithTicketBody));

    static void LotteryWithTicketBody()
    {
        GameServer server = StartWithServer(("UserUID", "10001"), ("CollectionCu", 1));
        OpenLottery();
        Assert.Equal("1", Play.Label(Lottery + "/TotalLerreryTxt"));
        Assert.Equal("5", Play.Label(Lottery + "/RemainTxt"));

        // The wheel spins while the server draws; it stops on the prize the server chose.
        Play.Cmd("send \"" + Lottery + "\" Invoke_Lottery");
        Assert.True(Play.Until(() => GameObject.Find(WinTip) != null));
        Assert.Contains(server.Requests, r => r.EndsWith("/pk_lottery.php?uid=10001&ticket=0&season=" + Singleton<PKActivityManager>.Instance.CurSeasonInfo.SeasonID));
        Assert.Equal(0, Tickets(TICKET_TYPE.Cu));
        Assert.Equal("4", Play.Label(Lottery + "/RemainTxt"));
        Assert.True(PKLotteryPanel.m_pIns.CanClick);

        // The server mails the prize: "go to mail" shows it in the mail list.
        string count = Play.Label(WinTip + "/awardCountTxt");
        Play.Cmd("send \"" + WinTip + "\" Invoke_GotoMail");
        Assert.Equal(PANEL_NAME.MAIL_PANEL, Panel);
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Any(m => m.Title == "对战抽奖奖励")));
        Mail prize = Singleton<MailManager>.Instance.ItemLst.First(m => m.Title == "对战抽奖奖励");
        Assert.Equal("x" + prize.AttachmentMap.Single().Value, count);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PKLotteryWithoutATicketPaysGemsForOne() => Sandbox.Run(typeof(PKTests), nameof(LotteryWithoutTicketBody));

    static void LotteryWithoutTicketBody()
    {
        GameServer server = StartWithServer(("UserUID", "10001"), ("GEM", 10));
        OpenLottery();

        // No ticket: the first press only asks; its OK buys a copper ticket for 5 gems and draws.
        Play.Cmd("send \"" + Lottery + "\" Invoke_Lottery", "frames 2");
        Assert.NotNull(GameObject.Find(Lottery + "/NeedUseCandyPop"));
        Assert.Equal(10, Play.Gems);
        Assert.Equal(0, Play.Count(server, "pk_lottery.php?"));
        Play.Cmd("send \"" + Lottery + "\" Invoke_PopOKBtn");
        Assert.Equal(5, Play.Gems);
        Assert.True(Play.Until(() => GameObject.Find(WinTip) != null));
        Assert.Equal(1, Play.Count(server, "pk_lottery.php?"));
        Assert.Equal(0, Tickets(TICKET_TYPE.Cu));
        Assert.Equal("4", Play.Label(Lottery + "/RemainTxt"));

        // A silver ticket costs 10 gems: with 5 left nothing is bought or drawn.
        Play.Cmd("send \"" + WinTip + "\" Invoke_ClosePop", "send \"" + Lottery + "\" Invoke_SwitchAgLottery",
            "send \"" + Lottery + "\" Invoke_Lottery", "send \"" + Lottery + "\" Invoke_PopOKBtn", "frames 50");
        Assert.Equal(5, Play.Gems);
        Assert.Equal(0, Tickets(TICKET_TYPE.Ag));
        Assert.Equal(1, Play.Count(server, "pk_lottery.php?"));
        Assert.True(PKLotteryPanel.m_pIns.CanClick);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PKLotteryIsRefusedWhenTodaysDrawsAreUsedOrTheServerFails() => Sandbox.Run(typeof(PKTests), nameof(LotteryRefusedBody));

    static void LotteryRefusedBody()
    {
        GameServer server = StartWithServer(("UserUID", "10001"), ("CollectionAu", 2), ("CollectionCu", 1));
        OpenLottery();

        // The gold wheel allows one draw a day: the second is refused and keeps its ticket.
        Play.Cmd("send \"" + Lottery + "\" Invoke_SwitchAuLottery", "send \"" + Lottery + "\" Invoke_Lottery");
        Assert.True(Play.Until(() => GameObject.Find(WinTip) != null));
        Play.Cmd("send \"" + WinTip + "\" Invoke_ClosePop", "send \"" + Lottery + "\" Invoke_Lottery", "frames 2");
        Assert.Equal("今天的抽奖次数已达到上限，请明天再来吧！", Play.Label(FailTip + "/noPriceTxt"));
        Assert.Equal(1, Tickets(TICKET_TYPE.Au));
        Assert.Equal(1, Play.Count(server, "pk_lottery.php?"));

        // With the server down the draw fails: the copper ticket and today's draws are kept.
        server.Stop();
        Play.Cmd("send \"" + FailTip + "\" Invoke_ClosePop", "send \"" + Lottery + "\" Invoke_SwitchCuLottery", "send \"" + Lottery + "\" Invoke_Lottery");
        Assert.True(Play.Until(() => GameObject.Find(FailTip) != null));
        Assert.Equal("咦，网络好像有问题？快去更换信号通畅的网络吧！", Play.Label(FailTip + "/noPriceTxt"));
        Assert.Equal(1, Tickets(TICKET_TYPE.Cu));
        Assert.Equal(5, Singleton<PKLotteryManager>.Instance.GetPKLotteryRemainNumber(TICKET_TYPE.Cu));
        Assert.True(PKLotteryPanel.m_pIns.CanClick);
        Assert.Empty(Host.Exceptions);
    }
}
