/*
 * Shows a gift popup. Open picks the sprite from lst_SprGift by idGift, then IEStartShow reveals
 * the image, text and OK button in timed steps and plays two sounds. Close resets the animators
 * and hides all three parts, so the next Open replays the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class FormGiftReward : PopupBase {
    /// <summary>
    /// Index into lst_SprGift; it must be in range and set before Open.
    /// </summary>
    public int idGift = 0;
    public Sprite[] lst_SprGift;
    public Image img_Gift;
    public Text txt_Gift;
    public Animator anim;
    public GameObject obj_btnOk;

    public AudioSource audioSource;
    /// <summary>
    /// Needs at least two clips: index 0 plays with the text and index 1 plays with the OK button.
    /// </summary>
    public AudioClip[] lst_AudioClip;
    
    public override void Open()
    {
        img_Gift.overrideSprite = lst_SprGift[idGift];
        base.Open();

        StartCoroutine(IEStartShow());
    }

    IEnumerator IEStartShow()
    {
        yield return new WaitForSeconds(0.35f);
        img_Gift.gameObject.SetActive(true);
        anim.Play("anim_imageScale");
        yield return new WaitForSeconds(0.3f);
        txt_Gift.gameObject.SetActive(true);
        txt_Gift.GetComponent<Animator>().Play("anim_textScale");
        SoundManager.PlaySoundNew(audioSource, lst_AudioClip[0]);
        yield return new WaitForSeconds(0.8f);
        obj_btnOk.SetActive(true);
        SoundManager.PlaySoundNew(audioSource, lst_AudioClip[1]);
    }

    public override void Close()
    {
        anim.Play("anim_imageIdle");
        txt_Gift.GetComponent<Animator>().Play("anim_textIdle");
        img_Gift.gameObject.SetActive(false);
        txt_Gift.gameObject.SetActive(false);
        obj_btnOk.SetActive(false);
        base.Close();
    }
}
