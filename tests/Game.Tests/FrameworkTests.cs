using UnityEngine;
using Xunit;

/// <summary>
/// The start screen, the back key and its panel history, the exit prompt, the tutorial's skip and
/// the settings' switches, played as a player does.
/// </summary>
public class FrameworkTests
{
    const string Init = "\"/UI Root/InitPanel\"";
    const string Options = "\"/UI Root/OptionsPanel\"";

    [Fact]
    public void StartScreenComesUpWithTheTutorialOnForANewPlayer() => Sandbox.Run(typeof(FrameworkTests), nameof(StartScreen));

    [Fact]
    public void TutorialRunHoldsEachLessonForItsMoveThenReachesTheFinish() => Sandbox.Run(typeof(FrameworkTests), nameof(TutorialRun));

    [Fact]
    public void SkipButtonLeavesTheFirstRunForTheUpgradePanel() => Sandbox.Run(typeof(FrameworkTests), nameof(SkipTutorial));

    [Fact]
    public void BackKeyWalksThePanelHistoryAndPausesARun() => Sandbox.Run(typeof(FrameworkTests), nameof(BackKey));

    [Fact]
    public void BackOnTheStartScreenAsksTheActivityToExit() => Sandbox.Run(typeof(FrameworkTests), nameof(Exit));

    [Fact]
    public void SettingsSwitchTheAudioAndTutorialAndSurviveARestart() => Sandbox.Run(typeof(FrameworkTests), nameof(Settings));

