/*
 * Shows the pre-level popup for one level: the chosen hero, the level's enemies, a recommended
 * power tier, the rewards on offer and two booster toggles. When Play is pressed, it plays a
 * versus transition and loads the GamePlay scene in the background. Callers must set levelCurrent
 * before RenderItem, because RenderItem reads it to compute coins, the recommendation and the
 * per-level PlayerPrefs keys. RenderItem writes the reward figures into the shared ConfigManager
 * and stores countBoss, which StartShowVS later reads to pick which enemy images to reveal. Close
 * calls FinishingClose and hides the optional reward icons so the next RenderItem starts from a
 * blank layout.
 */
using System.Collections.Generic;
using System.Xml;
using Core.Xml;
using DG.Tweening;
using UnityEngine;
using Eldalio.GameState;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using Core.Model;

public class PopupLevel : PopupBase
{
    /// <summary>
    /// Backing field for the one-based level number. Every place that indexes by level subtracts 1
    /// from it. Writing this field directly skips the label update that the property performs.
    /// </summary>
    public int _levelCurrent;
    private ReadXML readXml;
    /// <summary>
    /// The setter also refreshes the title, so assigning 7 shows "LEVEL 7".
    /// </summary>
    public int levelCurrent
    {
        get => _levelCurrent;
        set
        {
            _levelCurrent = value;
            txtLevel.text = "LEVEL " + _levelCurrent;
        }
    }

    public GameObject[] obj_Heroes;
    public ConfigManager configManager;

    [Header("NEW POPUP SHOW LEVEL")][Space(10)] [Header("Frame Heroes")] [Space(10)]
    public GameObject obj_FrameBig;

    public GameObject obj_FrameHero;

    /// <summary>
    /// Filled by CheckRecommendPower and then read by RenderItem for the label and for the
    /// comparison with the player's tier.
    /// </summary>
    public int index_SSJRecommend;
    /// <summary>
    /// Local count shown beside booster 1. SelectBooster moves one unit between this count and the
    /// checked state, while configManager's stock is reduced only in OnclickPlay.
    /// </summary>
    public int numberOfBooster1;
    public bool isCheckedBooster1;

    /// <summary>
    /// The setter swaps the tick sprite, using index 1 for checked and 0 for unchecked. So
    /// lstSpr_TickCheck needs at least two entries, and the first child of check_Booster1 must
    /// carry an Image.
    /// </summary>
    public bool IsCheckBooster1
    {
        get => isCheckedBooster1;
        set
        {
            isCheckedBooster1 = value;
            check_Booster1.transform.GetChild(0).GetComponent<Image>().overrideSprite =
                isCheckedBooster1 ? lstSpr_TickCheck[1] : lstSpr_TickCheck[0];
        }
    }

    public int numberOfBooster2;
    public bool isCheckedBooser2;

    /// <summary>
    /// Same as IsCheckBooster1, but for the second booster's toggle and its check_Booster2 child
    /// image.
    /// </summary>
    public bool IsCheckBooster2
    {
        get => isCheckedBooser2;
        set
        {
            isCheckedBooser2 = value;
            check_Booster2.transform.GetChild(0).GetComponent<Image>().overrideSprite =
                isCheckedBooser2 ? lstSpr_TickCheck[1] : lstSpr_TickCheck[0];
        }
    }

    public Image img_Hero;
    public Text txt_IndexBooster1, txt_IndexBooster2;
    public GameObject check_Booster1, check_Booster2;
    public Text txt_RecommendSSJ, txt_YourSSj;
    public Image img_YourSSj, img_Arrow_NeedMoreDmg;
    public Button btnClickGoHeroes;
    public Sprite[] lst_sprYourHeroes, lstSpr_TickCheck, spr_Heroes;

    [Space(10)] [Header("Frame Level Boss")] [Space(10)]
    public GameObject obj_frameBoss;

