using UnityEngine;

namespace DragonWarrior2.Sound
{
    /// <summary>
    /// The match's UI sounds: 0 error, 4 item, 5 coin, 6 hero bought, 7 daily reward.
    /// </summary>
    public class SoundUI : MonoBehaviour
    {
        public AudioSource audioSource;
        public AudioClip[] lstSoundUI;

        public void PlayListSoundUi(int index)
        {
            SoundManager.PlaySoundNew(audioSource, lstSoundUI[index]);
        }
    }
}
