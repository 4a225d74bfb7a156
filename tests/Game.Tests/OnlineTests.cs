/*
 * Each scenario runs as a static body inside Sandbox.Run, found by its nameof, and the xUnit fact
 * only forwards to it. A body usually starts the in-process server with a fixed clock or edited
 * data, then starts the game from saved prefs. It moves time only through Host.Frame(s),
 * Play.Until and the "frames" steps of Play.Cmd. It then checks panels, PlayerPrefs, currency and
 * the requests the server recorded. Every body ends by asserting that Host.Exceptions is empty, so
 * an exception logged inside the game fails the scenario even when every other check passed.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameServerStub;
using UnityEngine;
using Xunit;

/// <summary>
/// The online jobs, with the server stand-in started in-process: the server's switches and the
/// update prompt, the daily login by server time, the activity schedule and the activity center,
/// mail, the local ladder, the grand prix and gift codes.
/// </summary>
public class OnlineTests
{
    #region Helpers
    /// <summary>The server's clock for most tests: a Wednesday, 12:30, inside the weekly coin activity (12:00-14:00, coins x2).</summary>
    const string Wednesday = "2014-01-08 12:30:00";

    /// <summary>Sets a switch of every channel in the server's data.</summary>
    static void SetSwitch(JsonObject data, string name, string value)
    {
        // Requires data to hold a "channels" object. Every channel gets the same string value, so
        // the check holds whichever channel the game reads.
        foreach (var channel in data["channels"].AsObject())
            channel.Value[name] = value;
    }

    /// <summary>A returning player who has taken Wednesday's daily award already, so the start screen stays up.</summary>
    static void StartSignedInPlayer(params (string key, object value)[] saves)
    {
        // The caller's saves come first and these three follow. ThisWeekLastDay is Sunday the
        // 12th, which ends the week of Wednesday the 8th. LoginDayOfWeek3 marks Wednesday as
        // signed, since DayOfWeek counts Sunday as 0. loginDays 8 is the day of the month, the
        // same value the daily login writes (see DailyLoginByServerTime).
        Play.StartReturningPlayer(saves.Concat(new (string, object)[] { ("ThisWeekLastDay", "2014-01-12 12:30:00"), ("LoginDayOfWeek3", 1), ("loginDays", 8) }).ToArray());
    }

    /// <summary>
    /// Path of the mail list, passed to Rows and Row.
    /// </summary>
    const string MailList = "/UI Root/MailPanel/MailList";

    /// <summary>
    /// A saved UID makes the account a registered one. The mail requests carry this uid, as the
    /// delete_mail check shows with uid=10001.
    /// </summary>
    static readonly (string, object)[] Registered = { ("UserUID", "10001"), ("UserName", "跑酷达人"), ("UserIcon", "Head_Dad") };

    /// <summary>The active rows of a list, in order.</summary>
    static GameObject[] Rows(string list)
    {
        // The list must be found by its path, or reading transform throws and the scenario fails.
        Transform parent = GameObject.Find(list).transform;
        // Only direct children are read, in sibling order. A row counts when its own activeSelf is
        // true, so hidden pooled rows drop out.
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).Where(row => row.activeSelf).ToArray();
    }

    /// <summary>The active row of a list with a label showing the text; null if none.</summary>
    static GameObject Row(string list, string text)
    {
        // Only labels that are direct children of a row are compared, by exact text. The first
        // matching row in list order wins.
        return Rows(list).FirstOrDefault(row => Enumerable.Range(0, row.transform.childCount)
            .Select(i => row.transform.GetChild(i).GetComponent<UILabel>()).Any(label => label != null && label.text == text));
    }

    /// <summary>The text of a label on a panel, shown or not.</summary>
    static string PanelLabel(PANEL_NAME panel, string child)
    {
        // Goes through the panel object that UILogic holds rather than a scene path. The child is
        // a path relative to the panel.
        return Text(UILogic.m_pIns.GetPanel(panel).gameObject, child);
    }

    /// <summary>
    /// child may be a nested path for Transform.Find. A missing child or one without a UILabel
    /// throws, which fails the scenario.
    /// </summary>
    static string Text(GameObject row, string child)
    {
        return row.transform.Find(child).GetComponent<UILabel>().text;
    }

    static string Sprite(GameObject row, string child)
    {
        // Sprite names identify rows whose labels don't tell them apart: activity backgrounds and
        // rank icons.
        return row.transform.Find(child).GetComponent<UISprite>().spriteName;
    }

    /// <summary>The end of a run as the run's settlement reaches the finish panel: the panel in, the score and the takings.</summary>
    static void FinishRun(int score, int gold, int gem)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.FINISH_PANEL);
        // The takings are written before the score calls below. Whatever settlement reads from
        // CurStatisticsInfo then already holds them: in ActivityMultiplier, 100 coins become 200.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = gold;
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = gem;
        FinishPanelLogic.m_pIns.SetTotalScore(score);
        // The ladder rise is flagged by this point: UnseenRise checks RankLogic.ForceSeeRank right
        // after FinishRun without running a frame.
        FinishPanelLogic.m_pIns.ShowNewRecord();
    }
    #endregion

    #region Server switches and the update prompt
    /// <summary>
    /// Every fact below follows this shape: Sandbox.Run gets the type and the body's name. Renaming
    /// a body through nameof keeps the pair in step.
    /// </summary>
    [Fact]
    public void TheChannelsSwitchesFromTheServerAreApplied() => Sandbox.Run(typeof(OnlineTests), nameof(ServerSwitches));

    static void ServerSwitches()
    {
        // The edit callback changes the server's data before the game asks for it. Switch values
        // are strings, as they are stored.
        Play.StartServer(edit: data =>
        {
            SetSwitch(data, "ENABLE_SHARE", "3");
            SetSwitch(data, "ENABLE_PAY_CHANNEL", "2");
        });
        Play.StartGame();
        // Play.Until returns false when its wait runs out, so a reply that never arrives fails
        // here instead of hanging.
        Assert.True(Play.Until(() => ServerControl.m_pIns.m_ServerInfo != null));

        Assert.True(GameUIController.m_pIns.enableShare);
        Assert.True(GameUIController.m_pIns.enable_IAP_tip);
        Assert.Equal("2", GameUIController.m_pIns.curPayChannel);
        // The pay channel is also handed to the Android side, which records each call in
        // AndroidActivity.Calls.
        Assert.Contains("SetPayChannelID(2)", AndroidActivity.Calls);
        Assert.False(ServerControl.m_pIns.Active360SDK);

        // The Java side of a 360 build adds its switch to the channel's config.
        AndroidActivity.UnitySendMessage("ServerControl", "CallBackJava", "YOUR_APP_ID;YOUR_SECRET_KEY;http://api.example/1.6/manager_channel_name.php;PRD;true");
        // One frame lets the game handle the message sent from the Java side before the switch is
        // read.
        Host.Frame();
        Assert.True(ServerControl.m_pIns.Active360SDK);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AChannelConfigWithAWrongKeyIsRefusedAndLeavesTheSwitchesOff() => Sandbox.Run(typeof(OnlineTests), nameof(WrongChannelKey));

    static void WrongChannelKey()
    {
        // The clock is set here, but requests are signed with the secret that WithSetting changes
        // below.
        GameServer server = Play.StartServer(Wednesday);
        // The wrong secret holds only inside the lambda. The checks after it see the state the
        // failed requests left behind.
        Play.WithSetting("SERVER_SECRET", "WRONG_KEY", () =>
        {
            StartSignedInPlayer();
            // The request is tried three times in all, then given up.
            Assert.True(Play.Until(() => Play.Count(server, "manager_channel_name.php") == 3));
            // Fifty more frames leave room for a fourth attempt. The next line proves none was
            // made.
            Host.Frames(50);
        });
        Assert.Equal(3, Play.Count(server, "manager_channel_name.php"));
        Assert.Null(ServerControl.m_pIns.m_ServerInfo);
        Assert.False(GameUIController.m_pIns.enableShare);
        Assert.DoesNotContain(AndroidActivity.Calls, c => c.StartsWith("SetPayChannelID"));
        // The activity schedule, signed with the same key, is refused too: no multiplier.
        Assert.Equal(1f, ActivityLogic.m_pIns.CoinRate);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheServerCanForceAnUpdate() => Sandbox.Run(typeof(OnlineTests), nameof(ForcedUpdate));

    static void ForcedUpdate()
    {
        Play.StartServer(edit: data => SetSwitch(data, "ENABLE_UPDATE", "1"));
        Play.StartGame();
        Assert.True(Play.Until(() => ServerControl.m_pIns.m_ServerInfo != null));
        // Expects one NewVersionTip in the scene. The cast fails if there is none.
        NewVersionTip tip = (NewVersionTip)UnityEngine.Object.FindObjectOfType(typeof(NewVersionTip));
        Assert.True(tip.gameObject.activeInHierarchy);

        // SendMessage calls the handler by name, as the tip's buttons would.
        tip.gameObject.SendMessage("Invoke_GotoDownLoadUrl");
        Assert.Equal(new[] { "http://api.example/download/game.apk" }, Host.OpenedUrls);
        tip.gameObject.SendMessage("Invoke_CloseNewVersionPanel");
        // Closing a forced update quits the game instead of letting play go on.
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Daily login
    [Fact]
    public void DailyLoginGoesByTheServersDate() => Sandbox.Run(typeof(OnlineTests), nameof(DailyLoginByServerTime));

    static void DailyLoginByServerTime()
    {
        Play.StartServer(Wednesday);
        // Last played on Monday of the week before, with a score that day.
        Play.StartReturningPlayer(("ThisWeekLastDay", "2014-01-05 09:00:00"), ("LoginDayOfWeek1", 1), ("ThisWeekSignNumber", 1),
            ("loginDays", 30), ("TodayGameScore", 5000));
        // m_bSuccessGetDate turns true once a date has been settled, from the server here.
        Assert.True(Play.Until(() => DayilyLoginLogic.m_pInstance.m_bSuccessGetDate));

        // A new week (ending on Sunday the 12th) and a new day: the sign-ins and today's score are cleared.
        Assert.Equal(3, DayilyLoginLogic.m_pInstance.GetDayOfWeek());
        // The saved week end moves from Sunday the 5th to the Sunday of the server's week:
        // Wednesday the 8th plus 4 days gives the 12th.
        Assert.Equal(new DateTime(2014, 1, 12), DateTime.Parse(PlayerPrefs.GetString("ThisWeekLastDay")).Date);
        Assert.Equal(0, PlayerPrefs.GetInt("LoginDayOfWeek1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ThisWeekSignNumber"));
        // loginDays takes the server's day of the month, 8, not a count of days played.
        Assert.Equal(8, PlayerPrefs.GetInt("loginDays"));
        Assert.Equal(0, PlayerPrefs.GetInt("TodayGameScore"));
        // Today is not yet signed, so the daily login panel comes up instead of the start screen.
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DailyLoginFallsBackToTheDeviceClockWhenTheServerIsDown() => Sandbox.Run(typeof(OnlineTests), nameof(DailyLoginByDeviceClock));

    static void DailyLoginByDeviceClock()
    {
        // No server is started, so the date request fails and the device clock decides.
        Play.StartReturningPlayer();
        Assert.True(Play.Until(() => DayilyLoginLogic.m_pInstance.m_bSuccessGetDate));

        // Both sides read DateTime.Now, so the day of week and day of month follow the machine's
        // clock.
        Assert.Equal((int)DateTime.Now.DayOfWeek, DayilyLoginLogic.m_pInstance.GetDayOfWeek());
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("loginDays"));
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Limited-time multipliers and the activity center
    [Fact]
    public void TheActivityScheduleDoublesTheRunsCoins() => Sandbox.Run(typeof(OnlineTests), nameof(ActivityMultiplier));

    static void ActivityMultiplier()
    {
        Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // Waits for the schedule to be applied. The rate is exactly 2 at 12:30, inside the
        // 12:00-14:00 window.
        Assert.True(Play.Until(() => ActivityLogic.m_pIns.CoinRate == 2f));
        Host.Frames(2);
        Assert.Equal(1f, ActivityLogic.m_pIns.GemRate);
        // The character panel counts down to the end at 14:00.
        Assert.True(CharacterPanelLogic.m_pIns.Active_Pic.activeSelf);
        // 14:00 minus 12:30 is 01:30:00. Once some time has passed the countdown shows 01:29:xx,
        // so only the prefix is checked.
        Assert.StartsWith("01:29:", CharacterPanelLogic.m_pIns.LimitPreActivity_lab.text);

        // 100 coins at rate 2 are paid as 200. 10 gems at GemRate 1 stay 10.
        FinishRun(0, 100, 10);
        // The frames give settlement time to pay the takings into the player's totals.
        Host.Frames(100);
        Assert.Equal(200, Play.Gold);
        Assert.Equal(10, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BeforeTheActivityTheRatesStayOneAndItsStartCountsDown() => Sandbox.Run(typeof(OnlineTests), nameof(ActivityNotYet));

    static void ActivityNotYet()
    {
        // Half an hour before the 12:00 start, the countdown runs toward the start and begins
        // "00:29:".
        Play.StartServer("2014-01-08 11:30:00");
        StartSignedInPlayer();
        // The label stays empty until the schedule has come, so its first text marks the arrival.
        Assert.True(Play.Until(() => CharacterPanelLogic.m_pIns.LimitPreActivity_lab.text != string.Empty));
        Assert.StartsWith("00:29:", CharacterPanelLogic.m_pIns.LimitPreActivity_lab.text);
        Assert.True(CharacterPanelLogic.m_pIns.LimitActivityNotStart_Lab.gameObject.activeSelf);
        Assert.False(CharacterPanelLogic.m_pIns.Active_Pic.activeSelf);
        Assert.Equal(1f, ActivityLogic.m_pIns.CoinRate);
        // Outside the window no activity award is flagged.
        Assert.False(GameRunningData.m_pIns.m_bIsActivityAwared);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheActivityCenterListsTheServersActivitiesAndOpensTheirPages() => Sandbox.Run(typeof(OnlineTests), nameof(ActivityCenterList));

    static void ActivityCenterList()
    {
        Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // Waits until the server's activities are loaded into ActivityItemManager.
        Assert.True(Play.Until(() => Singleton<ActivityItemManager>.Instance.ItemLst.Count > 0));
        // Each Play.Cmd string is one step: send a message to the object at a path, then run two
        // frames.
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_EnterActivityCenter", "frames 2");
        Assert.Equal(PANEL_NAME.ACTIVITYCENTER_PANEL, UILogic.m_pIns.CurPanelName);
        GameObject[] rows = Rows("/UI Root/ActivityCenterPanel/ActivityList");
        // Rows appear in the server's order and are told apart by their background sprite.
        Assert.Equal(new[] { "Activity_PK", "Activity_Rank", "Activity_Question", "Activity_250Gem", "Activity_Old" }, rows.Select(row => Sprite(row, "bgSprite")));

        // The rank activity's page (the second row of one name), then its answer: the grand prix asks an unregistered player to sign up.
        Play.Cmd("send \"/UI Root/ActivityCenterPanel/ActivityList/ItemPrefab(Clone)#2\" Invoke_Click");
        // The page opens through an OpenURL call to the Android side, not inside the game.
        Assert.Contains("OpenURL(http://api.example/activity/rank.html)", AndroidActivity.Calls);
        AndroidActivity.UnitySendMessage("ActivityCenter", "pluginCallBack", "rank|{\"code\":\"0\",\"id\":\"2\",\"atta\":\"\"}");
        Host.Frames(2);
        // StartSignedInPlayer adds no UID here, so the grand prix answer sends the player to the
        // sign-up panel.
        Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Mail
    [Fact]
    public void MailIsListedReadCollectedAndDeleted() => Sandbox.Run(typeof(OnlineTests), nameof(MailRoundTrip));

    static void MailRoundTrip()
    {
        GameServer server = Play.StartServer(Wednesday);
        StartSignedInPlayer(Registered);
        // Three mails come from the server for uid 10001 once the player is signed in.
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Count == 3));
        // The start screen shows the unread count: all three here.
        Assert.Equal("3", PanelLabel(PANEL_NAME.INIT_PANEL, "mailNewCountTxt"));

        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_OpenMailPanel");
        Assert.True(Play.Until(() => Rows(MailList).Length == 3));
        // Clicking a row opens its detail panel and marks the mail read.
        Row(MailList, "欢迎加入跑酷之旅").SendMessage("Invoke_Click");
        Assert.Equal(PANEL_NAME.MAILDETAIL_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("送您1000金币和20棒棒糖，祝您玩得开心！", Play.Label("/UI Root/MailDetailPanel/contentTxt"));
        // The count drops to 2 as soon as the mail is opened.
        Assert.Equal("2", PanelLabel(PANEL_NAME.INIT_PANEL, "mailNewCountTxt"));

        // Closing the mail collects its attachment, once.
        Play.Cmd("send \"/UI Root/MailDetailPanel/closeBtn\" OnClick");
        // The attachment is paid on closing, giving 1000 coins and 20 gems, which matches the
        // mail's text.
        Assert.True(Play.Until(() => Play.Gold == 1000));
        Assert.Equal(20, Play.Gems);
        Assert.Equal(PANEL_NAME.MAIL_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameObject.Find("/UI Root/MailPanel/MailAward").activeSelf);
        Play.Cmd("send \"/UI Root/MailPanel/MailAward\" Invoke_Close");
        GameObject read = Row(MailList, "欢迎加入跑酷之旅");
        // A read mail whose attachment was taken shows the read mark and hides the attachment
        // mark.
        Assert.True(read.transform.Find("readMark").gameObject.activeSelf);
        Assert.False(read.transform.Find("attachmentMark").gameObject.activeSelf);

        // Deleting the read mails takes only that one.
        Play.Cmd("send \"/UI Root/MailPanel\" Invoke_DeleteAllCheckedMail", "send \"/UI Root/MailPanel/MailPopTip\" Invoke_ConfirmDeleteAllCheckedMail");
        // Only checked read mails are deleted, so two of three remain.
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Count == 2));
        // Mail id 1 is this welcome mail, as MailServerDown's lookup by EmailID shows.
        Assert.Contains(server.Requests, r => r.EndsWith("delete_mail.php?uid=10001&mail_ids=1"));
        Assert.Null(Row(MailList, "欢迎加入跑酷之旅"));
        Assert.NotNull(Row(MailList, "大奖赛奖励"));
        Assert.Equal(1000, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CollectingAllTakesEveryAttachmentAndDeletingKeepsUnreadMail() => Sandbox.Run(typeof(OnlineTests), nameof(MailCollectAll));

    static void MailCollectAll()
    {
        GameServer server = Play.StartServer(Wednesday);
        StartSignedInPlayer(Registered);
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Count == 3));
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_OpenMailPanel");
        Assert.True(Play.Until(() => Rows(MailList).Length == 3));

        // One press collects the attachments of all mails without opening them.
        Play.Cmd("send \"/UI Root/MailPanel\" Invoke_AcceptAll");
        Assert.True(Play.Until(() => GameObject.Find("/UI Root/MailPanel/MailPopTip/ReceiveAllAwardPop") != null));
        Assert.Equal(1000, Play.Gold);
        // The totals are the sum over the two mails with attachments: 20 of the gems come from the
        // welcome mail.
        Assert.Equal(70, Play.Gems);
        Assert.All(Rows(MailList), row => Assert.False(row.transform.Find("attachmentMark").gameObject.activeSelf));
        Assert.Equal(5, Play.Collected((StudyItemType)ChipType.MotherChip));
        // A second press finds nothing left to take.
        Play.Cmd("send \"/UI Root/MailPanel\" Invoke_AcceptAll");
        Host.Frames(50);
        // Exactly two attachment requests, one for each mail with an attachment. The second press
        // sends none.
        Assert.Equal(2, Play.Count(server, "get_mail_attachment.php"));

        // The mail without attachment was never opened: it stays.
        Play.Cmd("send \"/UI Root/MailPanel/MailPopTip\" Invoke_ConfirmDeleteAllCheckedMail");
        // The mail with neither attachment nor a reading is kept. The other two count as handled
        // and are deleted.
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Count == 1));
        Assert.Equal("大奖赛开赛啦", Singleton<MailManager>.Instance.ItemLst[0].Title);
        // The unread count falls to 1, the mail that was never opened.
        Assert.Equal("1", PanelLabel(PANEL_NAME.INIT_PANEL, "mailNewCountTxt"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAttachmentStaysWhenTheServerCannotHandItOver() => Sandbox.Run(typeof(OnlineTests), nameof(MailServerDown));

    static void MailServerDown()
    {
        GameServer server = Play.StartServer(Wednesday);
        StartSignedInPlayer(Registered);
        Assert.True(Play.Until(() => Singleton<MailManager>.Instance.ItemLst.Count == 3));
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_OpenMailPanel");
        Assert.True(Play.Until(() => Rows(MailList).Length == 3));
        Row(MailList, "欢迎加入跑酷之旅").SendMessage("Invoke_Click");

        // The server stops after the detail is open, so only the collection request meets it down.
        server.Stop();
        Play.Cmd("send \"/UI Root/MailDetailPanel/closeBtn\" OnClick");
        Assert.True(Play.Until(() => GameObject.FindObjectOfType(typeof(RequestFailNewTip)) != null));
        Assert.Equal(0, Play.Gold);
        // The failed request leaves the attachment on mail 1, so it can be collected later.
        Assert.NotNull(Singleton<MailManager>.Instance.ItemLst.First(m => m.EmailID == 1).AttachmentMap);
        // GameObject.Find returns null here, and Unity's object-to-bool conversion makes null
        // false.
        Assert.False(GameObject.Find("/UI Root/MailPanel/MailAward"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region The local ladder
    [Fact]
    public void ARunThatPassesLadderRivalsOpensTheLadderAndPaysTheirAwards() => Sandbox.Run(typeof(OnlineTests), nameof(LadderRise));

    static void LadderRise()
    {
        Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // A few frames let the start screen settle before the run is finished.
        Host.Frames(5);
        // 60000 passes 小明 (5000), 棉花糖 (20000) and 美仙 (50000): from 6th to 3rd.
        FinishRun(60000, 0, 0);
        Host.Frames(120);
        // Passing rivals flags that the ladder must be seen.
        Assert.True(RankLogic.m_pIns.ForceSeeRank);
        // With that flag set, the finish panel's main button leads to the rank panel.
        Play.Cmd("send \"/UI Root/FinishPanel/invokeBtn\" OnClick");
        Assert.Equal(PANEL_NAME.RANK_PANEL, UILogic.m_pIns.CurPanelName);
        // These totals are the awards for the rivals passed, all paid by the time the rank panel
        // opens.
        Assert.Equal(9000, Play.Gold);
        Assert.Equal(35, Play.Gems);
        Assert.Equal(5, Play.Collected((StudyItemType)ChipType.MotherChip));
        Assert.Equal(5, Play.Collected((StudyItemType)ChipType.XiaoMingChip));
        Assert.Equal(3, RankLogic.m_pIns.LastRank);

        // The ladder rows animate into place. 160 frames let them finish before their order is
        // read.
        Host.Frames(160);
        GameObject[] ladder = Rows("/UI Root/RankPanel/ItemRoot");
        // The player's row sits third, between the two rivals still ahead and the three passed.
        Assert.Equal(new[] { "小头爸爸", "围裙妈妈", "你", "美仙", "棉花糖", "小明" }, ladder.Select(row => Text(row, "nameTxt")));
        Assert.Equal("Icon_Num3", Sprite(ladder[2], "rankIcon"));
        Assert.Equal("第三名", Play.Label("/UI Root/PopPackage/RankAwardTip(Clone)/rank123Txt"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ARiseLeftUnseenShowsOnTheLadderAfterARestart() => Sandbox.Run(typeof(OnlineTests), nameof(UnseenRise));

    static void UnseenRise()
    {
        // No server runs here, yet the rise is flagged by the finished run alone.
        StartSignedInPlayer();
        FinishRun(60000, 0, 0);
        Assert.True(RankLogic.m_pIns.ForceSeeRank);
        // Restart runs the named method in a new sandbox and passes it the saved prefs path, so
        // only saved state carries over.
        Play.Restart(typeof(OnlineTests), nameof(UnseenRiseRestarted));
    }

    static void UnseenRiseRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        // The daily flow must settle before the start screen takes input.
        Play.AwaitServerTime();
        Play.TakeDailyAward();
        Play.OpenCharacterPanel();
        // The last argument is the frame count, long enough for the ladder's animation.
        Play.Send("/UI Root/CharacterPanel", "Invoke_EnterRank", 160);
        GameObject[] ladder = Rows("/UI Root/RankPanel/ItemRoot");
        Assert.Equal(new[] { "小头爸爸", "围裙妈妈", "你", "美仙", "棉花糖", "小明" }, ladder.Select(row => Text(row, "nameTxt")));
        Assert.Equal("Icon_Num3", Sprite(ladder[2], "rankIcon"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region The grand prix
    [Fact]
    public void TheGrandPrixListOpensAfterSigningUp() => Sandbox.Run(typeof(OnlineTests), nameof(GrandPrixSignUp));

    static void GrandPrixSignUp()
    {
        GameServer server = Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // Waits until the client knows a grand prix season is on.
        Assert.True(Play.Until(() => Singleton<ClientRankLogic>.Instance.BInActivity));
        // Without a saved UID the entry leads to the sign-up panel first.
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_EnterRankModel");
        Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
        // Choosing an icon returns to the sign-up panel rather than leaving it.
        Play.Cmd("send \"/UI Root/RegistPanel\" Invoke_SelectIcon", "send \"/UI Root/IconSelectPanel/Head_Mum\" OnClick");
        Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Cmd("type \"/UI Root/RegistPanel/nameInput\" 新玩家", "send \"/UI Root/RegistPanel\" Invoke_Regist");

        // Both must hold: the list panel is current and exactly one list request was made.
        Assert.True(Play.Until(() => UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKLST_PANEL && Play.Count(server, "get_rank_list.php") == 1));
        Assert.True(Play.Until(() => PanelLabel(PANEL_NAME.RANKLST_PANEL, "myRankTxt") != string.Empty));
        // The UID comes from the server's answer to regist.php, not from the client.
        Assert.Equal("10003", PlayerPrefs.GetString("UserUID"));
        Assert.Equal("Head_Mum", PlayerPrefs.GetString("UserIcon"));
        // The name is sent percent-encoded, the same as Uri.EscapeDataString gives.
        Assert.Contains(server.Requests, r => r.Contains("regist.php?name=" + Uri.EscapeDataString("新玩家") + "&icon=Head_Mum"));
        // A newly signed-up player has no place on the list yet.
        Assert.Equal("未上榜", PanelLabel(PANEL_NAME.RANKLST_PANEL, "myRankTxt"));
        Assert.Equal("第1期大奖赛", PanelLabel(PANEL_NAME.RANKLST_PANEL, "seasonTxt"));
        // Other players' entries come with the list.
        Assert.NotNull(Row("/UI Root/CurRankPanel/RankList", "跑酷达人"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AGrandPrixRunsScoreIsSubmittedSignedAndARiseIsShown() => Sandbox.Run(typeof(OnlineTests), nameof(GrandPrixRun));

    static void GrandPrixRun()
    {
        GameServer server = Play.StartServer(Wednesday);
        // A saved UID makes this player registered, so the entry goes straight to the list.
        StartSignedInPlayer(("UserUID", "10002"), ("UserName", "糖果小子"), ("UserIcon", "Head_Mum"));
        Assert.True(Play.Until(() => Singleton<ClientRankLogic>.Instance.BInActivity));
        Play.Cmd("send \"/UI Root/InitPanel\" Invoke_EnterRankModel");
        Assert.True(Play.Until(() => PanelLabel(PANEL_NAME.RANKLST_PANEL, "myRankTxt") != string.Empty));
        Play.Cmd("send \"/UI Root/CurRankPanel\" Invoke_StartRankGame");
        // The rank game starts from the character panel with the rank mode on, so the next finish
        // counts for the grand prix.
        Assert.True(Singleton<PrixLogic>.Instance.IsInRankModel);
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);

        // The run ends with 100000; the finish panel's main button submits it with the list request.
        FinishRun(100000, 0, 0);
        // With rank mode on, the main button submits the score along with the list request.
        Play.Cmd("send \"/UI Root/FinishPanel/invokeBtn\" OnClick");
        Assert.True(Play.Until(() => UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKUP_PANEL));
        // The last list request is the submitting one, which carries the season and the score.
        string submit = server.Requests.Last(r => r.Contains("get_rank_list.php"));
        // The trailing & shows more parameters follow the score.
        Assert.Contains("&season=1&score=100000&", submit);
        // The rise goes from unranked to 2nd, and the list panel's own label is updated too.
        Assert.Equal("第2名", Play.Label("/UI Root/RankUpPanel/curRankTxt"));
        Assert.Equal("未上榜", Play.Label("/UI Root/RankUpPanel/preRankTxt"));
        Assert.Equal("第2名  100000", PanelLabel(PANEL_NAME.RANKLST_PANEL, "myRankTxt"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Gift codes
    [Fact]
    public void AGiftCodeIsRedeemed() => Sandbox.Run(typeof(OnlineTests), nameof(GiftRedeemed));

    static void GiftRedeemed()
    {
        Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // The path opens with an escaped quote, so each command below closes it with its own
        // suffix.
        const string Tip = "\"/UI Root/PopPackage/RedeemGiftTip(Clone)";
        // The code is typed with spaces around it and in lower case, and is still redeemed.
        Play.Cmd("send /PopPackageLogic Invoke_OpenRedeemPanel", "type " + Tip + "/CDK\" \" lollipop \"", "send " + Tip + "\" Invoke_Submit");
        Assert.True(Play.Until(() => Play.Gems == 30));
        // A successful code closes the input tip.
        Assert.False(PopPackageLogic.m_pIns.redeemGiftTipObj.gameObject.activeSelf);
        Assert.Equal("棒棒糖 30", Play.Label("/UI Root/PopPackage/RedeemGiftSuccessTip(Clone)/root/GiftAwardItem(Clone)/descAndCountTxt"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AWrongGiftCodeAndAServerDownAreToldApart() => Sandbox.Run(typeof(OnlineTests), nameof(GiftRefused));

    static void GiftRefused()
    {
        GameServer server = Play.StartServer(Wednesday);
        StartSignedInPlayer();
        // Here the handlers are called directly on PopPackageLogic rather than sent by path.
        PopPackageLogic logic = PopPackageLogic.m_pIns;
        logic.Invoke_OpenRedeemPanel();
        logic.redeemGiftTipObj.CDK.value = "NOSUCHCODE";
        logic.Invoke_Submit();
        // A code the server refuses shows the failed panel and not the network one.
        Assert.True(Play.Until(() => logic.RedeemFailedPanel.activeSelf));
        Assert.False(logic.RedeemNetFailedPanel.activeSelf);

        // With the server down, a valid code shows the network-failure panel, and no gems are
        // paid.
        server.Stop();
        logic.Invoke_CloseRedeemFailedPanel();
        logic.Invoke_OpenRedeemPanel();
        logic.redeemGiftTipObj.CDK.value = "LOLLIPOP";
        logic.Invoke_Submit();
        Assert.True(Play.Until(() => logic.RedeemNetFailedPanel.activeSelf));
        Assert.False(logic.RedeemFailedPanel.activeSelf);
        Assert.Equal(0, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }
    #endregion
}