    static void StartScreen()
    {
        Play.StartGame();

        // A new player: the tutorial is on, so back and settings wait until its first run is done.
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.NotNull(GameObject.Find("/UI Root/InitPanel"));
        Assert.True(TutorialManager.m_pIns.m_Enable);
        Assert.False(InitPanelLogic.m_pIns.SetBtn.activeSelf);
        Assert.False(InitPanelLogic.m_pIns.BackBtn.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    static void TutorialRun()
    {
        Play.StartGame();
        string next = "send \"/UI Root/PopPackage/TutorialDialogManager\" Invoke_NextAction";

        // START: the welcome (a tap shows all its text, the next closes it) starts the first run.
        Play.Cmd("send " + Init + " Invoke_CharacterPanel", "frames 2", next, next, "frames 2", "key UpArrow");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);

        // Each lesson stops the run on its road; the jump lesson holds it until the player jumps.
        RunUntilDialog(1);
        Play.Cmd(next, next, "frames 10");
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Play.Cmd("key LeftArrow", "frames 2", "key UpArrow", "frames 2");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Assert.True(RoleControl.JumpTutorialFinishFlag);
        RunUntilDialog(2);
        Play.Cmd(next, next, "frames 2", "key RightArrow", "frames 2", "key LeftArrow", "frames 2");
        Assert.True(RoleControl.MoveLeftTutorialFinishFlag);
        Assert.False(RoleControl.MoveRightTutorialFinishFlag);
        RunUntilDialog(3);
        Play.Cmd(next, next, "frames 2", "key RightArrow", "frames 2");
        Assert.True(RoleControl.MoveRightTutorialFinishFlag);

        // All learnt: the key node, then the finish line ahead ends the run.
        RunUntilDialog(4);
        Play.Cmd(next, next, "frames 2");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        RunUntilDialog(10);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Assert.True(GameRunningData.m_pIns.m_bIsTutorialUpgrade);
        Assert.Empty(Host.Exceptions);
    }

    static void RunUntilDialog(int index)
    {
        Play.Until(() => TutorialDialogManager.m_pIns.DialogIndex == index, 1000);
        Assert.Equal(index, TutorialDialogManager.m_pIns.DialogIndex);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
    }

    static void SkipTutorial()
    {
        Play.StartGame();

        // START opens the tutorial's first dialog with the skip button; back does nothing meanwhile.
        Play.Cmd("send " + Init + " Invoke_CharacterPanel", "frames 2", "key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(0, TutorialDialogManager.m_pIns.DialogIndex);
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage/TutorialDialogManager/Dialog0(Clone)"));

        // Skipping leaves the first run: on to the upgrade panel with the new player's package.
        Play.Cmd("send \"/UI Root/PopPackage/StepBtn(Clone)\" OnClick", "frames 2");
        Assert.Equal(PANEL_NAME.UPGRADE_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(14, TutorialDialogManager.m_pIns.DialogIndex);
        Assert.Null(GameObject.Find("/UI Root/PopPackage/TutorialDialogManager/Dialog0(Clone)"));
        Assert.Null(GameObject.Find("/UI Root/PopPackage/StepBtn(Clone)"));
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage/NewPlayer_Package(Clone)"));

        // Back through the results to the start screen, whose settings now show.
        Play.Cmd("send \"/UI Root/UpgradePanel\" Invoke_Return", "frames 2", "send \"/UI Root/FinishPanel\" Invoke_Return", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(InitPanelLogic.m_pIns.SetBtn.activeSelf);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(FrameworkTests), nameof(SkippedTutorialRestarted));
    }

    /// <summary>Restart: the tutorial stays skipped; START goes to the heroes, with no dialog and no package.</summary>
    static void SkippedTutorialRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(14, TutorialDialogManager.m_pIns.DialogIndex);
        Play.AwaitServerTime();
        Play.Cmd("key Escape", "frames 2", "send " + Init + " Invoke_CharacterPanel", "frames 2");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Null(GameObject.Find("/UI Root/PopPackage/TutorialDialogManager/Dialog0(Clone)"));
        Assert.Null(GameObject.Find("/UI Root/PopPackage/StepBtn(Clone)"));
        Assert.Null(GameObject.Find("/UI Root/PopPackage/NewPlayer_Package(Clone)"));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// A new player's way to the plain game: skip the tutorial's first run, back to the start
    /// screen, switch the tutorial off in the settings, and back closes the new player's package.
    /// </summary>
    static void PastTheTutorial()
    {
        Play.AwaitServerTime();
        Play.Cmd("send " + Init + " Invoke_CharacterPanel", "frames 2", "send \"/UI Root/PopPackage/StepBtn(Clone)\" OnClick", "frames 2",
            "send \"/UI Root/UpgradePanel\" Invoke_Return", "frames 2", "send \"/UI Root/FinishPanel\" Invoke_Return", "frames 2",
            "send " + Init + " Invoke_OptionsPanel", "frames 2", "send " + Options + " Invoke_EnableTutorial", "frames 2",
            "send " + Options + " Invoke_BringInLastPanel", "frames 2", "key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(TutorialManager.m_pIns.m_Enable);
        Assert.Null(GameObject.Find("/UI Root/PopPackage/NewPlayer_Package(Clone)"));
    }

    static void BackKey()
    {
        Play.StartGame();
        PastTheTutorial();

        // Each screen goes back to the one it was opened from.
        Play.OpenCharacterPanel();
        Play.Cmd("send \"/UI Root/CharacterPanel\" Invoke_StartGame", "frames 2");
        Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Cmd("key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Cmd("key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);

        // In a run back waits for the run to start truly, then pauses it; back again resumes it.
        Play.OpenCharacterPanel();
        Play.StartRun();
        Play.Cmd("key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Play.Cmd("key UpArrow", "frames 100");
        Assert.True(CameraFocus.GameStartTruly);
        Play.Cmd("key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Assert.True(AudioManager.m_pIns.m_bPause);
        Play.Cmd("key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Play.Cmd("frames 200");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Assert.False(AudioManager.m_pIns.m_bPause);

        // Leaving the run from the pause panel goes back to the hero it was started with.
        Play.Cmd("key Escape", "frames 2", "send \"/UI Root/PausePanel\" Invoke_BackToMenu", "frames 2");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(CameraFocus.GameStartTruly);
        Assert.Empty(Host.Exceptions);
    }

    static void Exit()
    {
        Play.StartGame();

        // Not while the tutorial is on.
        Play.Cmd("key Escape", "frames 2", "send " + Init + " Invoke_ShowExitGameTip");
        Assert.DoesNotContain("Exit()", AndroidActivity.Calls);

        // Back asks the channel, which has no exit screen of its own: it hands back to the game's prompt.
        PastTheTutorial();
        Play.Cmd("key Escape", "frames 2");
        Assert.Contains("Exit()", AndroidActivity.Calls);
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        GameObject tip = GameObject.Find("/UI Root/PopPackage/GameExitTip(Clone)");
        Assert.NotNull(tip);
        Play.Cmd("send \"/UI Root/PopPackage/GameExitTip(Clone)\" Invoke_ExitGameTipNo", "frames 2");
        Assert.False(tip.activeSelf);
        Assert.False(Host.QuitRequested);
        Play.Cmd("key Escape", "frames 2", "send \"/UI Root/PopPackage/GameExitTip(Clone)\" Invoke_ExitGameTipYes");
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Exceptions);
    }

    static void Settings()
    {
        Play.StartGame();
        PastTheTutorial();

        // Off: music silent, sounds silent (the switch's own click sounds before the switch).
        Play.Cmd("send " + Init + " Invoke_OptionsPanel", "frames 2", "send " + Options + " Invoke_EnableMusic",
            "send " + Options + " Invoke_EnableSound", "frames 2");
        Assert.Equal(0f, Music().volume);
        Assert.All(Sounds(), sound => Assert.Equal(0f, sound.volume));
        Assert.NotEmpty(Sounds());

        // A run's music stays silent.
        Play.Cmd("key Escape", "frames 2");
        Play.OpenCharacterPanel();
        Play.StartRun();
        Assert.Equal(0f, Music().volume);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(FrameworkTests), nameof(SettingsRestarted));
    }

    /// <summary>Restart: all three switches come back off and are applied (back closes the day's login award).</summary>
    static void SettingsRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.False(TutorialManager.m_pIns.m_Enable);
        Assert.Equal(0f, Music().volume);
        Play.AwaitServerTime();
        Play.Cmd("key Escape", "frames 2", "send " + Init + " Invoke_OptionsPanel", "frames 2");
        Assert.Equal(PANEL_NAME.OPTIONS_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.False(OptionPanelLogic.m_pIns.MusicOn.activeSelf);
        Assert.False(OptionPanelLogic.m_pIns.SoundOn.activeSelf);
        Assert.False(OptionPanelLogic.m_pIns.TutorialOn.activeSelf);
        Assert.All(Sounds(), sound => Assert.Equal(0f, sound.volume));

        // The settings page's own switches: music back on, at the music's volume, and saved.
        Play.Cmd("send \"/UI Root/OptionsPanel/SystemSettings\" Invoke_SetMusicState true", "frames 2");
        Assert.Equal(AudioManager.MUSIC_VOLUME, Music().volume);
        Assert.True(OptionPanelLogic.m_pIns.MusicOn.activeSelf);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(FrameworkTests), nameof(MusicOnRestarted));
    }

    static void MusicOnRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(AudioManager.MUSIC_VOLUME, Music().volume);
        Assert.Empty(Host.Exceptions);
    }

    static AudioSource Music()
    {
        return GameObject.Find("/MusicController").GetComponent<AudioSource>();
    }

    static AudioSource[] Sounds()
    {
        return GameObject.Find("/SoundController").GetComponents<AudioSource>();
    }
}
