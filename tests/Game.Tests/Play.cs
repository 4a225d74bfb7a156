using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Loader;
using System.Text.Json.Nodes;
using GameServerStub;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game inside a sandbox as the player (stubs/UnityPlayer) does: its scenes and prefabs,
/// its typed commands, and saved prefs in a file of the test's own.
/// </summary>
static class Play
{
    /// <summary>The revive offer of a run.</summary>
    public const string ReviveTip = "/UI Root/MainPanel/rescurrectRootTrans/ResurrectTip(Clone)";

    static int serverTimeAsked, serverTimeAnswered;

    /// <summary>Loads a scene of the player's; prefs from the given file (a new one when null).</summary>
    public static void Start(string scene, string prefsPath = null)
    {
        Host.PlayerPrefsPath = prefsPath ?? NewPrefsPath();
        Host.Log = TextWriter.Null;
        ServerTime.OnGetServerTimeSuccess += strs => serverTimeAnswered++;
        ServerTime.OnGetServerTimeFailed += strs => serverTimeAnswered++;
        // ServerTime asks as it starts and on the OnApplicationPause(false) that Unity sends then.
        if (scene == Scenes.Game)
            serverTimeAsked += 2;
        Scenes.Register();
        Host.LoadScene(scene);
    }

    /// <summary>Starts scene "game" and runs frames until the start screen is up.</summary>
    public static void StartGame(string prefsPath = null)
    {
        Start(Scenes.Game, prefsPath);
        Host.Frames(5);
    }

    /// <summary>
    /// Runs frames until ServerTime's requests have been answered, or have failed (at once with
    /// the server down), so that nothing of theirs comes later.
    /// </summary>
    public static void AwaitServerTime()
    {
        Assert.True(Until(() => serverTimeAnswered >= serverTimeAsked), "no server time");
    }

    /// <summary>
    /// A new player past the tutorial by the game's own path: the start's server time awaited (the
    /// tutorial still on, so the day's sign-in does not open), then the tutorial switched off in
    /// the settings; the start screen is up. Saves (key, int or string) go into the new prefs first.
    /// </summary>
    public static void StartWithoutTutorial(params (string key, object value)[] saves)
    {
        StartGame(NewPrefs(saves));
        AwaitServerTime();
        Cmd("send \"/UI Root/InitPanel\" Invoke_OptionsPanel", "frames 5", "send \"/UI Root/OptionsPanel\" Invoke_EnableTutorial",
            "send \"/UI Root/OptionsPanel\" Invoke_BringInLastPanel", "frames 5");
        Assert.False(TutorialManager.m_pIns.m_Enable);
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
    }

    /// <summary>
    /// A player who has played before (the tutorial done, and the given saves) starts the game;
    /// the server time is awaited, so the day's sign-in shows unless today is signed already.
    /// </summary>
    public static void StartReturningPlayer(params (string key, object value)[] saves)
    {
        (string, object)[] all = new (string, object)[saves.Length + 1];
        all[0] = ("TutorialState", 0);
        saves.CopyTo(all, 1);
        StartGame(NewPrefs(all));
        AwaitServerTime();
    }

