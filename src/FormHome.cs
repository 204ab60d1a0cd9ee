/*
 * Builds the home screen each time it opens. It lights the achievement, daily and VIP badges when
 * any entry is revealed but unclaimed, and shows or hides the three pack offers by purchase state.
 * It moves the side buttons on one screen layout, shows the sale label, and may open the daily
 * gift form. It also sets the two hero buttons' sprites and child markers from
 * ConfigManager.IndexHero. Close clears those markers, and OnSetting toggles the settings panel
 * together with the shared tab blocker on UiManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ShadowWarriors2;

public class FormHome : FormBase
{
    public Image img_FakeBack;
    public Image img_hero;
    public Image img_SaleShop;
    public Text txt_Sale;
    public GameObject pn_runSetting;
    public GEAnimHome animHome;
    public UIManager UiManager;
    public GameObject eff_Hero;

    /// <summary>
    /// Badge objects that Open switches on when matching data has a revealed, unclaimed entry.
    /// </summary>
    public GameObject notifi_Vip, notifi_daily, notifi_archivement, notifi_dailyDay;
    /// <summary>
    /// Needs at least three entries: slots 0, 1 and 2 follow BoughtPack1, BoughtPack2 and
    /// BoughtPack3 in CheckShowPack.
    /// </summary>
    public GameObject[] lst_ObjPack;
    LevelFactory levelFactory = new LevelFactory();
    public GameObject obj_FakeLoading;
    public GameObject[] obj_Heroes;
    public Image btn_Goku;
    public Image btn_Vegeta;

    /// <summary>
    /// Index 0 is the unselected look and index 1 the selected one, so each array needs at least
    /// two sprites.
    /// </summary>
    public Sprite[] lst_ImgSelectGoku;
    public Sprite[] lst_ImgSelectVegeta;

    /// <summary>
    /// Set to true when OnSetting opens the panel; FormMenu.OnClickPlay checks it and calls
    /// OnSetting to close the panel before leaving the menu.
    /// </summary>
    public bool isShowSetting;

    public Button btnSaleHeroes;
    public RectTransform btnDaily;
    public RectTransform btnArchive;
    public RectTransform btnSpin;
    public RectTransform btnSetting;
    public RectTransform btDailyDay;
    public RectTransform pnSetting;
    public RectTransform img_Nen;
    public GameObject popup_NotUnlock;
    public ConfigManager configManager;
    protected override void Start()
    {
        base.Start();
    }
    /// <summary>
    /// A pack stays visible while its bought flag is 0. Once it is bought, the pack is hidden and
    /// "keytimeForever" is set to 1. For example, with only BoughtPack2 set, slots 0 and 2 show,
    /// slot 1 hides and the key becomes 1.
    /// </summary>
    public void CheckShowPack()
    {
        if (configManager.BoughtPack1 == 0)
        {
            lst_ObjPack[0].SetActive(true);
        }
        else
        {
            // The key is written only while it is still 0, so after the first bought pack it just
            // stays 1.
            if (PlayerPrefs.GetInt("keytimeForever", 0) == 0)
                PlayerPrefs.SetInt("keytimeForever", 1);
            lst_ObjPack[0].SetActive(false);
        }
        if (configManager.BoughtPack2 == 0)
        {
            lst_ObjPack[1].SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("keytimeForever", 0) == 0)
                PlayerPrefs.SetInt("keytimeForever", 1);
            lst_ObjPack[1].SetActive(false);
        }
        if (configManager.BoughtPack3 == 0)
        {
            lst_ObjPack[2].SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("keytimeForever", 0) == 0)
                PlayerPrefs.SetInt("keytimeForever", 1);
            lst_ObjPack[2].SetActive(false);
        }
    }
    public override void Open()
    {
        UiManager.img_light.SetActive(false);
        // The scan stops at the first revealed, unclaimed achievement, because one is enough to
        // light the badge.
        for (int i = 0; i < AchievementData.instance.lst.Count; i++)
        {
            if (AchievementData.instance.lst[i].IsRevaled == 1 && AchievementData.instance.lst[i].IsClaimed == 0)
            {
                notifi_archivement.SetActive(true);
                break;
            }
        }
        // The daily reward form is rendered from the same list before the badge scan reads it.
        UiManager.formDailyReward.RenderItemAll(DailyrewardData.instance.lst);
        for (int i = 0; i < DailyrewardData.instance.lst.Count; i++)
        {
            if (DailyrewardData.instance.lst[i].IsReveal == 1 && DailyrewardData.instance.lst[i].IsClaim == 0)
            {
                notifi_daily.SetActive(true);
                break;
            }
        }
        CheckShowPack();
        // Any exception from LoadData, or from indexing lst_VipClass with vipPoint_Current, is
        // caught and logged, so the rest of Open still runs with the VIP badge left as it was.
        try
        {
            UiManager.formVip.LoadData(false);

            if (UiManager.formVip.lst_VipClass[UiManager.formVip.vipPoint_Current].isRevealed == 1 &&
                UiManager.formVip.lst_VipClass[UiManager.formVip.vipPoint_Current].isClaim == 0)
                notifi_Vip.SetActive(true);
        }catch{
            Debug.Log("failed load data vip");
        }

        base.Open();
        popup_NotUnlock.SetActive(false);

        // On this layout index, the listed buttons and panels are moved to fixed x positions and
        // keep their current y.
        if (SetAspectRatio.current.indexScreen == 6)
        {
            btnSpin.anchoredPosition = new Vector2(35, btnSpin.anchoredPosition.y);
            btnArchive.anchoredPosition = new Vector2(35, btnArchive.anchoredPosition.y);
            btnDaily.anchoredPosition = new Vector2(49, btnDaily.anchoredPosition.y);
            btDailyDay.anchoredPosition = new Vector2(51, btDailyDay.anchoredPosition.y);
            btnSetting.anchoredPosition = new Vector2(35, btnSetting.anchoredPosition.y);
            pnSetting.anchoredPosition = new Vector2(119, pnSetting.anchoredPosition.y);
            img_Nen.anchoredPosition = new Vector2(118, img_Nen.anchoredPosition.y);
        }

        if (CC_Interface.Current.saleEnable == 1)
        {
            img_SaleShop.gameObject.SetActive(true);
            // Shows the sale amount followed by a percent sign, for example propo_sale 30 gives
            // "30%".
            txt_Sale.text = "" + CC_Interface.Current.propo_sale + "%";
        }
        #region OPEN DAILY
        // When countGifted is 0, the gift form opens at once only if at least one level is beaten
        // and gifted_Day is 0. It then opens again after the fake loading delay, so CheckDaily
        // runs twice. In every other case, gifted_Day 0 leads only to the delayed opening.
        if (UiManager.formGiftDay.GetComponent<RewardSystem>().countGifted == 0)
        {
            if (configManager.LevelMax > 0)
            {
                if (PlayerPrefs.GetInt(UIConstant.GlobalData.gifted_Day, 0) == 0)
                {
                    UiManager.formGiftDay.GetComponent<RewardSystem>().CheckDaily();
                    UiManager.formGiftDay.SetActive(true);
                    StartCoroutine(IEShowDailyDay());
                }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(UIConstant.GlobalData.gifted_Day, 0) == 0)
            {
                StartCoroutine(IEShowDailyDay());
            }
        }

        #endregion
        // For hero 1, the first button gets its selected sprite and children 1 and 3. The second
        // button keeps its unselected sprite, and its child 6 shows only when
        // GetUnlockTransform(2) returns 0.
        if (ConfigManager.instance.IndexHero == 1)
        {
            btn_Goku.transform.GetChild(0).GetComponent<Image>().overrideSprite = lst_ImgSelectGoku[1];
            btn_Goku.transform.GetChild(1).gameObject.SetActive(true);
            btn_Goku.transform.GetChild(3).gameObject.SetActive(true);
            var unlockBlue = Core.Model.DataManager.GetUnlockTransform(2);
            if (unlockBlue == 0)
            {
                btn_Vegeta.transform.GetChild(0).GetComponent<Image>().overrideSprite = lst_ImgSelectVegeta[0];
                btn_Vegeta.transform.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                btn_Vegeta.transform.GetChild(0).GetComponent<Image>().overrideSprite = lst_ImgSelectVegeta[0];
                btn_Vegeta.transform.GetChild(6).gameObject.SetActive(false);
            }

        }
        else if (ConfigManager.instance.IndexHero == 2)
        {
            var unlockBlue = Core.Model.DataManager.GetUnlockTransform(2);
            // For hero 2 with the transform unlocked, the selection swaps to the second button. If
            // it is not unlocked, only child 6 is shown and the sprites stay as they were.
            if (unlockBlue == 1)
            {
                btn_Vegeta.transform.GetChild(0).GetComponent<Image>().overrideSprite = lst_ImgSelectVegeta[1];
                btn_Goku.transform.GetChild(0).GetComponent<Image>().overrideSprite = lst_ImgSelectGoku[0];
                btn_Vegeta.transform.GetChild(1).gameObject.SetActive(true);
                btn_Vegeta.transform.GetChild(3).gameObject.SetActive(true);
                btn_Vegeta.transform.GetChild(6).gameObject.SetActive(false);
            }
            else
            {
                btn_Vegeta.transform.GetChild(6).gameObject.SetActive(true);
            }

        }
        // If the tab blocker is already up, input on this form and the tab bar comes back and the
        // blocker hides after 0.5 s.
        if (UiManager.img_HideTabs.gameObject.activeInHierarchy)
        {
            StartCoroutine(DelayOpenblockform());
        }
        if (configManager.IndexHero == 1)
        {
            // The key uses LvChar + 1, the same number OpenBuySaleHeroes passes on, so LvChar 2
            // reads "sale_trans_goku_id_3". If the flag is not 1, the button's state is left
            // unchanged.
            if (PlayerPrefs.GetInt("sale_trans_goku_id_" + (ConfigManager.instance.LvChar + 1) + "") == 1)
            {
                btnSaleHeroes.gameObject.SetActive(true);
            }
        }
        else if (configManager.IndexHero == 2)
        {
            btnSaleHeroes.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the fake loading object for one second, then refreshes the gift form with CheckDaily
    /// and opens it.
    /// </summary>
    IEnumerator IEShowDailyDay()
    {
        obj_FakeLoading.SetActive(true);
        yield return new WaitForSeconds(1f);
        obj_FakeLoading.SetActive(false);
        UiManager.formGiftDay.GetComponent<RewardSystem>().CheckDaily();
        UiManager.formGiftDay.SetActive(true);
    }
    public void QuickPlay()
    {
        // Opens story play for the current hero, then loads the boss level data at LevelMax.
        UiManager.OpenStorySingle(configManager.IndexHero);
        UiManager.formStoryPlay.LoadDataBossLevel(configManager.LevelMax);
    }
    IEnumerator DelayOpenblockform()
    {
        yield return new WaitForSeconds(0.5f);
        // FormMenu.OnClickPlay switches off raycasts on this form and on the tab bar before
        // opening them; these lines switch them back on.
        cgForm.blocksRaycasts = true;
        UiManager.formTab.cgForm.blocksRaycasts = true;
        UiManager.img_HideTabs.gameObject.SetActive(false);
    }
    public void OpenBuySaleHeroes()
    {
        // Takes the same LvChar + 1 number that Open uses to build the sale flag key.
        UiManager.formBuySales.idTransHero = ConfigManager.instance.LvChar + 1;
        UiManager.formBuySales.Open();
    }
    /// <summary>
    /// The bundle buttons (lst_ObjPack 0 to 2) each open their own pack.
    /// </summary>
    public void OpenPack(int idPack)
    {
        // idPack must be set before Open, because FormPackIAP.Open calls Showpack, which reads it.
        UiManager.formPackIAP.idPack = idPack;
        UiManager.formPackIAP.Open();
    }
    IEnumerator DelayAniHero(float t)
    {
        yield return new WaitForSeconds(t);
    }
    public override void Close()
    {
        // Switches off the selection markers (children 1 and 3) that Open turned on, so the next
        // Open starts from a clean state.
        btn_Vegeta.transform.GetChild(1).gameObject.SetActive(false);
        btn_Vegeta.transform.GetChild(3).gameObject.SetActive(false);
        btn_Goku.transform.GetChild(1).gameObject.SetActive(false);
        btn_Goku.transform.GetChild(3).gameObject.SetActive(false);
        UiManager.indexCheat = 0;
        base.Close();
    }
    public void OnSetting()
    {
        UiManager.PlaySoundClick();
        // The first call shows the fake back, the tab blocker and the settings panel. Later calls
        // play the CloseSetting animation and drop the blocker, but do not reset isShowSetting
        // here.
        if (!isShowSetting)
        {
            img_FakeBack.gameObject.SetActive(true);
            UiManager.img_HideTabs.gameObject.SetActive(true);
            pn_runSetting.SetActive(true);
            isShowSetting = true;

        }
        else
        {
            UIManager.instance.animPnSetting.Play("CloseSetting");
            UiManager.img_HideTabs.gameObject.SetActive(false);
        }
    }
}
