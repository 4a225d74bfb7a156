using UnityEngine;

/// <summary>
/// Plays the background music: one looping track at a time, picked by its index in MusicClipArr
/// (2 a run, 3 a PK run, 4 the end of a run, 6 the menus).
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController m_pIns = null;

    public AudioClip[] MusicClipArr;
    [SerializeField]
    private AudioSource musicSource;

    private int curIndex = -1;

    void Awake()
    {
        m_pIns = this;
        musicSource.loop = true;
    }

    /// <summary>
    /// Switches to a track; the track already playing goes on without restarting.
    /// </summary>
    public void PlayMusicByIndex(int _index)
    {
        if (_index == curIndex)
        {
            return;
        }
        if (_index < 0 || _index >= MusicClipArr.Length)
        {
            MyDebug.LogError("No music at index " + _index);
            return;
        }
        curIndex = _index;
        musicSource.Stop();
        musicSource.clip = MusicClipArr[_index];
        musicSource.volume = AudioManager.m_pIns.m_MusicVolume;
        musicSource.Play();
    }

    public void SetVolume(float _volume)
    {
        musicSource.volume = _volume;
    }

    public void SetPause(bool _pause)
    {
        if (_pause)
        {
            musicSource.Pause();
        }
        else
        {
            musicSource.UnPause();
        }
    }
}
