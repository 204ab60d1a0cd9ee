/*
 * A popup whose buttons depend on config.CountMatchLose. On Open it chooses which options show
 * from that count and the free uses left. The gem, coin and free-use handlers charge their cost,
 * set LevelCurrent back up to LevelPre when LevelPre is higher, and close after a delay. Lacking
 * gems or gold instead opens the coins form and closes this popup.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Core;
using Core.Util;
using DG.Tweening;

public class PopupRemoveDown : PopupBase {

	public Button btnVideo;
	public Button btnUseGem;
	public Button btnFreeVip;
	public Button btnUseCoin;
	public Button btnCancel;
	public Text txt_GemYouHave;
	public Image img_Coin;
	public Text txt_Coin;
	public Animator txtFly;

	public ConfigManager config;

	public override void Open()
	{
		SoundOnMenu.Instance.PlaySound(SoundOnMenu.Instance.lstSoundUI[0]);
		// A count of 1 shows video and coin options; above 1, a free use if any remain, else gems
		// with a cancel button. A count of zero or less leaves every button as last set.
		if(config.CountMatchLose==1)
		{
			btnVideo.gameObject.SetActive(true);
			btnVideo.interactable = true;
			btnCancel.gameObject.SetActive(false);
			btnUseCoin.gameObject.SetActive(true);
			btnUseCoin.interactable = true;
			img_Coin.gameObject.SetActive(true);
			txt_Coin.text = "" + Utils.ConvertToMoneyString(config.Gold.ToString ());
			btnUseGem.gameObject.SetActive(false);
			txt_GemYouHave.gameObject.SetActive(false);
		}
		else if(config.CountMatchLose>1)
		{
			btnVideo.gameObject.SetActive(false);
			if (config.FreeRemovedown > 0)
			{
				btnFreeVip.gameObject.SetActive(true);
				btnFreeVip.interactable = true;
			    btnUseGem.gameObject.SetActive(false);
			    txt_GemYouHave.gameObject.SetActive(false);
			}
			else
            {
                btnFreeVip.gameObject.SetActive(false);
                btnUseGem.gameObject.SetActive(true);
                btnUseGem.interactable = true;
                btnCancel.gameObject.SetActive(true);
                btnUseCoin.gameObject.SetActive(false);
                img_Coin.gameObject.SetActive(false);
                txt_GemYouHave.gameObject.SetActive(true);
                txt_GemYouHave.text = "You have "+config.Gem;
            }
		}
		base.Open();
	}

	public void WatchVideoToRemove()
	{
		CC_Interface.Current.ShowVideoAd(3);
	}

	public void UseGem()
	{
		// Costs 2 gems; e.g. 5 gems leave 3. Below 2, the coins form opens on tab index 1 and this
		// popup closes with no charge.
		if(config.Gem>=2)
		{
			config.Gem -= 2;
			CC_Interface.Current.SpendVirtualCurrency("UseRemoveDown_gems");
			btnUseGem.interactable = false;
			txtFly.gameObject.SetActive(true);
			txtFly.Play("flytext");
			txt_GemYouHave.text = "You have " + config.Gem;
			// With LevelPre 7 and LevelCurrent 6, LevelCurrent becomes 7 and LevelPre 6; if the
			// new LevelCurrent is 0, LevelPre is left unchanged.
			if (config.LevelPre > config.LevelCurrent) {
				config.LevelCurrent = config.LevelPre;
				if(config.LevelCurrent != 0)
				{
					config.LevelPre = config.LevelCurrent - 1;
				}
			}
			// Reset to 0 after a paid use here and in UseCoin; FreeVipUse leaves it as is.
			LoadSceneManager.current.isCheckShowRemove = 0;
			StartCoroutine(delayClose());
			return;
		}
		else
		{
			var uiManager = UIManager.instance;
			uiManager.formcoins.indexOpenTab = 1;
			uiManager.formcoins.currentTabIndex = (int)eTabIndex.Right;
			uiManager.formcoins._selectedTabIndex = 1;
			uiManager.formTab.cgForm.blocksRaycasts = true;
			uiManager.formcoins.Open();
			uiManager.formStoryPlay.Close();
			Close();
		}
	}

	public void UseCoin()
	{
		// Costs 2000 gold; below that, the coins form opens on tab index 0 instead.
		if(config.Gold>=2000)
		{
            config.Gold -= 2000;
            btnUseCoin.interactable = false;
            txt_Coin.text = "" + Utils.ConvertToMoneyString(config.Gold.ToString ());
            if (config.LevelPre > config.LevelCurrent) {
                config.LevelCurrent = config.LevelPre;
                if (config.LevelCurrent != 0) {
                    config.LevelPre = config.LevelCurrent-1 ;
                }
            }
            CC_Interface.Current.SpendVirtualCurrency("UseRemoveDown_coins");
            LoadSceneManager.current.isCheckShowRemove = 0;
            StartCoroutine(delayClose());
            return;
        }
        else
        {
            var uiManager = UIManager.instance;
            uiManager.formcoins.indexOpenTab = 0;
            uiManager.formcoins.currentTabIndex = (int)eTabIndex.Right;
            uiManager.formcoins._selectedTabIndex = 1;
            uiManager.formTab.cgForm.blocksRaycasts = true;
            uiManager.formcoins.Open();
			uiManager.formStoryPlay.Close();
			Close();
        }
    }

	public void FreeVipUse()
	{
		// No cost check is made here, since Open shows this button when free uses remain; the
		// clamp keeps the count from staying below zero.
		config.FreeRemovedown-=1;
		btnFreeVip.interactable = false;
		if(config.FreeRemovedown<0)
		{
			config.FreeRemovedown=0;
		}
		if (config.LevelPre > config.LevelCurrent) {
			config.LevelCurrent = config.LevelPre;
			if(config.LevelCurrent != 0)
			{
				config.LevelPre = config.LevelCurrent - 1;
			}
		}
		StartCoroutine(delayClose());
	}

	public void DelayCloseRemove()
	{
		StartCoroutine (delayClose ());
	}

	public void OnClickClose()
	{
		UIManager.instance.formStoryPlay.ShowMapPlay();
		Close ();
	}

	IEnumerator delayClose()
	{
		// Waits 0.7 s so the fly-text animation can play before the map is shown. A stage popup
		// already open is drawn again for the level kept.
		yield return new WaitForSeconds (0.7f);
		FormStoryPlay story = UIManager.instance.formStoryPlay;
		story.ShowMapPlay();
		if (story.popupLevel.isOpened) {
			story.popupLevel.Close ();
			story.LoadDataBossLevel (config.LevelCurrent);
		}
		Close ();
	}

	public override void Close ()
	{
		// Hides the fly text so it is not still showing the next time the popup opens.
		txtFly.gameObject.SetActive(false);
		base.Close ();
	}

}
