/*
 * Runs a free-rewards panel with a one-time page-like reward, a rate action and two rewarded-video
 * buttons, one for coins and one for gems, each with its own cooldown. Each cooldown's end time is
 * stored in PlayerPrefs as a DateTime binary string under its own key, and an empty string means
 * no cooldown. CallTimeWatchVideoCoin and CallTimeWatchVideoGem write that end time and start a
 * once-per-second coroutine that shows HH:MM:SS and clears the key at zero. Open and resuming from
 * pause recompute the remaining seconds from the stored end time with UnbiasedTime, so a cooldown
 * carries over while the panel is closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core.Model;
using System;

/// <summary>
/// Class: Form free coins UI
/// </summary>
public class FormFreeCoins : FormBase
{
    public Text txt_LikePage;
    public PopupInfor popupInfor;
    public Button btnHome;

    /// <summary>
    /// Backing field for isLiked; assigning it directly skips the label and coin-icon update that
    /// the property setter performs.
    /// </summary>
    public bool _isLiked = false;
    public bool isLiked
    {
        get
        {
            return _isLiked;
        }
        // The UI changes only when the value is true: the label becomes "Claimed" and the coin
        // icon is hidden. Setting false leaves the UI as it was.
        set
        {
            _isLiked = value;

            if (_isLiked)
            {
                txt_LikePage.text = "Claimed";
                obj_Coin.SetActive(false);
            }
        }
    }
    public GEAnimFreeCoin animFreeCoin;
    /// <summary>
    /// Remaining seconds of the coin cooldown, decremented by CountDownTimer and reset by Open,
    /// OnApplicationPause and CallTimeWatchVideoCoin; zero means no cooldown.
    /// </summary>
    public int countdownTime = 0;
    public int countdownTime_gem = 0;
    public GameObject obj_Coin;

    public TimeSpan timeRemainingVideo = new TimeSpan();
    public TimeSpan timeRemainingVideo_Gem = new TimeSpan();
    /// <summary>
    /// Absolute end of the coin cooldown, taken from UnbiasedTime and persisted under
    /// "Watchedvideo_Free".
    /// </summary>
    DateTime unbiasedTimerEnd_WatchVideo;
    DateTime unbiaseTimer_VideoFreeGem;

    public Text txt_TimeCoin;
    public Text txt_TimeGem;
    string strhour;
    string strminute;
    string strsecond;
    string strhour_Gem;
    string strminute_Gem;
    string strsecond_Gem;

    /// <summary>
    /// Countdown displays; only the countdown coroutines turn them on, so their active state also
    /// tells WatchVideo and the CallTimeWatchVideo methods that a countdown loop is running.
    /// </summary>
    public GameObject obj_timeWatchVideo_coin;
    public GameObject obj_timeWatchVideo_gem;
    /// <summary>
    /// PlayerPrefs key holding the gem cooldown end time; an empty value means no gem cooldown.
    /// </summary>
    string keyData_videoGem = "Watchedvideo_FreeGem_";
    public override void Open()
    {
        // Blocks tab-bar input and shows the cover image while the panel opens; DelayOpenblockform
        // reverses both after 0.8 s.
        UIManager.instance.formTab.cgForm.blocksRaycasts = false;

        UIManager.instance.img_HideTabs.gameObject.SetActive(true);
        // Only a stored 1, written by LikePage, counts as liked; a missing key reads as 0.
        if (PlayerPrefs.GetInt("liked") == 1)
        {
            isLiked = true;
        }
        else
        {
            isLiked = false;
        }

        animFreeCoin.MoveIn();
        base.Open();

        StartCoroutine(DelayOpenblockform());

        //check time watch video
        if (PlayerPrefs.GetString("Watchedvideo_Free") != string.Empty)
        {
            // Example: an end time stored 90 s ahead gives countdownTime 90. An end time already
            // past gives a negative span, so the count is set to 0 and the key is cleared.
            unbiasedTimerEnd_WatchVideo = ReadTimestamp("Watchedvideo_Free", UnbiasedTime.Instance.Now().AddSeconds(0));
            timeRemainingVideo = unbiasedTimerEnd_WatchVideo - UnbiasedTime.Instance.Now();
            if (timeRemainingVideo.TotalSeconds > 0)
            {
                countdownTime = (int)timeRemainingVideo.TotalSeconds;
            }
            else
            {
                countdownTime = 0;
                PlayerPrefs.SetString("Watchedvideo_Free", string.Empty);
            }
            // Started even when countdownTime is 0; the loop is then skipped and the coroutine's
            // tail clears the key and hides the timer.
            StartCoroutine(CountDownTimer());
        }
        else
        {
            obj_timeWatchVideo_coin.SetActive(false);
        }

        // Same restore as above for the gem cooldown, using keyData_videoGem and
        // CountDownTimer_Gem.
        if(PlayerPrefs.GetString(keyData_videoGem) != string.Empty)
        {
            unbiaseTimer_VideoFreeGem = ReadTimestamp(keyData_videoGem, UnbiasedTime.Instance.Now().AddSeconds(0));
            timeRemainingVideo_Gem = unbiaseTimer_VideoFreeGem - UnbiasedTime.Instance.Now();

            if(timeRemainingVideo_Gem.TotalSeconds > 0)
            {
                countdownTime_gem = (int)timeRemainingVideo_Gem.TotalSeconds;
            }
            else
            {
                countdownTime_gem = 0;
                PlayerPrefs.SetString(keyData_videoGem, string.Empty);
            }
            StartCoroutine(CountDownTimer_Gem());
        }
        else
        {
            obj_timeWatchVideo_gem.SetActive(false);
        }

    }

    IEnumerator DelayOpenblockform()
    {
        // After 0.8 s, this re-enables input on this form and the tab bar and hides the cover
        // image that Open showed.
        yield return new WaitForSeconds(0.8f);
        cgForm.blocksRaycasts = true;
        UIManager.instance.img_HideTabs.gameObject.SetActive(false);
        UIManager.instance.formTab.cgForm.blocksRaycasts = true;
    }

    /// <summary>
    /// On resume (isPause false), the remaining seconds are recomputed from the stored end times,
    /// so time spent in the background is subtracted. A running countdown loop reads the shared
    /// counter and continues from the corrected value.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            if (PlayerPrefs.GetString("Watchedvideo_Free") != string.Empty)
            {
                unbiasedTimerEnd_WatchVideo = ReadTimestamp("Watchedvideo_Free", UnbiasedTime.Instance.Now().AddSeconds(0));
                timeRemainingVideo = unbiasedTimerEnd_WatchVideo - UnbiasedTime.Instance.Now();
                if (timeRemainingVideo.TotalSeconds > 0)
                {
                    countdownTime = (int)timeRemainingVideo.TotalSeconds;
                }
                else
                {
                    countdownTime = 0;
                    PlayerPrefs.SetString("Watchedvideo_Free", string.Empty);
                }
            }
            else
            {
                obj_timeWatchVideo_coin.SetActive(false);
            }

            if (PlayerPrefs.GetString(keyData_videoGem) != string.Empty)
            {
                unbiaseTimer_VideoFreeGem = ReadTimestamp(keyData_videoGem, UnbiasedTime.Instance.Now().AddSeconds(0));
                timeRemainingVideo_Gem = unbiaseTimer_VideoFreeGem - UnbiasedTime.Instance.Now();

                if (timeRemainingVideo_Gem.TotalSeconds > 0)
                {
                    countdownTime_gem = (int)timeRemainingVideo_Gem.TotalSeconds;
                }
                else
                {
                    countdownTime_gem = 0;
                    PlayerPrefs.SetString(keyData_videoGem, string.Empty);
                }
            }
            else
            {
                obj_timeWatchVideo_gem.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides both timer displays; Open rebuilds them from the stored end times.
    /// </summary>
    public override void Close()
    {
        animFreeCoin.MoveOut();
        obj_timeWatchVideo_coin.SetActive(false);
        obj_timeWatchVideo_gem.SetActive(false);
        base.Close();
    }

    /// <summary>
    /// Starts a coin cooldown of CC_Interface.Current.timeToWatchFree seconds. It computes the end
    /// from unbiased now, persists it and sets countdownTime; for example, 300 gives an end at
    /// now+300 and a count of about 300, and the int cast truncates any fraction.
    /// </summary>
    public void CallTimeWatchVideoCoin()
    {
        unbiasedTimerEnd_WatchVideo = UnbiasedTime.Instance.Now().AddSeconds(CC_Interface.Current.timeToWatchFree);
        timeRemainingVideo = unbiasedTimerEnd_WatchVideo - UnbiasedTime.Instance.Now();
        WriteTimestamp("Watchedvideo_Free", unbiasedTimerEnd_WatchVideo);
        countdownTime = (int)timeRemainingVideo.TotalSeconds;

        // A visible display means a CountDownTimer loop is already running; that loop picks up the
        // new countdownTime, so no second coroutine is started.
        if(!obj_timeWatchVideo_coin.activeInHierarchy)
        {
            StartCoroutine(CountDownTimer());
        }
    }

    public void CallTimeWatchVideoGem()
    {
        unbiaseTimer_VideoFreeGem = UnbiasedTime.Instance.Now().AddSeconds(CC_Interface.Current.timeToWatchFreeGem);
        timeRemainingVideo_Gem = unbiaseTimer_VideoFreeGem - UnbiasedTime.Instance.Now();
        WriteTimestamp(keyData_videoGem, unbiaseTimer_VideoFreeGem);
        countdownTime_gem = (int)timeRemainingVideo_Gem.TotalSeconds;

        if (!obj_timeWatchVideo_gem.activeInHierarchy)
        {
            StartCoroutine(CountDownTimer_Gem());
        }
    }

    /// <summary>
    /// Each pass waits one second, decrements, then formats. Example: 3725 becomes 3724; hour 1,
    /// remainder 124, minute 2, second 4, shown as "01:02:04". Parts under 10 get a leading zero,
    /// and hours of 100 or more print three digits.
    /// </summary>
    public IEnumerator CountDownTimer()
    {
        while (countdownTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            countdownTime--;

            int hour = countdownTime / 3600;
            int temp = (countdownTime - hour * 3600);

            int minute = temp / 60;
            temp = temp - minute * 60;
            int second = temp;

            if (hour < 10)
            {
                strhour = "0" + hour + ":";
            }
            else
            {
                strhour = string.Empty + hour + ":";
            }
            if (minute < 10)
            {
                strminute = "0" + minute + ":";
            }
            else
            {
                strminute = string.Empty + minute + ":";
            }
            if (second < 10)
            {
                strsecond = "0" + second;
            }
            else
            {
                strsecond = string.Empty + second;
            }

            if(!obj_timeWatchVideo_coin.activeInHierarchy)
            {
                obj_timeWatchVideo_coin.SetActive(true);
            }
            txt_TimeCoin.text = strhour + strminute + strsecond;
        }

        // At zero, clearing the key lets WatchVideo request a new ad and makes Open skip the
        // restore; the display is then hidden.
        countdownTime = 0;
        PlayerPrefs.SetString("Watchedvideo_Free", string.Empty);
        obj_timeWatchVideo_coin.SetActive(false);
    }

    /// <summary>
    /// Gem counterpart of CountDownTimer; it uses countdownTime_gem, txt_TimeGem and
    /// keyData_videoGem with the same formatting.
    /// </summary>
    public IEnumerator CountDownTimer_Gem()
    {
        while(countdownTime_gem > 0)
        {
            yield return new WaitForSeconds(1.0f);
            countdownTime_gem--;

            int hour = countdownTime_gem / 3600;
            int temp = (countdownTime_gem - hour * 3600);

            int minute = temp / 60;
            temp = temp - minute * 60;
            int second = temp;

            if (hour < 10)
            {
                strhour_Gem = "0" + hour + ":";
            }
            else
            {
                strhour_Gem = string.Empty + hour + ":";
            }
            if (minute < 10)
            {
                strminute_Gem = "0" + minute + ":";
            }
            else
            {
                strminute_Gem = string.Empty + minute + ":";
            }
            if (second < 10)
            {
                strsecond_Gem = "0" + second;
            }
            else
            {
                strsecond_Gem = string.Empty + second;
            }

            if (!obj_timeWatchVideo_gem.activeInHierarchy)
            {
                obj_timeWatchVideo_gem.SetActive(true);
            }
            txt_TimeGem.text = strhour_Gem + strminute_Gem + strsecond_Gem;
        }
        countdownTime_gem = 0;
        PlayerPrefs.SetString(keyData_videoGem, string.Empty);
        obj_timeWatchVideo_gem.SetActive(false);
    }

    /// <summary>
    /// Opens the store page, stores "rated" = 1, lets CC_Interface re-check the rating state and
    /// shows a thank-you popup.
    /// </summary>
    public void Rate()
    {
        Debug.Log("Rate it");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.herobattle");
        PlayerPrefs.SetInt("rated", 1);
        CC_Interface.Current.CheckRateApp();

        popupInfor.Open();
        popupInfor.strInfor = "Thank you!\n Wish you happy gaming";
    }

    public void LikePage()
    {
        // The reward can be claimed once; after that this returns at once.
        if (isLiked) return;

        Application.OpenURL("https://www.facebook.com/examplestudio/");
        popupInfor.isSuccess = true;
        popupInfor.Open();
        popupInfor.strInfor = UIConstant.GlobalData.rewardLikePage;

        isLiked = true;

        // Adds 200 gold and persists "liked" = 1, so later Opens show the claimed state.
        ConfigManager.instance.Gold += 200;
        PlayerPrefs.SetInt("liked", 1);
    }

    public void WatchVideo()
    {
        // The ad is requested only when the display is hidden and no end time is stored; either
        // condition blocks a request during a cooldown.
        if(!obj_timeWatchVideo_coin.activeInHierarchy && PlayerPrefs.GetString("Watchedvideo_Free", string.Empty) == string.Empty)
        {
            CC_Interface.Current.ShowVideoAd(0);
        }
    }

    public void WatchVideoToEarnGem()
    {
        if(!obj_timeWatchVideo_gem.activeInHierarchy && PlayerPrefs.GetString(keyData_videoGem, string.Empty) == string.Empty)
        {
            CC_Interface.Current.ShowVideoAd(10);
        }
    }

    /// <summary>
    /// Disables the button on GO's transform through GEAnimSystem for DisableTime seconds, then
    /// re-enables it.
    /// </summary>
    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime)
    {
        GEAnimSystem.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GEAnimSystem.Instance.EnableButton(GO.transform, true);
    }

    /// <summary>
    /// Stored values are DateTime.ToBinary longs as strings. A missing key reads "0" and returns
    /// defaultValue. Callers check for a non-empty value first, because Convert.ToInt64 throws on
    /// an empty string.
    /// </summary>
    private DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        return temp == 0 ? defaultValue : DateTime.FromBinary(temp);
    }
    /// <summary>
    /// ToBinary round-trips with DateTime.FromBinary in ReadTimestamp.
    /// </summary>
    private void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}
