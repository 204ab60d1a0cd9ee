/*
 * Reward popup for a purchased pack that fills five gift amounts and the frame sprites from the
 * pack form. It then reveals the frames one at a time with sound and animation, followed by the
 * no-ads badge and finally the OK button. Open starts this sequence, and Close hides everything
 * the sequence turned on.
 */
using Core.Model;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupGiftPack : PopupBase
{
    public Image[] lst_ImgFrame;
    public Animator img_Noads;
    public Text[] lst_TextGift;
    public Button buttonOk;
    public AudioSource audioSource;
    public AudioClip[] lst_Audio;

    public override void Open()
    {
        base.Open();
        ShowGift();
    }
    public override void Close()
    {
        // Frames, the no-ads badge and the OK button are hidden on close so the next Open replays
        // the reveal from an empty state.
        for (int i = 0;i<lst_ImgFrame.Length;i++)
        {
            lst_ImgFrame[i].gameObject.SetActive(false);
        }
        img_Noads.gameObject.SetActive(false);
        buttonOk.gameObject.SetActive(false);
        base.Close();
    }
    public void ShowGift()
    {
        FormPackIAP _formPackIAP;
        // The pack form comes from UIManager when it exists and from GameManager otherwise, so the
        // same popup works under either manager.
        if (UIManager.instance != null)
        {
            _formPackIAP = UIManager.instance.formPackIAP;
        }
        else
        {
            _formPackIAP = GameManager.instance.formPackIAP;
        }
        lst_TextGift[0].text = "+"+ _formPackIAP.value_Gift1;
        lst_TextGift[1].text = "+"+ _formPackIAP.value_Gift2;
        lst_TextGift[2].text = "+"+ _formPackIAP.value_Gift3;
        lst_TextGift[3].text = "+"+ _formPackIAP.value_Gift4;
        lst_TextGift[4].text = "+"+ _formPackIAP.value_Gift5;
        
        for (int i =0;i< lst_ImgFrame.Length;i++)
        {
            // Every frame gets the same sprite, chosen by using the pack's idPack as an index into
            // lst_SprFrameGift.
            lst_ImgFrame[i].overrideSprite = _formPackIAP.lst_SprFrameGift[_formPackIAP.idPack];
        }
        StartCoroutine(IEStartShowGift());
    }
    IEnumerator IEStartShowGift()
    {
        // With three frames, the badge appears about 0.35 + 3×0.4 + 0.4 = 1.95 seconds after
        // opening, and the OK button appears 0.8 seconds after that. The button only becomes
        // visible once the whole sequence has finished.
        yield return new WaitForSeconds(0.35f);
        int i = 0;
        while (i < lst_ImgFrame.Length)
        {
            lst_ImgFrame[i].gameObject.SetActive(true);
            lst_ImgFrame[i].gameObject.GetComponent<Animator>().Play("anim_imageScaleSelf");
            i++;
            SoundManager.PlaySoundNew(audioSource, lst_Audio[0]);
            yield return new WaitForSeconds(0.4f);
        }
        yield return new WaitForSeconds(0.4f);
        img_Noads.gameObject.SetActive(true);
        SoundManager.PlaySoundNew(audioSource, lst_Audio[0]);
        img_Noads.Play("anim_imageScaleSelf");
        yield return new WaitForSeconds(0.8f);
        SoundManager.PlaySoundNew(audioSource, lst_Audio[1]);
        buttonOk.gameObject.SetActive(true);
    }
}
