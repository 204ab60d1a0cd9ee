/*
 * Runs the shop, with tabs for coins, gems, beans and booster or ad-removal packs. Paid items go
 * through CC_Interface.Current.PurchaseItem while a loading panel is shown. Rewarded videos for
 * coins, gems and beans each have a cooldown stored as an end-time string in PlayerPrefs;
 * InitTimer restores it on Open and on resume, and Update counts it down each frame. Prices appear
 * either plain or with a sale bonus, depending on CC_Interface.Current.saleEnable. The form works
 * in the menu, where uiManager is set, or in-game through GameManager, which decides which panels,
 * sounds and reward forms are used.
 */
using Core.UI;
using Core.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FormCoins : FormBase
{
    // Total
    public int[] lstIAP;

    //SHOP COINS
    [Header("TAB BUY COINS")]
    [Space(10)]
    public int[] lstGold;

    /// <summary>
    /// lstTextOnce, lstTextDefault, lstTextEarning and lstImg_Locks are indexed together by pack 0
    /// to 7 in SetCoin, so each needs at least 8 entries.
    /// </summary>
    public Text[] lstTextOnce;

    public Text[] lstTextDefault;

    public Text[] lstTextEarning;

    public Image[] lstImg_Locks;

    public GameObject obj_DoubleCoin;
    //SHOP coins

    //SHOP GEM
    [Header("TAB BUY GEMS")]
    [Space(10)]
    public int[] lstGem;

    /// <summary>
    /// LsTextGemOnce, lstTextDefault_gem, lstTextEarn_Gem and lstImg_LockGem are indexed together
    /// by pack 0 to 7 in SetGems.
    /// </summary>
    public Text[] LsTextGemOnce;

    public Text[] lstTextDefault_gem;

    public Text[] lstTextEarn_Gem;

    public Image[] lstImg_LockGem;

    /// SHOP BEANS
    [Header("TAB BUY BEANS")]
    [Space(10)]
    public GameObject obj_BeanVideo;

    /// <summary>
    /// Paired by index with txtCoinAddbean in Start, so this array must be at least as long as
    /// txtCoinAddbean.
    /// </summary>
    public int[] lstGoldAddbeans;

    public int[] lstBeansAdd;

    public Text[] txtCoinAddbean;

    [Header("OTHER")]
    [Space(10)]
    public Image[] tabs;

    /// <summary>
    /// Parallel to tabs, sprTabs_Select and sprTabs_NotSelect, all indexed by tab in SelectTab.
    /// </summary>
    public GameObject[] lstScrolls;

    public GameObject obj_removeForever;

    public PopupInfor popInfor;

    public Sprite[] sprTabs_NotSelect;

    public Sprite[] sprTabs_Select;

    public GEAnimCoins animCoins;

    public GameObject btnRestore;

    public GameObject obj_remove;// bat button remove ads

    [Header("COUNTDOWN TIME VIDEO COIN")]
    [Space(10)]
    public GameObject obj_timeWatchVideo_coin;

    public Text txt_TimeCoin;

    /// <summary>
    /// Seconds left on the coin video cooldown; while it is above zero the timer object shows and
    /// WatchVideoToEarnCoins does nothing.
    /// </summary>
    public float countdowntime_Video;

    private DateTime unbiasedTimerEnd_VideoCoins;

    [Header("COUNTDOWN TIME BEANS")]
    [Space(10)]
    public float countdowntime_Video_Beans;

    public Text txt_TimeBean;

    public GameObject obj_timewatchVideo_bean;

    private DateTime unbiasedTimer_VideoBeans;

    [Header("TIME GEMS")]
    [Space(10)]
    public float countdownTime_Video_Gems;

    public Text txt_TimeGems;

    public GameObject obj_TimeWatchVideo_Gem;

    private DateTime unbiasedTimer_VideoGems;

    /// <summary>
    /// These keys hold the cooldown end time as a DateTime string; an empty value means no cooldown
    /// is running.
    /// </summary>
    private string keyData_VideoCoin = "Watchedvideo_Shop";

    private string keyData_VideoBeans = "Watchedvideo_ShopBeans";

    private string keyData_VideoGem = "WatchedVideo_ShopGems";

    [Header("REMOVE ADS && BOOSTER")]
    [Space(10)]
    public GameObject pack_boosterHP;

    public GameObject pack_boosterDMG;

    public GameObject pack_removeadsMonth;

    [Space(10)]
    public Button btnHero;

    public Button btnCloseIngame;

    public Text txt_time;

    public Text txt_BonusRemoveAds;

    private string keytimeRemoveAds = "keytimeRemove";

    private string keyTimeForever = "keytimeForever";

    /// <summary>
    /// Tab shown by the next Open, then reset to 0 so later opens default to the first tab.
    /// </summary>
    public int indexOpenTab = 0;
    public int isSaleGem = 0;

    /// <summary>
    /// Set only in Open when UIManager exists; a null value is how the other methods detect in-game
    /// use.
    /// </summary>
    private UIManager uiManager;

    private void Start()
    {
        for (int i = 0; i < txtCoinAddbean.Length; i++)
        {
            txtCoinAddbean[i].text = "+" + lstGoldAddbeans[i];
        }
    }

    public override void Open()
    {
        // The slide-in animation and base.Open run only when the form is inactive, so calling Open
        // on an open form just refreshes tabs, timers and prices.
        if (!this.gameObject.activeInHierarchy)
        {
            animCoins.MoveIn();
            base.Open();
        }

        int _IAPDoubleCoin = PlayerPrefs.GetInt("iap_double", 0);
        if (_IAPDoubleCoin == 1)
        {
            obj_DoubleCoin.SetActive(false);
        }

        if (UIManager.instance != null)
        {
            uiManager = UIManager.instance;
        }
        else
        {
            // In-game path: opens the tab bar and shows the in-game close button.
            GameManager.instance.formTabs.Open();
            btnCloseIngame.gameObject.SetActive(true);
        }

        this.InitTimer();

        if(PlayerPrefs.GetInt(keyTimeForever,0) == 1){
            obj_removeForever.SetActive(false);
        }
        SelectTab(indexOpenTab);
        indexOpenTab = 0;
        SetCoin();
        SetGems();
    }

    /// <summary>
    /// For each video, subtracts the stored end time from the unbiased current time. A negative
    /// span means time remains; for example, an end 90 s ahead gives a span of -90 and a countdown
    /// of 90. A span of zero or more means the cooldown has expired, so the countdown becomes 0 and
    /// the key is cleared. The stored string is the one written by the matching CallVideo method.
    /// </summary>
    private void InitTimer()
    {
        if (PlayerPrefs.GetString(this.keyData_VideoBeans, string.Empty) != string.Empty)
        {
            TimeSpan _span = UnbiasedTime.Instance.Now() - DateTime.Parse(PlayerPrefs.GetString(this.keyData_VideoBeans));
            Debug.Log(_span.TotalSeconds);
            if (_span.TotalSeconds < 0)
            {
                this.countdowntime_Video_Beans = -((int)_span.TotalSeconds);
            }
            else
            {
                this.countdowntime_Video_Beans = 0;
                PlayerPrefs.SetString(this.keyData_VideoBeans, string.Empty);
            }
        }
        else
        {
            this.countdowntime_Video_Beans = 0;
        }
        // inittime Coins

        if (PlayerPrefs.GetString(this.keyData_VideoCoin, string.Empty) != string.Empty)
        {
            TimeSpan _span = UnbiasedTime.Instance.Now() - DateTime.Parse(PlayerPrefs.GetString(this.keyData_VideoCoin));
            Debug.Log(_span.TotalSeconds);
            if (_span.TotalSeconds < 0)
            {
                this.countdowntime_Video = -((int)_span.TotalSeconds);
            }
            else
            {
                this.countdowntime_Video = 0;
                PlayerPrefs.SetString(this.keyData_VideoCoin, string.Empty);
            }
        }
        else
        {
            this.countdowntime_Video = 0;
        }

        if (PlayerPrefs.GetString(this.keyData_VideoGem, string.Empty) != string.Empty)
        {
            TimeSpan _span = UnbiasedTime.Instance.Now() - DateTime.Parse(PlayerPrefs.GetString(this.keyData_VideoGem));
            Debug.Log(_span.TotalSeconds);
            if (_span.TotalSeconds < 0)
            {
                this.countdownTime_Video_Gems = -((int)_span.TotalSeconds);
            }
            else
            {
                this.countdownTime_Video_Gems = 0;
                PlayerPrefs.SetString(this.keyData_VideoGem, string.Empty);
            }
        }
        else
        {
            this.countdownTime_Video_Gems = 0;
        }
    }

    int beanMinutes;
    int beanSeconds;

    int coinMinutes;

    int coinSeconds;

    int gemMinutes;

    int gemSeconds;

    /// <summary>
    /// Each frame subtracts deltaTime from every running countdown and formats it with the hours
    /// field always 0. For example, 125.4 s gives 2 minutes and 5 seconds, shown as "0:02:05". When
    /// a countdown is not running, its key is cleared and its timer object hidden.
    /// </summary>
    private void Update()
    {
        //beans
        if (this.countdowntime_Video_Beans > 0)
        {
            obj_timewatchVideo_bean.SetActive(true);
            countdowntime_Video_Beans -= Time.deltaTime;

            beanMinutes = ((int)(countdowntime_Video_Beans / 60) % 60);
            beanSeconds = (int)countdowntime_Video_Beans % 60;

            txt_TimeBean.text = "" + string.Format("{0}:{1:D2}:{2:D2}", 00, beanMinutes, beanSeconds);
        }
        else
        {
            PlayerPrefs.SetString(keyData_VideoBeans, string.Empty);
            obj_timewatchVideo_bean.SetActive(false);
        }

        // end

        //coins
        if (this.countdowntime_Video > 0)
        {
            obj_timeWatchVideo_coin.SetActive(true);
            countdowntime_Video -= Time.deltaTime;

            coinMinutes = ((int)(countdowntime_Video / 60) % 60);
            coinSeconds = (int)countdowntime_Video % 60;

            txt_TimeCoin.text = "" + string.Format("{0}:{1:D2}:{2:D2}", 00, coinMinutes, coinSeconds);
        }
        else
        {
            PlayerPrefs.SetString(keyData_VideoCoin, string.Empty);
            obj_timeWatchVideo_coin.SetActive(false);
        }
        // end 

        //time gem
        if (countdownTime_Video_Gems > 0)
        {
            obj_TimeWatchVideo_Gem.SetActive(true);
            countdownTime_Video_Gems -= Time.deltaTime;

            gemMinutes = ((int)(countdownTime_Video_Gems / 60) % 60);
            gemSeconds = (int)countdownTime_Video_Gems % 60;

            txt_TimeGems.text = "" + string.Format("{0}:{1:D2}:{2:D2}", 00, gemMinutes, gemSeconds);
        }
        else
        {
            PlayerPrefs.SetString(keyData_VideoGem, string.Empty);
            obj_TimeWatchVideo_Gem.SetActive(false);
        }
    }

    IEnumerator DelayOpenblockform()
    {
        yield return new WaitForSeconds(0.5f);
        // After half a second, raycasts are turned back on for this form and for UIManager's
        // formTab.
        cgForm.blocksRaycasts = true;
        UIManager.instance.formTab.cgForm.blocksRaycasts = true;
    }

    public void RestorePurchase()
    {
        CC_Interface.Current.RestorePurchase();
    }

    //video coins
    public void WatchVideoToEarnCoins()
    {
        // Requests the ad only while the cooldown object is hidden, which means the countdown has
        // reached 0.
        if (!obj_timeWatchVideo_coin.activeInHierarchy)
        {
            CC_Interface.Current.ShowVideoAd(5);
        };
    }

    public void WatchVideoToEarnGem()
    {
        if (!obj_TimeWatchVideo_Gem.activeInHierarchy)
        {
            CC_Interface.Current.ShowVideoAd(9);
        }
    }

    public void WatchVideoToEarnBeans()
    {
        if (!obj_timewatchVideo_bean.activeInHierarchy)
        {
            CC_Interface.Current.ShowVideoAd(7);
        }
    }

    public void CallVideoBean()
    {
        // The cooldown length comes from CC_Interface, and the end time is persisted as now plus
        // that length so InitTimer can restore it after a restart or a resume.
        this.countdowntime_Video_Beans = CC_Interface.Current.timeShopBeans;

        PlayerPrefs.SetString(this.keyData_VideoBeans,
                    UnbiasedTime.Instance.Now().AddSeconds(this.countdowntime_Video_Beans).ToString());
    }

    public void CallVideoCoin()
    {
        this.countdowntime_Video = CC_Interface.Current.timeShopCoin;

        PlayerPrefs.SetString(this.keyData_VideoCoin,
                    UnbiasedTime.Instance.Now().AddSeconds(this.countdowntime_Video).ToString());
    }


    public void CallVideoGem()
    {
        this.countdownTime_Video_Gems = CC_Interface.Current.timeShopGems;

        PlayerPrefs.SetString(this.keyData_VideoGem,
                    UnbiasedTime.Instance.Now().AddSeconds(this.countdownTime_Video_Gems).ToString());
    }

    /// <summary>
    /// On resume, recomputes every countdown from the stored end times, because Update's per-frame
    /// subtraction cannot account for time spent paused.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            this.InitTimer();
        }
    }

    /// <summary>
    /// Shows the selected tab's scroll and sprite and hides every other tab; an index outside the
    /// tabs range hides all of them. The remove-ads bonus text is always made visible.
    /// </summary>
    public void SelectTab(int index)
    {
        if(uiManager != null){
          uiManager.PlaySoundClick();
        }
        txt_BonusRemoveAds.gameObject.SetActive(true);

        for (int i = 0; i < tabs.Length; i++)
        {
            if (i == index)
            {
                tabs[i].overrideSprite = sprTabs_Select[i];
                lstScrolls[i].SetActive(true);
            }else{
                tabs[i].overrideSprite = sprTabs_NotSelect[i];
                lstScrolls[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Closes only in-game; in the menu, where uiManager is set, this call does nothing.
    /// </summary>
    public void ClosePanel()
    {
        if (uiManager == null)
        {
            Close();
        }
    }

    /// <summary>
    /// In-game, this unpauses the save-me form, closes the tab bar, refreshes its gem text if open,
    /// clears isChangeMap and re-enables the player collider. It then hides every scroll so the
    /// next Open starts from a clean SelectTab.
    /// </summary>
    public override void Close()
    {
        animCoins.MoveOut();
        GameManager _gameMgr = GameManager.instance;
        if (_gameMgr != null)
        {
            _gameMgr.formSaveMe.pauseRun = false;
            _gameMgr.formTabs.Close();
            if (_gameMgr.formSaveMe.isOpened)
            {
                _gameMgr.formSaveMe.txt_GemYouHave.text = "You have " + ConfigManager.instance.Gem;
            }
            _gameMgr.gameView.isChangeMap = false;

            if (GameView.instance != null && GameView.instance.thePlayer.transform.GetChild(0).gameObject != null)
            {
                GameView.instance.playerView.capsulecoll.enabled = true;
            }
        }
        if (obj_remove.activeInHierarchy)
        {
            obj_remove.SetActive(false);
        }
        if (obj_timeWatchVideo_coin.activeInHierarchy)
        {
            obj_timeWatchVideo_coin.SetActive(false);
        }
        if (PlayerPrefs.GetInt(keyTimeForever, 0) == 1)
        {
            obj_removeForever.SetActive(false);
        }

        for (int i = 0; i < lstScrolls.Length; i++)
        {
            lstScrolls[i].SetActive(false);
        }
        base.Close();
    }

    /// <summary>
    /// Every paid purchase follows this pattern: show the IAP loading panel, then request the item.
    /// When UIManager's isHackBuyIAP is set, the success callback is called at once. The reward
    /// itself is granted by that callback, not here.
    /// </summary>
    public void BuyRemoveAds(int index)
    {
        if(uiManager != null){
          uiManager.PlaySoundClick();
			uiManager.obj_panelIAP.SetActive(true);
		}else{
			GameManager.instance.loadingIAP.SetActive(true);
		}
        CC_Interface.Current.PurchaseItem(index);
        if (uiManager != null && uiManager.isHackBuyIAP)
        {
            CC_Interface.Current.PurchaseSuccsseCallBack();
        }
    }

    /// <summary>
    /// Gem-priced packs are paid locally: case 0 costs 8 gems for 5 of booster 1, case 1 costs 9
    /// for 5 of booster 2, case 2 costs 14 for 10 of booster 1, and case 3 costs 16 for 10 of
    /// booster 2. The gift form gets idGift 0 for booster 1 and 1 for booster 2. Any other index
    /// only plays the click sound.
    /// </summary>
    public void BuyBooster(int index)
    {
        if(uiManager != null){
           uiManager.PlaySoundClick();
        }
        
        switch (index)
        {
            case 0:
                if (ConfigManager.instance.Gem >= 8)
                {
                    ConfigManager.instance.Gem -= 8;
                    ConfigManager.instance.AmountOfBooster1 += 5;
                    CC_Interface.Current.LogEventCustom("BUY_Booster_HP_5_Nhay");
                    FormGiftReward _form;
                    if (uiManager != null)
                    {
                        _form = uiManager.formGiftReward;
                    }
                    else
                    {
                        _form = GameManager.instance.formGiftReward;
                    }
                    _form.idGift = 0;
                    _form.txt_Gift.text = "+" + 5;
                    _form.Open();
                }
                else
                {
                    popInfor.strInfor = "Not Enough Gems";
                    popInfor.Open();
                }
                break;
            case 1:
                if (ConfigManager.instance.Gem >= 9)
                {
                    ConfigManager.instance.Gem -= 9;
                    ConfigManager.instance.AmountOfBooster2 += 5;
                    CC_Interface.Current.LogEventCustom("BUY_Booster_DMG_5_Nhay");
                    FormGiftReward _form;
                    if (uiManager != null)
                    {
                        _form = uiManager.formGiftReward;
                    }
                    else
                    {
                        _form = GameManager.instance.formGiftReward;
                    }
                    _form.idGift = 1;
                    _form.txt_Gift.text = "+" + 5;
                    _form.Open();
                }
                else
                {
                    popInfor.strInfor = "Not Enough Gems";
                    popInfor.Open();
                }
                break;
            case 2:
                if (ConfigManager.instance.Gem >= 14)
                {
                    ConfigManager.instance.Gem -= 14;
                    ConfigManager.instance.AmountOfBooster1 += 10;
                    CC_Interface.Current.LogEventCustom("BUY_Booster_HP_10_Nhay");
                    FormGiftReward _form;
                    if (uiManager != null)
                    {
                        _form = uiManager.formGiftReward;
                    }
                    else
                    {
                        _form = GameManager.instance.formGiftReward;
                    }
                    _form.idGift = 0;
                    _form.txt_Gift.text = "+" + 10;
                    _form.Open();
                }
                else
                {
                    popInfor.strInfor = "Not Enough Gems";
                    popInfor.Open();
                }
                break;
            case 3:
                if (ConfigManager.instance.Gem >= 16)
                {
                    ConfigManager.instance.Gem -= 16;
                    ConfigManager.instance.AmountOfBooster2 += 10;
                    CC_Interface.Current.LogEventCustom("BUY_Booster_DMG_10_Nhay");
                    FormGiftReward _form;
                    if (uiManager != null)
                    {
                        _form = uiManager.formGiftReward;
                    }
                    else
                    {
                        _form = GameManager.instance.formGiftReward;
                    }
                    _form.idGift = 1;
                    _form.txt_Gift.text = "+" + 10;
                    _form.Open();
                }
                else
                {
                    popInfor.strInfor = "Not Enough Gems";
                    popInfor.Open();
                }
                break;
        }
    }

    public void BuyDoubleCoin(int index)
    {
        if(uiManager != null){
          uiManager.PlaySoundClick();
			uiManager.obj_panelIAP.SetActive(true);
		}	else{
			GameManager.instance.loadingIAP.SetActive(true);
		}
        
        CC_Interface.Current.PurchaseItem(index);
        if (uiManager != null && uiManager.isHackBuyIAP)
        {
            CC_Interface.Current.PurchaseSuccsseCallBack();
        }
    }

    public void BuyBeans(int index)
    {
        if(uiManager != null){
          uiManager.PlaySoundClick();
                    uiManager.obj_panelIAP.SetActive(true);
		}else{
			GameManager.instance.loadingIAP.SetActive(true);
		}
        
        CC_Interface.Current.PurchaseItem(index);
        if (uiManager != null && uiManager.isHackBuyIAP)
        {
            CC_Interface.Current.PurchaseSuccsseCallBack();
        }
    }

    public void SetCoin()
    {
        // Always fills exactly 8 packs. With the sale off, only the plain amount shows; with the
        // sale on, the original and a boosted amount both show. The boosted amount adds propo_sale
        // percent, truncated; for example, 1000 at 25 becomes 1250.
        for (int i = 0; i < 8; i++)
        {
            if (CC_Interface.Current.saleEnable == 0)
            {
                lstTextOnce[i].gameObject.SetActive(true);

                lstTextDefault[i].gameObject.SetActive(false);

                lstTextEarning[i].gameObject.SetActive(false);

                lstImg_Locks[i].gameObject.SetActive(false);

                lstTextOnce[i].text = "" + Utils.ConvertToMoneyString(lstGold[i].ToString());
            }
            else
            {
                lstTextOnce[i].gameObject.SetActive(false);

                lstTextDefault[i].gameObject.SetActive(true);

                lstTextEarning[i].gameObject.SetActive(true);

                lstImg_Locks[i].gameObject.SetActive(true);
                int gold = lstGold[i] + (int)(lstGold[i] * CC_Interface.Current.propo_sale / 100f);

                lstTextEarning[i].text = "" + Utils.ConvertToMoneyString(gold.ToString());

                lstTextDefault[i].text = "" + Utils.ConvertToMoneyString(lstGold[i].ToString());
            }
        }
    }

    public void SetGems()
    {
        // Same layout rule as SetCoin, applied to the gem packs.
        for (int i = 0; i < 8; i++)
        {
            if (CC_Interface.Current.saleEnable == 0)
            {
                LsTextGemOnce[i].gameObject.SetActive(true);

                lstTextDefault_gem[i].gameObject.SetActive(false);

                lstTextEarn_Gem[i].gameObject.SetActive(false);

                lstImg_LockGem[i].gameObject.SetActive(false);
                LsTextGemOnce[i].text = "" + Utils.ConvertToMoneyString(lstGem[i].ToString());
            }
            else
            {
                LsTextGemOnce[i].gameObject.SetActive(false);

                lstTextDefault_gem[i].gameObject.SetActive(true);

                lstTextEarn_Gem[i].gameObject.SetActive(true);

                lstImg_LockGem[i].gameObject.SetActive(true);

                int gem = lstGem[i] + (int)(lstGem[i] * CC_Interface.Current.propo_sale / 100f);

                lstTextEarn_Gem[i].text = "" + Utils.ConvertToMoneyString(gem.ToString());
                lstTextDefault_gem[i].text = "" + Utils.ConvertToMoneyString(lstGem[i].ToString());
            }
        }
    }

    public void BuyCoin(int id)
    {
        if(uiManager != null){
          uiManager.PlaySoundClick();
			uiManager.obj_panelIAP.SetActive(true);
		}else{
			GameManager.instance.loadingIAP.SetActive(true);
		}
        
        CC_Interface.Current.PurchaseItem(id);

        if (uiManager != null && uiManager.isHackBuyIAP)
        {
            CC_Interface.Current.PurchaseSuccsseCallBack();
        }
    }

    public void PurchaseSuccessRemoveAds(int id)
    {
        // Only id 25 changes state: it sets the forever flag, adds 10000 gold and hides the
        // forever pack. Ids 22 to 24 and any other id just fall through to the success display.
        switch (id)
        {
            case 22:
                break;
            case 23:
                break;
            case 24:
                break;
            case 25:
                PlayerPrefs.SetInt(keyTimeForever, 1);
                ConfigManager.instance.Gold += 10000;
                obj_removeForever.SetActive(false);
                break;
        }
        popInfor.isSuccess = true;
        if (uiManager != null)
        {
            uiManager.ShowDialogCoin();
        }
    }

    public void BuyGems(int id)
    {
        if (uiManager != null)
        {
            uiManager.PlaySoundClick();
            uiManager.obj_panelIAP.SetActive(true);
        }
        else
        {
            GameManager.instance.loadingIAP.SetActive(true);
        }

        CC_Interface.Current.PurchaseItem(id);
        if (uiManager != null && uiManager.isHackBuyIAP)
        {
            CC_Interface.Current.PurchaseSuccsseCallBack();
        }
    }

    /// <summary>
    /// Reads a stored string and converts it with Utils.GetInt; a missing key or "0" returns
    /// defaultValue, and any other value goes to DateTime.FromBinary.
    /// </summary>
    DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long temp = Utils.GetInt(PlayerPrefs.GetString(key, "0"));
        if (temp == 0)
        {
            return defaultValue;
        }
        return DateTime.FromBinary(temp);
    }

    void WriteTimestamp(string key, DateTime time)
    {
        // Stores the ToBinary form as a string, the format that ReadTimestamp reads back.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