    public GameObject[] lst_frames_Boss;
    /// <summary>
    /// Number of enemies set by RenderItem. StartShowVS uses it to choose which enemy image set to
    /// enable, and any value outside 1 to 4 enables none.
    /// </summary>
    public int countBoss;
    public Animator txt_X2;
    public Text txt_RewardCoin_Normal;
    public Image img_GiftFirstBonus;
    public Image[] lstImgReward;
    public Sprite[] lst_Sprframe_Lv_Boss_On, lst_Sprframe_Lv_Boss_Off, lst_SprCoinOrGem;

    [Space(10)] [Header("REWARD ON LEVEL SELECTED")] [Space(10)]
    public string rewardBonus;

    /// <summary>
    /// Dash-separated percentages read in this order: gem, booster1, booster2, capsule1, capsule2
    /// and the "nothing" outcome.
    /// </summary>
    public string rewardPercent;

    [Header("SPRITE ENEMY")] [Space(10)]
    public Sprite[] lstSprs;

    [Header("Object UI On Popup ")] [Space(10)]
    public Button btnSale;

    public Button btnPlay;
    public Button btnDoubleReward;
    public Image img_bg;
    public Sprite spr_bg;
    public Text txt_Sale;
    public Text txtLevel;
    public Text txt_Tips;
    public Animator txt_Vs;
    public CanvasGroup cgForm;
    public GameObject obj_loading;
    public Text txt_Percent;
    public Image img_Run;
    public AudioSource audioSource;
    /// <summary>
    /// Enemy layouts: lstImgSetEnemy serves one or three enemies, lstImgEnemy2 serves two, and
    /// lstImgEnemy4 serves four.
    /// </summary>
    public Image[] lstImgSetEnemy;
    public Image[] lstImgEnemy2;
    public Image[] lstImgEnemy4;
    /// <summary>
    /// Selects which localized attribute of the tips XML RandomTips reads.
    /// </summary>
    private int idLanguage;


    public override void Open()
    {
        isOpened = true;
        // The sale button is only switched on here, never off, so a hidden state must come from
        // elsewhere.
        if (CC_Interface.Current.saleEnable == 1)
        {
            btnSale.gameObject.SetActive(true);
            txt_Sale.text = CC_Interface.Current.propo_sale + "%";
        }

        // If the reward is already doubled, the popup shows the x2 animation instead of the
        // button. Otherwise it offers the button only when a rewarded video is ready.
        if (configManager.isDoubleRewarded)
        {
            txt_X2.gameObject.SetActive(true);
            txt_X2.Play("anim_textScale");
            btnDoubleReward.gameObject.SetActive(false);
        }
        else if (GoogleMobileAd.IsRewardedVideoReady)
        {
            btnDoubleReward.gameObject.SetActive(true);
        }

        // Only hero indexes 1 and 2 change the portrait. Any other value keeps the sprite from the
        // previous opening.
        if (ConfigManager.instance.IndexHero == 1)
        {
            img_Hero.overrideSprite = spr_Heroes[0];
        }
        else if (ConfigManager.instance.IndexHero == 2)
        {
            img_Hero.overrideSprite = spr_Heroes[1];
        }

        // This check runs after the ad branch so that a purchased double reward hides the button
        // even when a video is ready.
        if (PlayerPrefs.GetInt("iap_double", 0) == 1)
        {
            btnDoubleReward.gameObject.SetActive(false);
        }

        base.Open();
    }

    public override void Close()
    {
        // FinishingClose hides every enemy image before the base close runs.
        FinishingClose();
        txt_X2.gameObject.SetActive(false);
        txt_X2.Play("anim_textIdle");
        // Reward icons from index 1 upward are hidden because RenderItem only switches them on.
        // The coin icon at index 0 stays, since RenderItem always fills it.
        for (int i = 0; i < lstImgReward.Length; i++)
        {
            if (i != 0)
            {
                lstImgReward[i].gameObject.SetActive(false);
            }
        }

        base.Close();
    }


