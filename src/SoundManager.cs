using UnityEngine;

/// <summary>
/// Plays sounds only while the sound setting (PlayerPrefs "sound", 1 = on by default) is on.
/// </summary>
public static class SoundManager
{
    static bool IsOn(AudioSource src)
    {
        return src != null && PlayerPrefs.GetInt("sound", 1) == 1;
    }

    public static void PlaySound(AudioSource src)
    {
        if (IsOn(src))
        {
            src.Play();
        }
    }

    public static void PlaySoundNew(AudioSource src, AudioClip clip)
    {
        if (IsOn(src))
        {
            src.PlayOneShot(clip);
        }
    }
}
