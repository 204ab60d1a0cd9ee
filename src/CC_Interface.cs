using System;
using Store;
using UnityEngine;

/// <summary>
/// Bridge to the outside services: rewarded and interstitial ads, in-app purchases, analytics and
/// remote settings. Lives across scene loads.
/// </summary>
public class CC_Interface : MonoBehaviour
{
    public static CC_Interface Current;

    [Header("REMOTE SETTINGS")]
    public int timeShowNewPaper = 3;
    public int limitSaveMe = 2;
    public int timeToWatchFree = 300;
    public int timeToWatchFreeGem = 600;
    public int timeShopCoin = 300;
    public int timeShopBeans = 300;
    public int timeShopGems = 300;
    public int saleEnable = 0;
    public int propo_sale = 20;
    public float decDameBoss = 1;
    public int openBroken = 1;
    public int PushEnable = 0;
    public int passLevelShowPack1 = 5;
    public int passLevelShowPack2 = 15;
    public int passLevelShowPack3 = 30;
    public int countMatchLosetoShowPack1 = 3;
    public int countMatchLosetoShowPack2 = 5;
    public int countMatchLosetoShowPack3 = 7;

    /// <summary>Days of no ads for the timed products 22, 23 and 24.</summary>
    public int[] lstDaysRemoveAds = { 7, 30, 90 };

    int productId = -1;
    bool isPaid;

    const string KEY_TIME_REMOVE = "keytimeRemove";

    /// <summary>
    /// A second copy (a scene reload) destroys itself. An expired timed no-ads period is cleared.
    /// </summary>
    void Awake()
    {
        if (Current != null && Current != this)
        {
            Destroy(gameObject);
            return;
        }
        Current = this;
        DontDestroyOnLoad(gameObject);
        long end;
        if (long.TryParse(PlayerPrefs.GetString(KEY_TIME_REMOVE, string.Empty), out end) && DateTime.FromBinary(end) <= UnbiasedTime.Instance.Now())
        {
            PlayerPrefs.DeleteKey(KEY_TIME_REMOVE);
        }
    }

    /// <summary>
    /// Shows a rewarded video; its reward goes to the wheel (1), the revive (13), the end-of-match
    /// double coins (14) or ConfigManager.RewardSuccessVideo (the other ids).
    /// </summary>
    public void ShowVideoAd(int id)
    {
        GoogleMobileAd.ShowRewardedVideo(() =>
        {
            if (id == 1)
            {
                UIManager.instance.formluckyWheel.GetComponent<LuckyWheel>().SpinVideo();
            }
            else if (id == 13)
            {
                GameManager.instance.formSaveMe.OnRevive();
            }
            else if (id == 14)
            {
                GameManager.instance.AddDoubleCoins();
            }
            else
            {
                ConfigManager.instance.RewardSuccessVideo(id);
            }
        });
    }

    public void ShowInterstitialAd()
    {
        GoogleMobileAd.ShowInterstitialAd();
    }

    /// <summary>
    /// Asks the store for product id; its answer goes to PurchaseSuccsseCallBack and hides the
    /// purchasing overlay.
    /// </summary>
    public void PurchaseItem(int id)
    {
        isPaid = false;
        AppStore.Purchase(id, paid =>
        {
            productId = id;
            isPaid = paid;
            PurchaseSuccsseCallBack();
            HidePanelIAP();
        });
    }

    /// <summary>
    /// Grants the product of the store's last answer once it is paid: 0-7 coins,
    /// 8-13 beans, 14-21 gems, 22-25 no ads, 26 double coin, 27-29 packs.
    /// </summary>
    public void PurchaseSuccsseCallBack()
    {
        if (!isPaid)
        {
            return;
        }
        isPaid = false;
        ConfigManager config = ConfigManager.instance;
        if (productId <= 7)
        {
            config.PurchaseSuccessCoin(productId);
        }
        else if (productId <= 13)
        {
            config.PurchaseSuccessBeans(productId);
        }
        else if (productId <= 21)
        {
            config.PurchaseSuccessGems(productId);
        }
        else if (productId <= 25)
        {
            if (productId < 25)
            {
                PlayerPrefs.SetString(KEY_TIME_REMOVE, UnbiasedTime.Instance.Now().AddDays(lstDaysRemoveAds[productId - 22]).ToBinary().ToString());
            }
            FormCoins form = UIManager.instance != null ? UIManager.instance.formcoins : GameManager.instance.formShops;
            form.PurchaseSuccessRemoveAds(productId);
        }
        else if (productId == 26)
        {
            config.PurchaseSuccessDoubleCoin();
        }
        else
        {
            config.PurchaseSuccessPack(productId);
        }
    }

    /// <summary>
    /// Grants every non-consumable the store reports as owned and the save does not hold yet.
    /// </summary>
    public void RestorePurchase()
    {
        AppStore.Restore(ids =>
        {
            bool ownsNoAds = PlayerPrefs.GetInt("keytimeForever", 0) == 1;
            bool ownsDoubleCoin = PlayerPrefs.GetInt("iap_double", 0) == 1;
            foreach (int id in ids)
            {
                if ((id == 25 && ownsNoAds) || (id == 26 && ownsDoubleCoin))
                {
                    continue;
                }
                productId = id;
                isPaid = true;
                PurchaseSuccsseCallBack();
            }
        });
    }

    void HidePanelIAP()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.obj_panelIAP.SetActive(false);
        }
        else if (GameManager.instance != null)
        {
            GameManager.instance.loadingIAP.SetActive(false);
        }
    }

    public void LogEventCustom(string name)
    {
        Debug.Log("Analytics event: " + name);
    }

    public void SpendVirtualCurrency(string itemName)
    {
        Debug.Log("Analytics spend virtual currency: " + itemName);
    }

    public void CountWatchVideoEarnGems()
    {
        Debug.Log("Analytics video watched for gems");
    }

    public void CheckRateApp()
    {
        Debug.Log("Analytics app rated");
    }
}
