using Core.Model;
using UnityEngine;

/// <summary>
/// The hero's voices: voice_Skill (6 death) and voice_hit (0 hit).
/// </summary>
public class ListVoice : Singleton<ListVoice>
{
    public AudioSource audioSource;
    public AudioClip[] voice_Skill;
    public AudioClip[] voice_hit;

    public void playSound(AudioClip clip)
    {
        SoundManager.PlaySoundNew(audioSource, clip);
    }
}
