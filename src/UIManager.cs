using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu hub: holds the menu forms, opens the title menu at start (the story map when back from a
/// match), plays the click sound and restarts the daily tasks on a new day.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public FormTab formTab;
    public FormHome formHome;
    public FormCoins formcoins;
    public FormFreeCoins formFreeCoins;
    public FormDailyReward formDailyReward;
    public FormLuckyWheel formluckyWheel;
    public FormMenu formMenu;
    public FormStoryPlay formStoryPlay;
    public FormBuySales formBuySales;
    public FormGuide formGuide;
    public FormGuideBooster formGuideBooster;
    public FormGiftReward formGiftReward;
    public FormPackIAP formPackIAP;
    public PopupGiftPack popupGiftPack;
    public PopupRemoveDown popupRemoveDown;
    /// <summary>The 7-day gift panel (RewardSystem).</summary>
    public GameObject formGiftDay;
    public FormShop formShop;
    public FormVip formVip;
    public FormAchievement formAchievement;

    /// <summary>Raycast blocker over the tab bar while forms animate.</summary>
    public Image img_HideTabs;
    public GameObject img_light;
    public Animator animPnSetting;
    public GameObject obj_PageNews;
    /// <summary>The "purchasing..." overlay.</summary>
    public GameObject obj_panelIAP;
    public bool isHackBuyIAP;
    public int indexCheat;

    const string keyDay = "day_daily_reset";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LoadSceneManager loader = LoadSceneManager.current;
        bool isBackFromGame = loader != null && loader.CheckBackFromGame();
        CheckNewDay();
        if (isBackFromGame)
        {
            // The marker walks from the previous level to the current one, then its popup opens.
            formTab.Open();
            OpenStoryMode();
            formStoryPlay.StartCoroutine("IEDeLayShowPopup");
            if (loader.isCheckShowRemove != 0)
            {
                popupRemoveDown.Open();
            }
        }
        else
        {
            formMenu.Open();
        }
        if (loader == null)
        {
            StartCoroutine(IECreateLoader());
        }
    }

    /// <summary>
    /// One frame late, so that ConfigManager.Start still finds no loader at launch.
    /// </summary>
    IEnumerator IECreateLoader()
    {
        yield return null;
        if (LoadSceneManager.current == null)
        {
            new GameObject("LoadSceneManager").AddComponent<LoadSceneManager>();
        }
    }

    /// <summary>
    /// On the first start of a new day the daily tasks and their counters start again and the
    /// 7-day gift panel shows itself again; after all seven gifts, a new week starts at day 1 with
    /// the x2 badge. The panel's day count is loaded here, as home reads it before the hidden
    /// panel's first Awake.
    /// </summary>
    void CheckNewDay()
    {
        int today = DateTime.Today.Year * 1000 + DateTime.Today.DayOfYear;
        if (PlayerPrefs.GetInt(keyDay, today) != today)
        {
            formDailyReward.configManager = ConfigManager.instance;
            formDailyReward.ResetDaily();
            PlayerPrefs.DeleteKey(ShadowWarriors2.Data.DailyrewardFactory.KEY);
            PlayerPrefs.SetInt(UIConstant.GlobalData.gifted_Day, 0);
            if (PlayerPrefs.GetInt(RewardSystem.key_data_daily_gift, 0) == 7)
            {
                PlayerPrefs.SetInt(RewardSystem.key_data_daily_gift, 0);
                PlayerPrefs.SetInt("nextWeek_DailyDay", 1);
            }
        }
        PlayerPrefs.SetInt(keyDay, today);
        formGiftDay.GetComponent<RewardSystem>().countGifted = PlayerPrefs.GetInt(RewardSystem.key_data_daily_gift, 0);
    }

    public void PlaySoundClick()
    {
        SoundOnMenu.Instance.PlaySound(SoundOnMenu.Instance.lstSoundUI[3]);
    }

    /// <summary>
    /// After a purchase or video in the shop: hides the purchasing overlay and shows the result.
    /// </summary>
    public void ShowDialogCoin()
    {
        obj_panelIAP.SetActive(false);
        formcoins.popInfor.Open();
    }

    /// <summary>
    /// First Play on a fresh install: straight into stage 1, through the stage popup's VS and
    /// loading screen.
    /// </summary>
    public void OpenLoadingScene()
    {
        OpenStoryMode();
        formStoryPlay.LoadDataBossLevel(0);
        formStoryPlay.popupLevel.OnclickPlay();
    }

    /// <summary>
    /// Closes home and opens the story map of hero idHero.
    /// </summary>
    public void OpenStorySingle(int idHero)
    {
        ConfigManager config = ConfigManager.instance;
        if (config.IndexHero != idHero)
        {
            config.IndexHero = idHero;
            config.GetDataChar();
        }
        formHome.Close();
        OpenStoryMode();
    }

    /// <summary>
    /// Opens the story map; Back returns to home (tab 1).
    /// </summary>
    public void OpenStoryMode()
    {
        formStoryPlay.currentTabIndex = 11;
        formStoryPlay._selectedTabIndex = 1;
        formStoryPlay.Open();
    }

    /// <summary>
    /// From the stage popup to the hero shop; Back returns to the popup (tab 12).
    /// </summary>
    public void OpenFormShopHeroes()
    {
        formShop.currentTabIndex = 3;
        formShop._selectedTabIndex = 12;
        formShop.Open();
        formStoryPlay.popupLevel.Close();
    }

    /// <summary>
    /// From the stage popup to the coin shop on formcoins.indexOpenTab; Back returns to the popup.
    /// </summary>
    public void OpenShopCoins()
    {
        formcoins.currentTabIndex = (int)eTabIndex.Right;
        formcoins._selectedTabIndex = 12;
        formcoins.Open();
    }
}
