using UnityEngine;

/// <summary>
/// Owns the music and the sound-effect AudioSources, kept across scene loads.
/// </summary>
public class SoundService
{
    AudioSource m_music;
    AudioSource m_soundFX;

    public SoundService()
    {
        GameObject sources = new GameObject("SoundService");
        Object.DontDestroyOnLoad(sources);
        m_music = sources.AddComponent<AudioSource>();
        m_soundFX = sources.AddComponent<AudioSource>();
    }

    public void OnMusicVolumeChanged(float volume)
    {
        m_music.volume = volume;
    }

    public void OnSFXVolumeChanged(float volume)
    {
        m_soundFX.volume = volume;
    }
}
