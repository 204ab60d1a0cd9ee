using Core.Model;
using UnityEngine;

/// <summary>
/// Match sounds: soundHit (0 hit, 1 death) and soundUI (1 win, 2 loss, 3 win title, 4 lose title, 5 revive).
/// </summary>
public class ListSound : Singleton<ListSound>
{
    public AudioSource audioSource;
    public AudioClip[] soundHit;
    public AudioClip[] soundUI;

    public void playSound(AudioClip clip)
    {
        SoundManager.PlaySoundNew(audioSource, clip);
    }
}
