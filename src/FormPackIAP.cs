/*
 * Purchase popup for three packs, chosen by idPack (0 to 2). Showpack switches the caption, hero
 * art, frames, buy button and gift amounts to the chosen pack, and OnClickBuyPack starts the store
 * purchase for it. Three countdowns of 2, 4 and 8 hours are read from PlayerPrefs in Awake. Update
 * recomputes and saves them every frame, restarting each from now when it runs out, and they are
 * saved again on quit.
 */
using UnityEngine;
using UnityEngine.UI;
using ShadowWarriors2;
using ShadowWarriors2.Data;
using System;

public class FormPackIAP : PopupBase
{
    /// <summary>
    /// Set by FormHome.OpenPack before Open. It indexes lst_spriCaption, lst_SprHero and
    /// lst_SprFrameGift, so it must lie within those arrays.
    /// </summary>
    public int idPack;
    /// <summary>
    /// Filled by Showpack with the chosen pack's amounts and used only to build the gift labels.
    /// </summary>
    public int value_Gift1;
    public int value_Gift2;
    public int value_Gift3;
    public int value_Gift4;
    public int value_Gift5;

    public Text txt_CaptionPack;
    public Image img_Caption;
    public Sprite[] lst_spriCaption;
    public Image[] lst_ImgGift;
    public Sprite[] lst_SprFrameGift;
    public Text[] lst_TxtGift;
    public GameObject[] lst_ExtraPack;
    public GameObject[] lst_TextOldPrice;
    public GameObject[] lst_BtnBuy;

    public Image img_Hero;
    public Sprite[] lst_SprHero;

    public Text txt_Time_Starter;
    public Text txt_Time_Great;
    public Text txt_Time_Ultra;

    /// <summary>
    /// Absolute deadlines, in UnbiasedTime, at which each pack's countdown restarts.
    /// </summary>
    private DateTime timeStartPack;
    private DateTime timeGreatPack;
    private DateTime timeUltraPack;
    
    public GameObject obj_Noads;
    
    void Awake()
    {
        // The defaults are 7200, 14400 and 28800 seconds, that is 2, 4 and 8 hours from now. They
        // apply only when no deadline is stored.
        timeStartPack = ReadTimestamp("StarterPack_Timer", UnbiasedTime.Instance.Now().AddSeconds(7200));
        timeGreatPack = ReadTimestamp("GreatPack_Timer", UnbiasedTime.Instance.Now().AddSeconds(14400));
        timeUltraPack = ReadTimestamp("UltraPack_Timer", UnbiasedTime.Instance.Now().AddSeconds(28800));
        
    }
    public override void Open()
    {
        Showpack();
        base.Open();
        obj_Noads.SetActive(true);

    }
    private void OnApplicationQuit()
    {
        WriteTimestamp("StarterPack_Timer", timeStartPack);
        WriteTimestamp("GreatPack_Timer", timeGreatPack);
        WriteTimestamp("UltraPack_Timer", timeUltraPack);
    }
    // Update is called once per frame
    void Update()
    {
        // Remaining time is the deadline minus now. For example, 1 h 5 min 3 s left shows as
        // "1:05:03".
        TimeSpan timeLeftstart = timeStartPack - UnbiasedTime.Instance.Now();
        if (timeLeftstart.TotalSeconds > 0)
        {
            txt_Time_Starter.text = string.Format("{0}:{1:D2}:{2:D2}", timeLeftstart.Hours, timeLeftstart.Minutes, timeLeftstart.Seconds);
            WriteTimestamp("StarterPack_Timer", timeStartPack);
        }
        else
        {
            // Once the countdown runs out it restarts two hours from now; the label picks up the
            // new value on the next frame.
            timeStartPack = UnbiasedTime.Instance.Now().AddSeconds(7200);
            WriteTimestamp("StarterPack_Timer", timeStartPack);
        }
        TimeSpan timeLeftgreat = timeGreatPack - UnbiasedTime.Instance.Now();
        if (timeLeftgreat.TotalSeconds > 0)
        {
            txt_Time_Great.text = string.Format("{0}:{1:D2}:{2:D2}", timeLeftgreat.Hours, timeLeftgreat.Minutes, timeLeftgreat.Seconds);
            WriteTimestamp("GreatPack_Timer", timeGreatPack);
        }
        else
        {
            timeGreatPack = UnbiasedTime.Instance.Now().AddSeconds(14400);
            WriteTimestamp("GreatPack_Timer", timeGreatPack);
        }
        TimeSpan timeLeftultra = timeUltraPack - UnbiasedTime.Instance.Now();
        if (timeLeftultra.TotalSeconds > 0)
        {
            txt_Time_Ultra.text = string.Format("{0}:{1:D2}:{2:D2}", timeLeftultra.Hours, timeLeftultra.Minutes, timeLeftultra.Seconds);
            WriteTimestamp("UltraPack_Timer", timeUltraPack);
        }
        else
        {
            timeUltraPack = UnbiasedTime.Instance.Now().AddSeconds(28800);
            WriteTimestamp("UltraPack_Timer", timeUltraPack);
        }


    }
    public override void Close()
    {
        base.Close();
    }

