/*
 * Shows the story-mode level map for the current hero and opens the level popup for a chosen
 * level. Open parses the level JSON and restores three values from PlayerPrefs: the current and
 * previous level for each chapter and the highest unlocked level for each hero. ShowMapPlay then
 * unlocks buttons and picks the starting page. It also picks the button list, marker and effect
 * that IEDeLayShowPopup and Close use later. LoadDataBossLevel reads the parsed JSON, so
 * LoadDataLevel must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Core.Model;
using DG.Tweening;
using DragonWarrior2.LevelManager;
using UnityEngine.UI.Extensions;

public class FormStoryPlay : FormBase
{
    public Sprite[] lstSpr;
    public Sprite[] lstSprVegeta;
    public int _levelCurrent;
    public int _chapterCurrent;
    public PopupLevel popupLevel;
    public PopupRemoveDown popupRemoveDown;
    ButtonLevel[] lstbtn;
    public ButtonLevel[] lstBtnLevel;
    public ButtonLevel[] lstBtnLevelVegeta;
    public GameObject[] lstCats;
    public GameObject[] lstEffected;
    GameObject cat;
    GameObject effSelected;
    public RectTransform eff_Selected;
    public GameObject topObj;
    public HorizontalScrollSnap scroll_Goku;
    public HorizontalScrollSnap scroll_vegeta;
    HorizontalScrollSnap scrollSnap;
    /// <summary>
    /// Boss data for the last level accepted by LoadDataBossLevel; replaced on each accepted call.
    /// </summary>
    Level lvDataBoss = new Level();
    [SerializeField]
    int indexPage;
    int countEnemyInLevel;
    public int levelSelected;
    /// <summary>
    /// Every assignment is written straight to PlayerPrefs under the chapterCurrent key.
    /// </summary>
    public int chapterCurrent
    {
        get { return _chapterCurrent; }
        set
        {
            _chapterCurrent = value;
            PlayerPrefs.SetInt(UIConstant.GlobalData.chapterCurrent, _chapterCurrent);
        }
    }
    public int _levelmax;
    /// <summary>
    /// Highest unlocked level index for the current hero, counted from 0. The setter saves it under
    /// "levelmax" plus configManager.IndexHero, so configManager must be assigned before any
    /// assignment. Open reads this key and assigns the value back, which rewrites the same number.
    /// </summary>
    public int LevelMax
    {
        get { return _levelmax; }
        set
        {
            _levelmax = value;
            PlayerPrefs.SetInt("levelmax" + configManager.IndexHero, _levelmax);
        }
    }
    public int levelCurrent
    {
        get { return _levelCurrent; }
        set
        {
            _levelCurrent = value;
        }
    }
    public JsonData jsonvalue;
    ConfigManager configManager;
    string jsonString = string.Empty;
    
    LevelFactory levelFactory = new LevelFactory();

    void Awake()
    {
        base.Awake();
    }
    protected override void Start()
    {
        // Open repeats this lookup, so the form works whether Open or Start runs first.
        if (configManager == null)
        {
            configManager = ConfigManager.instance;
        }
        base.Start();
    }
    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }

    public void BackHome()
    {
        UIManager.instance.PlaySoundClick();
        if (cgForm.alpha == 1)
        {
            UIManager.instance.formHome.currentTabIndex = 1;
            UIManager.instance.formHome._selectedTabIndex = 0;
            configManager.SetMapMenu(0);
            UIManager.instance.formHome.Open();
            Close();
        }
    }
    public void BackHeroes()
    {
        UIManager.instance.PlaySoundClick();
        if (cgForm.alpha == 1 && popupLevel.isOpened)
        {
            UIManager.instance.formHome.currentTabIndex = 3;
            UIManager.instance.formHome._selectedTabIndex = 1;
            UIManager.instance.OpenFormShopHeroes();
            Close();
        }
    }
    public void BackShop()
    {
        if (cgForm.alpha == 1 && popupLevel.isOpened)
        {
            popupLevel.Close();
            Close();
            UIManager.instance.formcoins.indexOpenTab = 0;
            UIManager.instance.OpenShopCoins();
        }
    }
    public override void Open()
    {
        base.Open();
        LoadDataLevel();
        if (configManager == null)
        {
            configManager = ConfigManager.instance;
        }
        // Current and previous level are keyed per chapter by appending ChapterCurrent; both
        // default to 0 when nothing was saved.
        configManager.LevelCurrent = PlayerPrefs.GetInt(UIConstant.GlobalData.levelCurrent + configManager.ChapterCurrent, 0);
        configManager.LevelPre = PlayerPrefs.GetInt(UIConstant.GlobalData.levelPre + configManager.ChapterCurrent, 0);
        // LevelMax must be set before ShowMapPlay, which indexes the button arrays with it.
        LevelMax = PlayerPrefs.GetInt("levelmax" + configManager.IndexHero, 0);

        ShowMapPlay();
    }

    public void ShowMapPlay()
    {
        // Index 1 uses scroll_Goku and index 2 uses scroll_vegeta; each branch also sets cat,
        // effSelected and lstbtn for later use.
        switch (configManager.IndexHero)
        {
            case 1:
                scroll_Goku.gameObject.SetActive(true);
                scroll_vegeta.gameObject.SetActive(false);
                scrollSnap = scroll_Goku;
                cat = lstCats[0];
                lstbtn = lstBtnLevel;
                effSelected = lstEffected[0];
                for (int i = 0; i < lstBtnLevel.Length; i++)
                {
                    // Buttons up to and including LevelMax unlock: with LevelMax 3, buttons 0 to 3
                    // get lstSpr[1] and open, the rest close. LevelMax must be below the array
                    // length for the lines after the loop.
                    if (i <= LevelMax)
                    {
                        lstBtnLevel[i].imgBtn.overrideSprite = lstSpr[1];
                        lstBtnLevel[i].Open();
                    }
                    else
                    {
                        lstBtnLevel[i].Close();
                    }
                }
                // The selection effect is reparented onto the highest unlocked button, and zeroing
                // localPosition afterwards centres it on that button whatever anchoredPosition
                // held.
                RectTransform rec = lstBtnLevel[LevelMax].transform.GetComponent<RectTransform>();
                eff_Selected.anchoredPosition = new Vector3(rec.position.x, rec.position.y, 0);
                eff_Selected.transform.parent = lstBtnLevel[LevelMax].transform;
                eff_Selected.transform.localPosition = new Vector3(0, 0, 0);

                break;
            case 2:
                scroll_Goku.gameObject.SetActive(false);
                scroll_vegeta.gameObject.SetActive(true);
                scrollSnap = scroll_vegeta;
                lstbtn = lstBtnLevelVegeta;
                cat = lstCats[1];
                effSelected = lstEffected[1];
                for (int i = 0; i < lstBtnLevelVegeta.Length; i++)
                {
                    if (i <= LevelMax)
                    {
                        lstBtnLevelVegeta[i].imgBtn.overrideSprite = lstSpr[1];
                        lstBtnLevelVegeta[i].Open();
                    }
                    else
                    {
                        lstBtnLevelVegeta[i].Close();
                    }
                }
                RectTransform rec2 = lstBtnLevelVegeta[LevelMax].transform.GetComponent<RectTransform>();
                eff_Selected.anchoredPosition = new Vector3(rec2.position.x, rec2.position.y, 0);
                eff_Selected.transform.parent = lstBtnLevelVegeta[LevelMax].transform;
                eff_Selected.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
        // Page 0 holds indexes 0 to 10 and each later page 11 more. LevelMax 25 lies in 22 to 32
        // and gives page 2; anything above 87 gives page 8.
        if (LevelMax <= 10)
        {
            scrollSnap.StartingScreen = 0;
        }
        else if (LevelMax > 10 && LevelMax <= 21)
        {
            scrollSnap.StartingScreen = 1;
        }
        else if (LevelMax > 21 && LevelMax <= 32)
        {
            scrollSnap.StartingScreen = 2;
        }
        else if (LevelMax > 32 && LevelMax <= 43)
        { scrollSnap.StartingScreen = 3; }
        else if (LevelMax > 43 && LevelMax <= 54)
        {
            scrollSnap.StartingScreen = 4;
        }
        else if (LevelMax > 54 && LevelMax <= 65)
        {
            scrollSnap.StartingScreen = 5;
        }
        else if (LevelMax > 65 && LevelMax <= 76)
        {
            scrollSnap.StartingScreen = 6;
        }
        else if (LevelMax > 76 && LevelMax <= 87)
        {
            scrollSnap.StartingScreen = 7;
        }
        else
        { scrollSnap.StartingScreen = 8; }
        indexPage = 0;
        configManager.LevelSelected = LevelMax;
    }
    public override void Close()
    {
        // cat and effSelected stay null until ShowMapPlay has run once, hence the checks before
        // parking them at fixed positions.
        popupLevel.Close();
        if (cat != null)
        { cat.GetComponent<RectTransform>().anchoredPosition = new Vector2(-861f, -19); }
        if (effSelected != null)
        {
            effSelected.GetComponent<RectTransform>().anchoredPosition = new Vector2(-880f, 8);
        }
        base.Close();
    }
    /// <summary>
    /// Moves the marker from the previous level to the current one, then opens that level's popup.
    /// Uses cat, effSelected and lstbtn, so ShowMapPlay must have run, and LevelCurrent and
    /// LevelPre must index into lstbtn.
    /// </summary>
    IEnumerator IEDeLayShowPopup()
    {
        yield return new WaitForSeconds(1f);
        effSelected.SetActive(true);
        effSelected.GetComponent<RectTransform>().anchoredPosition = lstbtn[configManager.LevelCurrent].GetComponent<RectTransform>().anchoredPosition;
        Vector2 posPre = lstbtn[configManager.LevelPre].GetComponent<RectTransform>().anchoredPosition;
        RectTransform recCat = cat.GetComponent<RectTransform>();
        recCat.anchoredPosition = new Vector2(posPre.x, posPre.y + 40);
        cat.gameObject.SetActive(true);
        Vector2 posLevel = lstbtn[configManager.LevelCurrent].GetComponent<RectTransform>().anchoredPosition;
        // A negative x scale mirrors the marker when moving forward or staying; only a step back
        // to a lower level leaves it unmirrored.
        recCat.transform.localScale = (configManager.LevelCurrent >= configManager.LevelPre) ? new Vector3(-0.4f, 0.4f, 0.4f) : new Vector3(0.4f, 0.4f, 0.4f);
        if (configManager.LevelCurrent != configManager.LevelPre)
        {
            // One hop of power 5 over one second to 40 units above the current button; skipped
            // when both levels match.
            recCat.DOJumpAnchorPos(new Vector2(posLevel.x, posLevel.y + 40), 5, 1, 1);
        }

        if (configManager.LevelCurrent >= configManager.LevelPre)
        {
            SoundOnMenu.Instance.PlaySound(SoundOnMenu.Instance.lstSoundUI[2]);
        }
        else
        {
            SoundOnMenu.Instance.PlaySound(SoundOnMenu.Instance.lstSoundUI[1]);
        }
        // The 2.5-second wait outlasts the 1-second jump before the popup opens.
        yield return new WaitForSeconds(2.5f);
        LoadDataBossLevel(configManager.LevelCurrent);
    }
    public void LoadDataLevel()
    {
        TextAsset bindata = Resources.Load("leveldata") as TextAsset;
        jsonString = bindata.ToString();
        jsonvalue = JsonMapper.ToObject(jsonString);

    }
    /// <summary>
    /// Acts only when lvSelect is no higher than ConfigManager.instance.LevelMax, a separate
    /// property from this form's LevelMax; otherwise only the click sound plays.
    /// </summary>
    public void LoadDataBossLevel(int lvSelect)
    {
        UIManager.instance.PlaySoundClick();
        if (lvSelect <= ConfigManager.instance.LevelMax)
        {
            lvDataBoss = levelFactory.LoadDataBoss(jsonvalue, lvSelect, configManager.ChapterCurrent);
            popupLevel.numberOfBooster1 = configManager.AmountOfBooster1;
            popupLevel.numberOfBooster2 = configManager.AmountOfBooster2;
            // The popup is opened before its items are rendered and gets levelCurrent as lvSelect
            // plus one, so index 0 becomes 1.
            popupLevel.Open();
            if (lvSelect <= ConfigManager.instance.LevelMax)
            { levelSelected = lvSelect; }
            popupLevel.levelCurrent = lvSelect + 1;
            popupLevel.RenderItem(lvDataBoss.countEnemyInLevel, lvDataBoss.lstidEnemy, lvDataBoss.RewardCoin, lvDataBoss.RewardBonus, lvDataBoss.RewardPercent, lvDataBoss.FirstBonus);
        }
    }
}
