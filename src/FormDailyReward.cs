/*
 * A Unity panel that lists daily tasks, each tracking a progress counter up to a target and paying
 * gold or gems once the player claims it. Open blocks input briefly and caches the ConfigManager
 * and DailyrewardData singletons. RenderItemAll then paints every row from a list of DailyReward
 * entries. RewardDaily credits a claimed entry, saves the claim and redraws that row, and
 * ResetDaily clears the per-day flags and counters. The code runs in two contexts: the menu, when
 * UIManager.instance exists, and gameplay, where GameManager.instance is used instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ShadowWarriors2.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FormDailyReward : FormBase
{
    /// <summary>
    /// Each child is one task row, matched to a list entry by position. Inside a row, child 1 is
    /// the type image, 2 the description, 3 the button, 4 the reward amount, 5 the tick and 6 the
    /// disabled overlay.
    /// </summary>
    public GameObject lstItems;
    public ConfigManager configManager;
    DailyrewardData dailyrewardData;
    public PopupInfor popupInfor;


    public GeAnimBottom geanimBottom;
    /// <summary>
    /// Index 0 is shown for rewards of 50 or more (gold) and index 1 for smaller ones (gem), the
    /// same threshold RewardDaily uses.
    /// </summary>
    public Sprite[] lstSprType;//sprite type gift
    /// <summary>
    /// Index 0 marks a button whose target is not reached, 1 one that is ready to claim, and 2 one
    /// already claimed.
    /// </summary>
    public Sprite[] spr_TypeOfSttBt;

    public Text txt_Time;
    private int timeRemaining;
    private string strhour;
    private string strminute;
    private string strsecond;


    DateTime timeReward;
    string keyTimeDaily = "timedaily";
    /// <summary>
    /// Throws if index is not below the number of rows under lstItems.
    /// </summary>
    GameObject Item(int index)
    {
        return lstItems.transform.GetChild(index).gameObject;
    }

    public override void Open()
    {
        // Hides the tabs behind an overlay and stops raycasts on the home form so nothing can be
        // clicked while the panel animates in; DelayOpenblockform undoes both.
        if (UIManager.instance != null)
        {
            UIManager.instance.img_HideTabs.gameObject.SetActive(true);
            UIManager.instance.formHome.cgForm.blocksRaycasts = false;
        }

        base.Open();
        if (UIManager.instance != null)
        {
            StartCoroutine(DelayOpenblockform());
        }
        // Both fields are filled lazily here, and RewardDaily and ResetDaily read configManager
        // without a null check, so one of these methods must run first.
        if (configManager == null)
        {
            configManager = ConfigManager.instance;
        }
        if (dailyrewardData == null)
        {
            dailyrewardData = DailyrewardData.instance;
        }

        geanimBottom.MoveIn();

    }
    /// <summary>
    /// After 0.7 seconds it re-enables raycasts on this form and the home form and hides the
    /// overlay. It is started only in the menu context.
    /// </summary>
    IEnumerator DelayOpenblockform()
    {
        yield return new WaitForSeconds(0.7f);
        cgForm.blocksRaycasts = true;
        UIManager.instance.img_HideTabs.gameObject.SetActive(false);
        UIManager.instance.formHome.cgForm.blocksRaycasts = true;
    }


    /// <summary>
    /// The list must have no more entries than lstItems has rows. Entries whose Type is not 0 to 3
    /// skip every progress branch, so only their reward and claim state are updated.
    /// </summary>
    public void RenderItemAll(List<DailyReward> lst)
    {
        if (configManager == null)
        {
            configManager = ConfigManager.instance;
        }
        for (int i = 0; i < lst.Count; i++)
        {

            DailyReward data = lst[i];
            Text txt_Desc = Item(i).transform.GetChild(2).GetComponent<Text>();
            Text txt_DescGold = Item(i).transform.GetChild(4).GetComponent<Text>();
            Image img_Type = Item(i).transform.GetChild(1).GetComponent<Image>();
            GameObject objButon = Item(i).transform.GetChild(3).gameObject;
            GameObject objImgDisable = Item(i).transform.GetChild(6).gameObject;
            GameObject objImgTick = Item(i).transform.GetChild(5).gameObject;

            Text txt_StateButton = objButon.transform.GetChild(0).GetComponent<Text>();


            int valueMatch = 0;
            int valueMatchWin = 0;
            int valueWheelFree = 0;
            int valueWheelVideo = 0;

            // Rows start grey; they turn white only when the target is reached or the entry is
            // already claimed.
            txt_Desc.text = string.Empty + data.StrInfor;
            txt_Desc.color = new Color32(156, 156, 156, 255);
            if (data.Type == 0)
            {

                // Progress is clamped to the target. With CountMatch 7 and ValueMax 5 the value is
                // 5 and the label reads "GET"; with CountMatch 3 it reads "3/5".
                valueMatch = configManager.CountMatch >= data.ValueMax ? data.ValueMax : configManager.CountMatch;

                txt_StateButton.text = valueMatch == data.ValueMax ? "GET" : string.Empty + valueMatch + "/" + data.ValueMax;
                if (valueMatch == data.ValueMax)
                {
                    // This changes the shared DailyReward object itself, not a copy, and the flag
                    // stays set until ResetDaily clears it.
                    if (data.IsReveal == 0)
                    {
                        data.IsReveal = 1;
                    }
                    // Child 1 of the button holds the Button component and child 0 holds the state
                    // label.
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = true;

                    txt_Desc.color = new Color32(255, 255, 255, 255);
                    txt_StateButton.color = new Color32(255, 255, 255, 255);

                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[1];
                    objImgDisable.SetActive(false);
                }
                else
                {
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    txt_Desc.color = new Color32(156, 156, 156, 255);
                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[0];
                }
            }
            else if (data.Type == 1)
            {
                // Same clamp as for Type 0, counting won matches.
                valueMatchWin = configManager.CountMatchWin >= data.ValueMax ? data.ValueMax : configManager.CountMatchWin;

                txt_StateButton.text = valueMatchWin == data.ValueMax ? "GET" : string.Empty + valueMatchWin + "/" + data.ValueMax;
                if (valueMatchWin == data.ValueMax)
                {
                    if (data.IsReveal == 0)
                    {
                        data.IsReveal = 1;
                    }
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = true;

                    txt_Desc.color = new Color32(255, 255, 255, 255);
                    txt_StateButton.color = new Color32(255, 255, 255, 255);

                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[1];
                    objImgDisable.SetActive(false);
                }
                else
                {
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    txt_Desc.color = new Color32(156, 156, 156, 255);
                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[0];
                }
            }

            else if (data.Type == 2)
            {
                // Same clamp, counting free wheel spins.
                valueWheelFree = configManager.SpinWheelFree >= data.ValueMax ? data.ValueMax : configManager.SpinWheelFree;

                txt_StateButton.text = valueWheelFree == data.ValueMax ? "GET" : string.Empty + valueWheelFree + "/" + data.ValueMax;
                if (valueWheelFree == data.ValueMax)
                {
                    if (data.IsReveal == 0)
                    {
                        data.IsReveal = 1;
                    }
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    txt_Desc.color = new Color32(255, 255, 255, 255);
                    txt_StateButton.color = new Color32(255, 255, 255, 255);

                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[1];
                    objImgDisable.SetActive(false);
                }
                else
                {
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    txt_Desc.color = new Color32(156, 156, 156, 255);
                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[0];
                }
            }

            else if (data.Type == 3)
            {
                // Same clamp, counting video wheel spins.
                valueWheelVideo = configManager.SpinWheelVideo >= data.ValueMax ? data.ValueMax : configManager.SpinWheelVideo;

                txt_StateButton.text = valueWheelVideo == data.ValueMax ? "GET" : string.Empty + valueWheelVideo + "/" + data.ValueMax;
                if (valueWheelVideo == data.ValueMax)
                {
                    if (data.IsReveal == 0)
                    {
                        data.IsReveal = 1;
                    }
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = true;
                    txt_Desc.color = new Color32(255, 255, 255, 255);
                    txt_StateButton.color = new Color32(255, 255, 255, 255);
                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[1];
                    objImgDisable.SetActive(false);
                }
                else
                {
                    objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    txt_Desc.color = new Color32(156, 156, 156, 255);
                    objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[0];
                }
            }
            // A reward of 50 gets the gold sprite and 49 the gem sprite, matching the currency
            // RewardDaily credits.
            txt_DescGold.text = string.Empty + data.GiftReward;
            //image
            img_Type.overrideSprite = data.GiftReward >= 50 ? lstSprType[0] : lstSprType[1];
            //button claim
            if (data.IsClaim == 1)
            {
                // A claimed entry overrides whatever its progress branch set: the tick shows, the
                // overlay hides, the button uses the claimed sprite and cannot be pressed, and the
                // label hides.
                objImgTick.SetActive(true);
                objImgDisable.SetActive(false);
                txt_Desc.color = new Color32(255, 255, 255, 255);
                objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[2];
                txt_StateButton.gameObject.SetActive(false);
                objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
            }
            else
            {
                // The label is shown again because an earlier render or RewardDaily may have
                // hidden it.
                objImgTick.SetActive(false);
                txt_StateButton.gameObject.SetActive(true);
            }
        }
    }

    public void ClosePanel()
    {
        // Going back is refused while the overlay is active, which covers the 0.7 second opening
        // window.
        if (UIManager.instance.img_HideTabs.gameObject.activeInHierarchy == false)
        {
            UIManager.instance.formTab.OnClickBack();
        }
    }
    public override void Close()
    {
        base.Close();
        if (txt_Time.gameObject.activeInHierarchy)
        {
            txt_Time.gameObject.SetActive(false);
        }
        // In the menu only the daily notification dot is cleared. In gameplay the end-game
        // notification is hidden and CheckDaily is run on that form.
        if (UIManager.instance != null)
        {
            UIManager.instance.formHome.notifi_daily.SetActive(false);//action Notify
        }
        else
        {
            //game play
            GameManager.instance.formEndGame.img_Notify.gameObject.SetActive(false);
            GameManager.instance.formEndGame.CheckDaily();
        }
        geanimBottom.MoveOut();
    }

    /// <summary>
    /// The id indexes both DailyrewardData.instance.lst and the rows under lstItems. Neither the
    /// claim flag nor the progress is checked here.
    /// </summary>
    public void RewardDaily(int id)
    {

        if (UIManager.instance != null)
        {
            Core.Model.Singleton<SoundOnMenu>.Instance.PlaySound(Core.Model.Singleton<SoundOnMenu>.Instance.lstSoundUI[4]);
        }
        else
        {
            GameManager.instance.soundUI.PlayListSoundUi(7);
        }
        int giftReward = DailyrewardData.instance.lst[id].GiftReward;
        // The amount decides the currency. For example, 100 adds 100 Gold and sets idGift to 2,
        // while 20 adds 20 Gem and sets idGift to 3.
        if (giftReward >= 50)
        {
            configManager.Gold += giftReward;
            if (UIManager.instance != null)
            {
                UIManager.instance.formGiftReward.idGift = 2; //gold
            }
        }
        else
        {
            configManager.Gem += giftReward;
            if (UIManager.instance != null)
            {
                UIManager.instance.formGiftReward.idGift = 3; //gem
            }
        }
        GameObject objButon = Item(id).transform.GetChild(3).gameObject;



        // The claim is passed to the factory for saving first, and then the entry is marked
        // claimed in memory, so a later RenderItemAll shows it as claimed.
        DailyrewardFactory daily = new DailyrewardFactory();
        daily.SaveClaim(id, DailyrewardData.instance.lst);
        DailyrewardData.instance.lst[id].IsClaim = 1;
        // These steps repeat the claimed state from RenderItemAll for this one row, so no full
        // re-render is needed.
        objButon.GetComponent<Image>().overrideSprite = spr_TypeOfSttBt[2];
        objButon.transform.GetChild(1).GetComponent<Button>().interactable = false;
        objButon.transform.GetChild(0).gameObject.SetActive(false);

        Item(id).transform.GetChild(5).gameObject.SetActive(true);
        Item(id).transform.GetChild(6).gameObject.SetActive(false);


        // The menu shows the gift popup with the amount; gameplay shows popupInfor flagged as a
        // success.
        if (UIManager.instance != null)
        {
            UIManager.instance.formGiftReward.txt_Gift.text = "+" + giftReward;
            UIManager.instance.formGiftReward.Open();
        }
        else
        {
            popupInfor.isSuccess = true;
            popupInfor.Open();
        }
    }


    /// <summary>
    /// Clears IsReveal and IsClaim on every entry and zeroes the four progress counters, so the
    /// next render shows each task as 0 out of its target. The panel is not redrawn here and the
    /// factory is not called.
    /// </summary>
    public void ResetDaily()
    {
        if (dailyrewardData == null)
        {
            dailyrewardData = DailyrewardData.instance;
        }
        for (int i = 0; i < dailyrewardData.lst.Count; i++)
        {
            DailyReward data = dailyrewardData.lst[i];

            if (data.IsReveal == 1)
            {
                data.IsReveal = 0;
            }
            if (data.IsClaim == 1)
            {
                data.IsClaim = 0;
            }

        }
        // These are the four counters that the Type 0 to 3 branches of RenderItemAll read.
        configManager.CountMatch = 0;
        configManager.CountMatchWin = 0;
        configManager.SpinWheelFree = 0;
        configManager.SpinWheelVideo = 0;

    }
}
