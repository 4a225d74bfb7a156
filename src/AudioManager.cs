using UnityEngine;

/// <summary>
/// Keeps the music and sound volumes and the pause of the game's audio, and applies them to the
/// music and sound players. Start applies the saved music and sound switches.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager m_pIns = null;

    /// <summary>
    /// Volumes of music and sound when switched on (the settings panel uses the same values).
    /// </summary>
    public const float MUSIC_VOLUME = 0.35f;
    public const float SOUND_VOLUME = 1f;

    public float m_MusicVolume = MUSIC_VOLUME;
    public float m_SoundVolume = SOUND_VOLUME;
    public bool m_bPause = false;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        SimpleGameConfigBase _config = GameRunningData.m_pIns.GameConfigInfo;
        UpdateMusicVolume(_config.MusicState ? MUSIC_VOLUME : 0f);
        UpdateSoundVolume(_config.SoundState ? SOUND_VOLUME : 0f);
    }

    public void UpdateMusicVolume(float _volume)
    {
        m_MusicVolume = _volume;
        MusicController.m_pIns.SetVolume(_volume);
    }

    public void UpdateSoundVolume(float _volume)
    {
        m_SoundVolume = _volume;
        SoundController.m_pIns.SetVolume(_volume);
    }

    /// <summary>
    /// Pauses or resumes everything playing, music and sounds alike.
    /// </summary>
    public void SetPause(bool _pause)
    {
        m_bPause = _pause;
        MusicController.m_pIns.SetPause(_pause);
        SoundController.m_pIns.SetPause(_pause);
    }
}
