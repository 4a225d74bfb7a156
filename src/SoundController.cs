using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sound effects, found by clip name in SoundClipArr. Each clip plays on its own
/// AudioSource, so a sound can be stopped by name and different sounds overlap.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController m_pIns = null;

    public AudioClip[] SoundClipArr;

    private IDictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();
    private IDictionary<string, AudioSource> sourceMap = new Dictionary<string, AudioSource>();

    void Awake()
    {
        m_pIns = this;
        for (int i = 0; i < SoundClipArr.Length; i++)
        {
            if (SoundClipArr[i] != null)
            {
                clipMap[SoundClipArr[i].name] = SoundClipArr[i];
            }
        }
    }

    /// <summary>
    /// The clip of that name, or null when the game has none.
    /// </summary>
    public AudioClip GetSoundClipByName(string _name)
    {
        AudioClip _clip;
        clipMap.TryGetValue(_name, out _clip);
        return _clip;
    }

    public void PlaySoundByName(string _name)
    {
        PlaySound(GetSoundClipByName(_name));
    }

    /// <summary>
    /// Plays a clip from the start at the sound volume; a missing clip plays nothing.
    /// </summary>
    public void PlaySound(AudioClip _clip)
    {
        if (_clip == null)
        {
            return;
        }
        AudioSource _source;
        if (!sourceMap.TryGetValue(_clip.name, out _source))
        {
            _source = gameObject.AddComponent<AudioSource>();
            sourceMap.Add(_clip.name, _source);
        }
        _source.clip = _clip;
        _source.volume = AudioManager.m_pIns.m_SoundVolume;
        _source.Play();
    }

    public void StopSound(string _name)
    {
        AudioSource _source;
        if (sourceMap.TryGetValue(_name, out _source))
        {
            _source.Stop();
        }
    }

    public void SetVolume(float _volume)
    {
        foreach (AudioSource _source in sourceMap.Values)
        {
            _source.volume = _volume;
        }
    }

    public void SetPause(bool _pause)
    {
        foreach (AudioSource _source in sourceMap.Values)
        {
            if (_pause)
            {
                _source.Pause();
            }
            else
            {
                _source.UnPause();
            }
        }
    }
}