    /// <summary>
    /// Booster stock in configManager is spent only here, at the moment of play. Toggling in
    /// SelectBooster changes just the local counters.
    /// </summary>
    public void OnclickPlay()
    {
        if (IsCheckBooster1)
        {
            configManager.AmountOfBooster1--;
            configManager.isUsingBooster1 = true;
        }

        if (IsCheckBooster2)
        {
            configManager.AmountOfBooster2--;
            configManager.isUsingBooster2 = true;
        }

        UIManager.instance.PlaySoundClick();
        // The rest of the flow runs as a coroutine so the transition can wait between steps.
        StartCoroutine(StartShowVS());
    }

    /// <summary>
    /// Runs the versus sequence over about 1.3 seconds of waits: the panels slide off, then the
    /// hero slides in, then the enemies appear, and then the VS text, tips and loader start. Each
    /// wait of at least 0.5 s lets the 0.3 to 0.5 s tweens before it finish.
    /// </summary>
    private IEnumerator StartShowVS()
    {
        UIManager.instance.formTab.Close();
        img_bg.overrideSprite = spr_bg;
        // Turning off raycasts on the form makes it ignore further clicks while the transition and
        // load run.
        cgForm.blocksRaycasts = false;
        obj_FrameHero.GetComponent<RectTransform>().DOAnchorPosX(-1275, 0.5f).SetEase(Ease.Linear);
        obj_frameBoss.GetComponent<RectTransform>().DOAnchorPosX(1315, 0.5f).SetEase(Ease.Linear);
        obj_FrameBig.GetComponent<RectTransform>().DOAnchorPosY(-707, 0.3f).SetEase(Ease.Linear);
        btnPlay.GetComponent<RectTransform>().DOAnchorPosY(-68, 0.5f).SetEase(Ease.Linear);
        btnSale.GetComponent<RectTransform>().DOAnchorPosY(-86, 0.5f).SetEase(Ease.Linear);
        btnDoubleReward.GetComponent<RectTransform>().DOAnchorPosY(-68, 0.5f).SetEase(Ease.Linear);
        // This pause matches the 0.5 s slide-out tweens above before the hero enters.
        yield return new WaitForSeconds(.5f);
        if (ConfigManager.instance.IndexHero == 1)
        {
            obj_Heroes[0].SetActive(true);
            obj_Heroes[0].GetComponent<RectTransform>().DOAnchorPosX(-405, 0.5f).SetEase(Ease.Linear);
            obj_Heroes[1].SetActive(false);
        }
        else if (ConfigManager.instance.IndexHero == 2)
        {
            obj_Heroes[0].SetActive(false);
            obj_Heroes[1].SetActive(true);
            obj_Heroes[1].GetComponent<RectTransform>().DOAnchorPosX(-377, 0.5f).SetEase(Ease.Linear);
        }

        yield return new WaitForSeconds(.5f);
        // This enables the Image components of the game objects that RenderItem already activated,
        // using the same layout chosen by enemy count.
        if (countBoss == 1)
        {
            lstImgSetEnemy[0].enabled = true;
        }
        else if (countBoss == 2)
        {
            lstImgEnemy2[0].enabled = true;
            lstImgEnemy2[1].enabled = true;
        }
        else if (countBoss == 3)
        {
            lstImgSetEnemy[0].enabled = true;
            lstImgSetEnemy[1].enabled = true;
            lstImgSetEnemy[2].enabled = true;
        }
        else if (countBoss == 4)
        {
            lstImgEnemy4[0].enabled = true;
            lstImgEnemy4[1].enabled = true;
            lstImgEnemy4[2].enabled = true;
            lstImgEnemy4[3].enabled = true;
        }

        yield return new WaitForSeconds(.3f);
        txt_Vs.gameObject.SetActive(true);
        txt_Vs.Play("anim_imageScaleSelf");
        SoundManager.PlaySound(audioSource);
        txt_Tips.gameObject.SetActive(true);
        StartCoroutine(RandomTips());
        obj_loading.SetActive(true);
        // LevelSelected is zero-based, so level 5 is stored as 4. It is set before the scene load
        // starts.
        configManager.LevelSelected = levelCurrent - 1;
        StartCoroutine(loadAsync("GamePlay"));
    }