    public void OnClickBuyPack()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.PlaySoundClick();
            UIManager.instance.obj_panelIAP.SetActive(true);
        }
        else
        {
            GameManager.instance.loadingIAP.SetActive(true);
        }
            // Each of the three pack indexes starts its own store item. Any other idPack starts no
            // purchase, but the panel shown above stays on.
            switch (idPack)
        {
            case 0:
                CC_Interface.Current.PurchaseItem(27);
                break;
            case 1:
                CC_Interface.Current.PurchaseItem(28);
                break;
            case 2:
                CC_Interface.Current.PurchaseItem(29);
                break;
        }
        if (UIManager.instance != null && UIManager.instance.isHackBuyIAP)
        {

            CC_Interface.Current.PurchaseSuccsseCallBack();
            UIManager.instance.obj_panelIAP.SetActive(false);
            
        }
    }
    public void Showpack()
    {
        // Both arrays are indexed by idPack, as is lst_SprFrameGift below.
        img_Caption.overrideSprite = lst_spriCaption[idPack];
        img_Hero.overrideSprite = lst_SprHero[idPack];
        // Exactly one of the three slots, the one matching idPack, keeps its extra tag, buy button
        // and old price visible, so each of these arrays needs three entries.
        for (int i = 0; i < 3; i++)
        {
            if (i == idPack)
            {
                lst_ExtraPack[i].SetActive(true);
                lst_BtnBuy[i].SetActive(true);
                lst_TextOldPrice[i].SetActive(true);
            }
            else
            {
                lst_ExtraPack[i].SetActive(false);
                lst_BtnBuy[i].SetActive(false);
                lst_TextOldPrice[i].SetActive(false);
            }
        }
        for (int i = 0; i < lst_ImgGift.Length; i++)
        {
            lst_ImgGift[i].overrideSprite = lst_SprFrameGift[idPack];


        }
        // For example, idPack 1 gives the caption "Super Dragon Pack", shows only the Great timer,
        // and sets the labels to "+150000", "+50", "+60", "+10" and "+10".
        switch (idPack)
        {
            case 0:
                txt_CaptionPack.text = "Starter Dragon Pack";
                txt_Time_Starter.gameObject.SetActive(true);
                txt_Time_Ultra.gameObject.SetActive(false);
                txt_Time_Great.gameObject.SetActive(false);

                value_Gift1 = 15000;
                value_Gift2 = 20;
                value_Gift3 = 20;
                value_Gift4 = 3;
                value_Gift5 = 3;
                break;
            case 1:
                txt_CaptionPack.text = "Super Dragon Pack";
                txt_Time_Great.gameObject.SetActive(true);
                txt_Time_Starter.gameObject.SetActive(false);
                txt_Time_Ultra.gameObject.SetActive(false);
                value_Gift1 = 150000;
                value_Gift2 = 50;
                value_Gift3 = 60;
                value_Gift4 = 10;
                value_Gift5 = 10;
                break;
            case 2:
                txt_CaptionPack.text = "Ultra Dragon Pack";
                txt_Time_Ultra.gameObject.SetActive(true);
                txt_Time_Great.gameObject.SetActive(false);
                txt_Time_Starter.gameObject.SetActive(false);
                value_Gift1 = 1000000;
                value_Gift2 = 200;
                value_Gift3 = 250;
                value_Gift4 = 30;
                value_Gift5 = 30;
                break;
        }
        lst_TxtGift[0].text = "+" + value_Gift1;
        lst_TxtGift[1].text = "+" + value_Gift2;
        lst_TxtGift[2].text = "+" + value_Gift3;
        lst_TxtGift[3].text = "+" + value_Gift4;
        lst_TxtGift[4].text = "+" + value_Gift5;

    }
    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing key reads as "0" and falls back to the default. A stored string that is not a
        // number makes Convert.ToInt64 throw.
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

        if (temp == 0) return defaultValue;

        return DateTime.FromBinary(temp);
    }
    void WriteTimestamp(string key, DateTime time)
    {
        // The DateTime is stored as its ToBinary value in text, which ReadTimestamp turns back
        // with FromBinary.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
