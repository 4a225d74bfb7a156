using System;

/// <summary>
/// The player's switches for music, sound and the tutorial, saved in the local save (on unless
/// switched off). Each change is saved and then handed to its callback; the defaults apply the
/// switch to the audio and the tutorial, and the settings panel replaces them with its own that
/// also redraw its icons.
/// </summary>
public class SimpleGameConfigBase
{
    private const string MUSIC_KEY = "MusicState";
    private const string SOUND_KEY = "SoundState";
    private const string TUTORIAL_KEY = "TutorialState";

    public Action<bool> OnMusicStateChange;
    public Action<bool> OnSoundStateChange;
    public Action<bool> OnTutorialStateChange;

    public SimpleGameConfigBase()
    {
        OnMusicStateChange = (_state) => AudioManager.m_pIns.UpdateMusicVolume(_state ? AudioManager.MUSIC_VOLUME : 0f);
        OnSoundStateChange = (_state) => AudioManager.m_pIns.UpdateSoundVolume(_state ? AudioManager.SOUND_VOLUME : 0f);
        OnTutorialStateChange = (_state) => TutorialManager.m_pIns.m_Enable = _state;
    }

    public bool MusicState
    {
        get { return LocalInfoLogic.m_pIns.GetInt(MUSIC_KEY, 1) == 1; }
    }

    public bool SoundState
    {
        get { return LocalInfoLogic.m_pIns.GetInt(SOUND_KEY, 1) == 1; }
    }

    public bool TutorialState
    {
        get { return LocalInfoLogic.m_pIns.GetInt(TUTORIAL_KEY, 1) == 1; }
    }

    public void SetMusicState(bool _state)
    {
        LocalInfoLogic.m_pIns.SetInt(MUSIC_KEY, _state ? 1 : 0);
        if (null != OnMusicStateChange)
        {
            OnMusicStateChange(_state);
        }
    }

    public void SetSoundState(bool _state)
    {
        LocalInfoLogic.m_pIns.SetInt(SOUND_KEY, _state ? 1 : 0);
        if (null != OnSoundStateChange)
        {
            OnSoundStateChange(_state);
        }
    }

    public void SetTutorialState(bool _state)
    {
        LocalInfoLogic.m_pIns.SetInt(TUTORIAL_KEY, _state ? 1 : 0);
        if (null != OnTutorialStateChange)
        {
            OnTutorialStateChange(_state);
        }
    }
}
