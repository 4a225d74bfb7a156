/*
 * Settings panel that passes music, sound and tutorial toggle states straight to the game
 * configuration and exposes itself through a static instance set in Awake.
 */
using UnityEngine;

public class SettingPanelLogic : MonoBehaviour {

    public static SettingPanelLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Each toggle writes the received state into GameConfigInfo unchanged.
    /// </summary>
    public void Invoke_SetMusicState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetMusicState(_state);
    }
    public void Invoke_SetSoundState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetSoundState(_state);
    }
    public void Invoke_SetTutorialState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(_state);
    }

}