    /// <summary>
    /// Loads the tips XML and picks the attribute for the system language. It then shows up to ten
    /// random tips, one every 5 seconds, so about 50 seconds at most. The loop stops early when the
    /// check on gameObject fails.
    /// </summary>
    IEnumerator RandomTips()
    {
        readXml = new ReadXML("Xml/tiplocation", -1);
        // Languages not listed here get the English tips.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            idLanguage = 0;
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            idLanguage = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            idLanguage = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            idLanguage = 3;
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            idLanguage = 4;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            idLanguage = 5;
        }
        else
        {
            idLanguage = 1;
        }

        int i = 0;
        string strTips = string.Empty;
        while (i < 10)
        {
            if (gameObject != null)
            {
                // Random.Range with int arguments excludes the upper bound, so j is a tip id from
                // 1 to 13.
                int j = Random.Range(1, 14);
                switch (idLanguage)
                {
                    case 0:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textV"].Value;
                        break;
                    case 1:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textE"].Value;
                        break;
                    case 2:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textT"].Value;
                        break;
                    case 3:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textB"].Value;
                        break;
                    case 4:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textP"].Value;
                        break;
                    case 5:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textD"].Value;
                        break;
                    default:
                        strTips = readXml.getDataByValue("id", j.ToString()).Attributes["textE"].Value;
                        break;
                }

                // Each tip replaces the previous one in the same label.
                txt_Tips.text = "Tips: " + strTips;
            }
            else
                break;

            yield return new WaitForSeconds(5f);
        }
    }

    /// <summary>
    /// Waits 2 seconds so the versus screen stays visible, then loads the scene and mirrors its
    /// progress on the bar and label until the operation is done.
    /// </summary>
    IEnumerator loadAsync(string levelName)
    {
        yield return new WaitForSeconds(2f);
        img_Run.fillAmount = 0f;
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
        float progress = 0f;
        while (!operation.isDone)
        {
            // Unity's async load reports progress up to 0.9 before activation, so it is rescaled
            // and clamped. For example, 0.45 becomes 0.5, which shows "50%" with a half-filled
            // bar.
            progress = Mathf.Clamp01(operation.progress / 0.9f);
            txt_Percent.text = string.Empty + (int) (progress * 100f) + "%";
            img_Run.fillAmount = progress;
            // Yielding a bool resumes the coroutine on the next frame, so the display updates once
            // per frame.
            yield return operation.isDone;
        }
    }

    public void WatchVideoToX2Reward()
    {
        // Requests a rewarded video through CC_Interface. Open later reads
        // configManager.isDoubleRewarded to decide what to show.
        CC_Interface.Current.ShowVideoAd(12);
    }

    /// <summary>
    /// Fills the popup from level data. lstId must hold at least countEnemy entries, each a valid
    /// index into lstSprs. Reward amounts and percentages are written into configManager, and the
    /// two reward strings are kept in rewardBonus and rewardPercent.
    /// </summary>
    public void RenderItem(int countEnemy, List<int> lstId, int _rewardCoin, string _rewardBonus, string _rewardPercent,
        int firstBonus)
    {
        countBoss = countEnemy;
        // The first countEnemy boss frames get the "on" sprite and show child 0 with the enemy
        // portrait. The remaining frames get the "off" sprite and show child 1.
        for (int i = 0; i < lst_frames_Boss.Length; i++)
        {
            if (i < countEnemy)
            {
                lst_frames_Boss[i].GetComponent<Image>().overrideSprite = lst_Sprframe_Lv_Boss_On[i];
                lst_frames_Boss[i].transform.GetChild(0).gameObject.SetActive(true);
                lst_frames_Boss[i].transform.GetChild(1).gameObject.SetActive(false);
                lst_frames_Boss[i].transform.GetChild(0).GetComponent<Image>().overrideSprite = lstSprs[lstId[i]];
            }
            else
            {
                lst_frames_Boss[i].GetComponent<Image>().overrideSprite = lst_Sprframe_Lv_Boss_Off[i];
                lst_frames_Boss[i].transform.GetChild(0).gameObject.SetActive(false);
                lst_frames_Boss[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        // The two- and three-enemy layouts take ids in reverse order, so with three enemies slot 0
        // shows lstId[2]. The one- and four-enemy layouts keep the list order.
        if (countEnemy == 1)
        {
            lstImgSetEnemy[0].gameObject.SetActive(true);
            lstImgSetEnemy[0].overrideSprite = lstSprs[lstId[0]];
        }
        else if (countEnemy == 2)
        {
            lstImgEnemy2[0].gameObject.SetActive(true);
            lstImgEnemy2[1].gameObject.SetActive(true);
            lstImgEnemy2[0].overrideSprite = lstSprs[lstId[1]];
            lstImgEnemy2[1].overrideSprite = lstSprs[lstId[0]];
        }
        else if (countEnemy == 3)
        {
            lstImgSetEnemy[0].gameObject.SetActive(true);
            lstImgSetEnemy[1].gameObject.SetActive(true);
            lstImgSetEnemy[2].gameObject.SetActive(true);
            lstImgSetEnemy[0].overrideSprite = lstSprs[lstId[2]];
            lstImgSetEnemy[1].overrideSprite = lstSprs[lstId[1]];
            lstImgSetEnemy[2].overrideSprite = lstSprs[lstId[0]];
        }
        else if (countEnemy == 4)
        {
            lstImgEnemy4[0].gameObject.SetActive(true);
            lstImgEnemy4[1].gameObject.SetActive(true);
            lstImgEnemy4[2].gameObject.SetActive(true);
            lstImgEnemy4[3].gameObject.SetActive(true);
            lstImgEnemy4[0].overrideSprite = lstSprs[lstId[0]];
            lstImgEnemy4[1].overrideSprite = lstSprs[lstId[1]];
            lstImgEnemy4[2].overrideSprite = lstSprs[lstId[2]];
            lstImgEnemy4[3].overrideSprite = lstSprs[lstId[3]];
        }

        // LvChar is shown plus one, which puts it on the same scale as the recommended tier it is
        // compared against below.
        txt_YourSSj.text = "Your Hero: G-SSJ " + (configManager.LvChar + 1);
        CheckRecommendPower(levelCurrent - 1);
        txt_RecommendSSJ.text = "Recomended: G-SSJ " + index_SSJRecommend;
        // A tier below the recommendation turns the text red and shows the "need more damage"
        // arrow.
        if (configManager.LvChar + 1 < index_SSJRecommend)
        {
            img_YourSSj.overrideSprite = lst_sprYourHeroes[0];
            txt_YourSSj.color = Color.red;
            img_Arrow_NeedMoreDmg.gameObject.SetActive(true);
        }
        else
        {
            img_YourSSj.overrideSprite = lst_sprYourHeroes[1];
            txt_YourSSj.color = Color.green;
            img_Arrow_NeedMoreDmg.gameObject.SetActive(false);
        }

        // Base coins per enemy are a random 180 to 199, scaled by 10% per level. At level 11
        // (index 10) the factor is 2, giving 360 to 398.
        int rewardCoinPerEnemy =
            (int) (Random.Range(180, 200) *
                   (1 + (levelCurrent - 1) * 0.1f));
        // A level at or below LevelMax has been reached before, so it pays less: fifty coins fewer
        // for each level of distance, capped at 150. With LevelMax 10 and level 9 (index 8),
        // levelsBelowMax is 2 and 100 coins are taken off.
        if (configManager.LevelMax >= levelCurrent - 1)
        {
            int levelsBelowMax = configManager.LevelMax - (levelCurrent - 1);
            rewardCoinPerEnemy = levelsBelowMax < 3 ? rewardCoinPerEnemy - levelsBelowMax * 50 : rewardCoinPerEnemy - 150;
        }

        // The total is per-enemy coins times the enemy count. For example, 300 coins times 3
        // enemies gives 900.
        configManager.rewardCoin = rewardCoinPerEnemy * countBoss;
        rewardBonus = _rewardBonus;
        // Parsing stops at the first missing or non-numeric part, and the exception is swallowed.
        // Fields parsed before that point are updated, while the rest keep whatever configManager
        // already held.
        string[] strBonus = rewardBonus.Split('-');
        try
        {
            configManager.rewardGem = int.Parse(strBonus[0]);
            configManager.rewardBooster1 = int.Parse(strBonus[1]);
            configManager.rewardBooster2 = int.Parse(strBonus[2]);
            configManager.rewardCapsule1 = int.Parse(strBonus[3]);
            configManager.rewardCapsule2 = int.Parse(strBonus[4]);
        }
        catch (System.Exception)
        {
        }

        // The key combines hero index and zero-based level, and an unset key reads as 0. So the
        // gift is shown until something stores a nonzero value under that key.
        if ((PlayerPrefs.GetInt("firstMatchBonus_" + configManager.IndexHero + "_" + "level_" + (levelCurrent - 1),
                0)) == 0)
        {
            img_GiftFirstBonus.gameObject.SetActive(true);
            // A firstBonus above 19 uses sprite index 0, and 19 or less uses index 1. For example,
            // 20 takes index 0 and 15 takes index 1.
            img_GiftFirstBonus.overrideSprite =
                firstBonus > 19 ? lst_SprCoinOrGem[0] : lst_SprCoinOrGem[1];
            img_GiftFirstBonus.transform.GetChild(0).GetComponent<Text>().text = "+" + firstBonus;
        }
        else
        {
            img_GiftFirstBonus.gameObject.SetActive(false);
        }

        rewardPercent = _rewardPercent;
        // The gem and booster chances are zeroed when this level and hero have their claimed flag
        // set to 1. The capsule and "nothing" chances are always taken from the string. A short or
        // bad string stops parsing partway, just as with rewardBonus.
        string[] strPercent = rewardPercent.Split('-');
        try
        {
            if (PlayerPrefs.GetInt("claimed_reward_gem" + (levelCurrent - 1) + "_" + "idHero_" + configManager.IndexHero,
                    0) != 1)
            {
                configManager.percent_RwGem = int.Parse(strPercent[0]);
            }
            else
            {
                configManager.percent_RwGem = 0;
            }

            if (PlayerPrefs.GetInt(
                    "claimed_reward_booster1" + (levelCurrent - 1) + "_" + "idHero_" + configManager.IndexHero, 0) !=
                1)
            {
                configManager.percent_RwBooster1 = int.Parse(strPercent[1]);
            }
            else
            {
                configManager.percent_RwBooster1 = 0;
            }

            if (PlayerPrefs.GetInt(
                    "claimed_reward_booster2" + (levelCurrent - 1) + "_" + "idHero_" + configManager.IndexHero, 0) !=
                1)
            {
                configManager.percent_RwBooster2 = int.Parse(strPercent[2]);
            }
            else
            {
                configManager.percent_RwBooster2 = 0;
            }

            configManager.percent_RwCapsule1 = int.Parse(strPercent[3]);

            configManager.percent_RwCapsule2 = int.Parse(strPercent[4]);

            configManager.percent_RwNotthing = int.Parse(strPercent[5]);
        }
        catch (System.Exception)
        {
        }

        // The coin line is always written. Other icons are switched on only for positive amounts
        // and are never switched off here, which is why Close hides them.
        lstImgReward[0].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardCoin;
        if (configManager.rewardGem > 0)
        {
            lstImgReward[1].gameObject.SetActive(true);
            lstImgReward[1].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardGem;
        }

        if (configManager.rewardBooster1 > 0)
        {
            lstImgReward[2].gameObject.SetActive(true);
            lstImgReward[2].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardBooster1;
        }

        if (configManager.rewardBooster2 > 0)
        {
            lstImgReward[3].gameObject.SetActive(true);
            lstImgReward[3].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardBooster2;
        }

        if (configManager.rewardCapsule1 > 0)
        {
            lstImgReward[4].gameObject.SetActive(true);
            lstImgReward[4].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardCapsule1;
        }

        if (configManager.rewardCapsule2 > 0)
        {
            lstImgReward[5].gameObject.SetActive(true);
            lstImgReward[5].transform.GetChild(0).GetComponent<Text>().text = "+" + configManager.rewardCapsule2;
        }

        // These show the local booster counters, which SelectBooster then adjusts.
        txt_IndexBooster1.text = string.Empty + numberOfBooster1;
        txt_IndexBooster2.text = string.Empty + numberOfBooster2;
    }

    /// <summary>
    /// Toggles booster 1 or 2. Checking one takes a unit from the local count, and unchecking
    /// returns it. With a count of zero, checking opens the booster guide form with that booster's
    /// id and leaves the toggle unchecked. Ids other than 1 and 2 do nothing.
    /// </summary>
    public void SelectBooster(int id)
    {
        if (id == 1)
        {
            if (IsCheckBooster1 == false)
            {
                if (numberOfBooster1 > 0)
                {
                    numberOfBooster1 -= 1;
                    txt_IndexBooster1.text = string.Empty + numberOfBooster1;
                    IsCheckBooster1 = true;
                }
                else
                {
                    UIManager.instance.formGuideBooster.idBooster = 1;
                    UIManager.instance.formGuideBooster.Open();
                }
            }
            else
            {
                numberOfBooster1 += 1;
                IsCheckBooster1 = false;
            }

            txt_IndexBooster1.text = string.Empty + numberOfBooster1;
        }
        else if (id == 2)
        {
            if (IsCheckBooster2 == false)
            {
                if (numberOfBooster2 > 0)
                {
                    numberOfBooster2 -= 1;
                    txt_IndexBooster2.text = string.Empty + numberOfBooster2;
                    IsCheckBooster2 = true;
                }
                else
                {
                    UIManager.instance.formGuideBooster.idBooster = 2;
                    UIManager.instance.formGuideBooster.Open();
                }
            }
            else
            {
                numberOfBooster2 += 1;
                IsCheckBooster2 = false;
            }

            txt_IndexBooster2.text = string.Empty + numberOfBooster2;
        }
    }

    /// <summary>
    /// Resets enemy images so the next RenderItem starts with no layout visible.
    /// </summary>
    public void FinishingClose()
    {
        // Close sets this to false before the base close runs. Only images currently active in the
        // hierarchy are switched off.
        isOpened = false;
        foreach (Image img in lstImgSetEnemy)
        {
            if (img.gameObject.activeInHierarchy)
            {
                img.gameObject.SetActive(false);
            }
        }

        foreach (Image img in lstImgEnemy2)
        {
            if (img.gameObject.activeInHierarchy)
            {
                img.gameObject.SetActive(false);
            }
        }

        foreach (Image img in lstImgEnemy4)
        {
            if (img.gameObject.activeInHierarchy)
            {
                img.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Delegates to the overridden Close, so enemy images, the x2 text and the optional reward
    /// icons are reset as well.
    /// </summary>
    public void ClosePopup()
    {
        Close();
    }

    /// <summary>
    /// Maps a zero-based level to a recommended tier from 2 to 20, one tier for every four levels.
    /// Hero 1 starts tier 3 at level 5 and hero 2 starts it at level 4. For any other hero the
    /// previous value is left unchanged.
    /// </summary>
    public void CheckRecommendPower(int level)
    {
        // As an example, zero-based level 10 maps to tier 4 for hero 1 (band 9 to 12) and also for
        // hero 2 (band 8 to 11). Negative levels fall in the first band and get tier 2.
        if (configManager.IndexHero == 1)
        {
            if (level < 5)
            {
                index_SSJRecommend = 2;
            }
            else if (level >= 5 && level < 9)
            {
                index_SSJRecommend = 3;
            }
            else if (level >= 9 && level < 13)
            {
                index_SSJRecommend = 4;
            }
            else if (level >= 13 && level < 17)
            {
                index_SSJRecommend = 5;
            }
            else if (level >= 17 && level < 21)
            {
                index_SSJRecommend = 6;
            }
            else if (level >= 21 && level < 25)
            {
                index_SSJRecommend = 7;
            }
            else if (level >= 25 && level < 29)
            {
                index_SSJRecommend = 8;
            }
            else if (level >= 29 && level < 33)
            {
                index_SSJRecommend = 9;
            }
            else if (level >= 33 && level < 37)
            {
                index_SSJRecommend = 10;
            }
            else if (level >= 37 && level < 41)
            {
                index_SSJRecommend = 11;
            }
            else if (level >= 41 && level < 45)
            {
                index_SSJRecommend = 12;
            }
            else if (level >= 45 && level < 49)
            {
                index_SSJRecommend = 13;
            }
            else if (level >= 49 && level < 53)
            {
                index_SSJRecommend = 14;
            }
            else if (level >= 53 && level < 57)
            {
                index_SSJRecommend = 15;
            }
            else if (level >= 57 && level < 61)
            {
                index_SSJRecommend = 16;
            }
            else if (level >= 61 && level < 65)
            {
                index_SSJRecommend = 17;
            }
            else if (level >= 65 && level < 69)
            {
                index_SSJRecommend = 18;
            }
            else if (level >= 69 && level < 73)
            {
                index_SSJRecommend = 19;
            }
            else if (level >= 73)
            {
                // From index 73 onward hero 1 stays at the cap of 20.
                index_SSJRecommend = 20;
            }
        }
        else if (configManager.IndexHero == 2)
        {
            // Hero 2's bands start one level earlier than hero 1's, so each tier begins at 4k
            // rather than 4k+1.
            if (level < 4)
            {
                index_SSJRecommend = 2;
            }
            else if (level >= 4 && level < 8)
            {
                index_SSJRecommend = 3;
            }
            else if (level >= 8 && level < 12)
            {
                index_SSJRecommend = 4;
            }
            else if (level >= 12 && level < 16)
            {
                index_SSJRecommend = 5;
            }
            else if (level >= 16 && level < 20)
            {
                index_SSJRecommend = 6;
            }
            else if (level >= 20 && level < 24)
            {
                index_SSJRecommend = 7;
            }
            else if (level >= 24 && level < 28)
            {
                index_SSJRecommend = 8;
            }
            else if (level >= 28 && level < 32)
            {
                index_SSJRecommend = 9;
            }
            else if (level >= 32 && level < 36)
            {
                index_SSJRecommend = 10;
            }
            else if (level >= 36 && level < 40)
            {
                index_SSJRecommend = 11;
            }
            else if (level >= 40 && level < 44)
            {
                index_SSJRecommend = 12;
            }
            else if (level >= 44 && level < 48)
            {
                index_SSJRecommend = 13;
            }
            else if (level >= 48 && level < 52)
            {
                index_SSJRecommend = 14;
            }
            else if (level >= 52 && level < 56)
            {
                index_SSJRecommend = 15;
            }
            else if (level >= 56 && level < 60)
            {
                index_SSJRecommend = 16;
            }
            else if (level >= 60 && level < 64)
            {
                index_SSJRecommend = 17;
            }
            else if (level >= 64 && level < 68)
            {
                index_SSJRecommend = 18;
            }
            else if (level >= 68 && level < 72)
            {
                index_SSJRecommend = 19;
            }
            else if (level >= 72)
            {
                // From index 72 onward hero 2 stays at the cap of 20.
                index_SSJRecommend = 20;
            }
        }
    }
}
