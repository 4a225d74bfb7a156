using UnityEngine;

/// <summary>
/// The pause panel over a run (prefab Panel/PausePanel). UILogic shows it on back during play,
/// over the main panel; it holds the run's animations and sounds until the player goes back to
/// the run or quits it.
/// </summary>
public class PausePanelLogic : BaseWin
{
    public static PausePanelLogic m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    void OnEnable()
    {
        RoleControl.m_pIns.PauseAnim();
        AudioManager.m_pIns.SetPause(true);
    }

    /// <summary>
    /// Back to the run: the main panel returns, pause is again the target of the next back, and
    /// play resumes after the 3-2-1 countdown.
    /// </summary>
    public void Invoke_BackToGame()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
        AudioManager.m_pIns.SetPause(false);
        CountDownLogic.m_pIns.CountDownStart();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Quits the run: UILogic tears it down and returns to the panel the run was started from
    /// (PK and parent-child runs ask first).
    /// </summary>
    public void Invoke_BackToMenu()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
