using UnityEngine;

/// <summary>
/// Plays the music and the effects by clip name; nothing sounds while the sound setting is off.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource musicAudioCSource;
    public AudioSource audioSource;
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
    }

    AudioClip GetClip(string clipName)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == clipName)
            {
                return clip;
            }
        }
        return null;
    }

    public void PlayBGM(string clipName)
    {
        if (!PlayerManager.Instance.player.Sound)
        {
            return;
        }
        musicAudioCSource.clip = GetClip(clipName);
        musicAudioCSource.loop = true;
        musicAudioCSource.Play();
    }

    public void PlayAudio(string clipName)
    {
        if (!PlayerManager.Instance.player.Sound)
        {
            return;
        }
        audioSource.PlayOneShot(GetClip(clipName));
    }

    /// <summary>
    /// Follows the sound setting: the music stops when it is turned off and comes back when it is on.
    /// </summary>
    public void UpdateSound()
    {
        if (!PlayerManager.Instance.player.Sound)
        {
            musicAudioCSource.Stop();
        }
        else if (!musicAudioCSource.isPlaying)
        {
            PlayBGM("music_muscle");
        }
    }
}
