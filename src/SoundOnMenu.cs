using Core.Model;
using UnityEngine;

/// <summary>
/// Menu UI sounds. lstSoundUI: 0 remove-down popup, 1 marker back, 2 marker forward, 3 click,
/// 4 daily task claimed, 6 not enough coins, 7 hero bought, 8 gift popup.
/// </summary>
public class SoundOnMenu : Singleton<SoundOnMenu>
{
    public AudioSource audioSource;
    public AudioClip[] lstSoundUI;

    /// <summary>
    /// Plays the clip once while the sound setting is on.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        SoundManager.PlaySoundNew(audioSource, clip);
    }
}