    /// <summary>Takes the day's sign-in award if it shows (and closes a VIP's daily award after it): the start screen.</summary>
    public static void TakeDailyAward()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.DAILYLOG_PANEL)
            Cmd("send \"/UI Root/DailyLogPanel\" Invoke_GetTodayAward", "send \"/UI Root/DailyLogPanel\" Invoke_LogAwardOK", "frames 2");
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.DAILYLOG_PANEL)
            Cmd("send /PopPackageLogic Invoke_CloseDailyGetAwardPanel", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
    }

    /// <summary>A new prefs file holding the saves (key, int or string).</summary>
    static string NewPrefs((string key, object value)[] saves)
    {
        Host.PlayerPrefsPath = NewPrefsPath();
        foreach ((string key, object value) in saves)
        {
            if (value is int)
                PlayerPrefs.SetInt(key, (int)value);
            else
                PlayerPrefs.SetString(key, (string)value);
        }
        return Host.PlayerPrefsPath;
    }

    static string NewPrefsPath()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    /// <summary>
    /// Restarts the player: the static method body of type (taking the prefs path, then the given
    /// arguments) runs in a fresh context, as a new process would, on this test's saved prefs.
    /// </summary>
    public static void Restart(Type type, string body, params object[] args)
    {
        object[] all = new object[args.Length + 1];
        all[0] = Host.PlayerPrefsPath;
        args.CopyTo(all, 1);
        Sandbox.Run(type, body, all);
    }

    /// <summary>Runs frames until the condition holds, at most the given number; whether it holds.</summary>
    public static bool Until(Func<bool> done, int frames = 500)
    {
        for (int i = 0; i < frames && !done(); i++)
            Host.Frame();
        return done();
    }

    /// <summary>
    /// Starts the server stand-in in-process (its clock stopped at the given time, its data
    /// changed by edit) and points the game's WWW at it through http_proxy. It stops with the
    /// test's context; a restart inside the test still reaches it.
    /// </summary>
    public static GameServer StartServer(string time = null, Action<JsonObject> edit = null)
    {
        string data = null;
        if (edit != null)
        {
            JsonObject json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
            edit(json);
            data = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(data, json.ToJsonString());
        }
        GameServer server = new GameServer(data);
        if (time != null)
        {
            DateTime clock = DateTime.Parse(time);
            server.Clock = () => clock;
        }
        server.Start(0);
        AssemblyLoadContext.GetLoadContext(typeof(Play).Assembly).Unloading += context => server.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        return server;
    }

    /// <summary>
    /// The server is down: http_proxy points at a port where nothing listens, so every request
    /// fails at once (as each test begins: the game's placeholder hosts never reach the network).
    /// </summary>
    public static void ServerDown()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    /// <summary>Runs body with a setting (an environment variable) of the given value, then puts it back.</summary>
    public static void WithSetting(string name, string value, Action body)
    {
        string before = Environment.GetEnvironmentVariable(name);
        Environment.SetEnvironmentVariable(name, value);
        try
        {
            body();
        }
        finally
        {
            Environment.SetEnvironmentVariable(name, before);
        }
    }

    /// <summary>Runs typed commands of the player; returns what they print.</summary>
    public static string Cmd(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
            Program.Run(line, output);
        return output.ToString();
    }

    /// <summary>A typed send to the active object at a path (with an argument, see Program), then frames; it must reach the object.</summary>
    public static void Send(string path, string method, int frames = 5, string arg = null)
    {
        Assert.Equal(string.Empty, Cmd("send \"" + path + "\" " + method + (arg == null ? "" : " \"" + arg + "\""), "frames " + frames));
    }

    /// <summary>The start screen's START: the character panel.</summary>
    public static void OpenCharacterPanel()
    {
        Send("/UI Root/InitPanel", "Invoke_CharacterPanel");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
    }

    /// <summary>START on the character panel and on the pre-run panel: the run of the current hero waits for the first tap.</summary>
    public static void StartRun()
    {
        Send("/UI Root/CharacterPanel", "Invoke_StartGame");
        Send("/UI Root/ItemBeginPanel", "Invoke_StartGame");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
    }

    /// <summary>The bubble of a tip in the run (PKTutorialDialogManager's dialogs), or null.</summary>
    public static GameObject Dialog()
    {
        GameObject dialog = PKTutorialDialogManager.m_pIns.DialogObj;
        return dialog != null && dialog.name.EndsWith("(Clone)") ? dialog : null;
    }

    /// <summary>Taps the bubble: the first tap shows the whole text, the second goes on.</summary>
    public static void TapDialog()
    {
        for (int i = 0; i < 2; i++)
            Send("/UI Root/PopPackage/PKTutorialDialogManager/" + Dialog().name + "/Mask", "OnClick", 1);
    }

    /// <summary>
    /// The runner hits a block until the revive offer shows: the first death of an install brings
    /// the tutorial's bubble instead, tapped through to its free revive, taken before dying again.
    /// </summary>
    public static void Die()
    {
        RoleControl.m_pIns.enterDeath(DEATH_TYPE.BLOCK);
        Host.Frames(60);
        Assert.True(RoleControl.m_pIns.m_bDead);
        if (!GameUIController.m_pIns.haveShowResurrect)
        {
            TapDialog();
            Send(ReviveTip, "Invoke_BuyRevive", 300);
            Assert.False(RoleControl.m_pIns.m_bDead);
            Die();
        }
    }

    public static int Gold { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }
    public static int Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }

    /// <summary>The saved count of a collection item (chips, lanterns).</summary>
    public static int Collected(StudyItemType type)
    {
        return (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[type].ItemCount;
    }

    /// <summary>The requests the server stand-in got for a file.</summary>
    public static int Count(GameServer server, string file)
    {
        return server.Requests.Count(r => r.Contains("/" + file));
    }

    /// <summary>The text of the label at a path.</summary>
    public static string Label(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }
}
