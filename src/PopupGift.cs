/*
 * Gift popup that plays a UI sound when opened and picks one of two title sprites. A non-daily
 * gift shows the three-item list with its amounts, and a daily gift hides that list.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class PopupGift : PopupBase
{
    public bool isGiftDaily;
    public int countGift;
    public Image img_title;
    public GameObject lstGift_3;
    public Text[] lstTextGift;
    public Image[] lstImgGift;
    public Sprite[] lstSprTitle;
    public int giftCoins;
    public int giftKC;
    public int giftBeans;
    public override void Open()
    {
        base.Open();
        Singleton<SoundOnMenu>.Instance.PlaySound(Singleton<SoundOnMenu>.Instance.lstSoundUI[8]);
        if (isGiftDaily==false)
        {
            img_title.overrideSprite = lstSprTitle[0];
            lstGift_3.SetActive(true);
            // The amounts are read at Open time, so giftCoins, giftBeans and giftKC must be set
            // first; slots 0, 1 and 2 show coins, beans and KC, and a value of 50 shows "+50".
            lstTextGift[0].text = "+" + giftCoins;
            lstTextGift[1].text = "+" + giftBeans;
            lstTextGift[2].text = "+" + giftKC;
        }
        else
        {
            img_title.overrideSprite = lstSprTitle[1];
            lstGift_3.SetActive(false);
        }
    }
    public override void Close()
    {
        UIManager.instance.PlaySoundClick();
        base.Close();
    }
}
