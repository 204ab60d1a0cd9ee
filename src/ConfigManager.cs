/*
 * Holds the player's saved game state in one singleton that survives scene loads: currency,
 * per-chapter level progress, match counters, boosters, capsules, IAP pack flags, VIP and the
 * selected hero. Each property setter writes its value to PlayerPrefs, or to DataManager for hero
 * data, as soon as it is assigned. Start reads every value back and reassigns it through those
 * setters, seeding defaults on the first run. The purchase and rewarded-video callbacks change
 * these properties and open popups, using the menu forms when UIManager.instance exists and the
 * GameManager's in-game forms otherwise. Several storage keys include the current chapter, level
 * or hero, so those values must be set before the keys are built.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Other code reaches this through the static instance set in Awake, and only the first copy
/// survives a scene load.
/// </summary>
public class ConfigManager : MonoBehaviour
{
	public static ConfigManager instance;

	[Header("VALUE SHOP IN GAME")]
	[Space(10)]
	public int _gold;
	public int gem;
	public int _beans;

	/// <summary>
	/// LevelMax is stored per hero under "levelmax" + IndexHero, so hero 1 saves to "levelmax1".
	/// Set IndexHero first, or the value goes under the previous hero's key.
	/// </summary>
	public int _levelmax;
	public int LevelMax {
		get { return _levelmax; }
		set {
			_levelmax = value;
			PlayerPrefs.SetInt("levelmax" + IndexHero, _levelmax);
		}
	}

	[Header("LEVEL MANAGER")]
	[Space(10)]

	public int _levelCurrent;
	public int _levelSelected;
	public int _levelPre;

	public int _chapterCurrent;
	public int _indexOpenMenu;

	[Header("PACK IAP MANAGER")]
	[Space(10)]

	public int opened_Pack1;
	/// <summary>
	/// The three opened-pack flags each persist under their own UIConstant key. Start reloads them
	/// with a default of 0.
	/// </summary>
	public int OpenedPack1 {
		get { return opened_Pack1; }
		set {
			opened_Pack1 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.opened_pack1, opened_Pack1);
		}
	}

	public int opened_Pack2;
	public int OpenedPack2 {
		get { return opened_Pack2; }
		set {
			opened_Pack2 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.opened_pack2, opened_Pack2);
		}
	}

	public int opened_Pack3;
	public int OpenedPack3 {
		get { return opened_Pack3; }
		set {
			opened_Pack3 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.opened_pack3, opened_Pack3);
		}
	}

	/// <summary>
	/// BoughtPack1 to BoughtPack3 are set to 1 by PurchaseSuccessPack for product ids 27, 28 and
	/// 29. They are stored under the first, great and ultra purchase keys.
	/// </summary>
	public int bought_Pack1;
	public int BoughtPack1 {
		get { return bought_Pack1; }
		set {
			bought_Pack1 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.first_purDone, bought_Pack1);
		}
	}

	public int bought_Pack2;
	public int BoughtPack2 {
		get { return bought_Pack2; }
		set {
			bought_Pack2 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.great_purDone, bought_Pack2);
		}
	}

	public int bought_Pack3;
	public int BoughtPack3 {
		get { return bought_Pack3; }
		set {
			bought_Pack3 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.ultra_purDone, bought_Pack3);
		}
	}

	/// <summary>
	/// These lose counters persist under the countLosePack keys. Start reads them without a
	/// default, so a missing key yields 0.
	/// </summary>
	public int count_MatchLoseShowPack1;
	public int CountMatchLoseShowPack1 {
		get { return count_MatchLoseShowPack1; }
		set {
			count_MatchLoseShowPack1 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.countLosePack1, count_MatchLoseShowPack1);
		}
	}

	public int count_MatchLoseShowPack2;
	public int CountMatchLoseShowPack2 {
		get { return count_MatchLoseShowPack2; }
		set {
			count_MatchLoseShowPack2 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.countLosePack2, count_MatchLoseShowPack2);
		}
	}

	public int count_MatchLoseShowPack3;
	public int CountMatchLoseShowPack3 {
		get { return count_MatchLoseShowPack3; }
		set {
			count_MatchLoseShowPack3 = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.countLosePack3, count_MatchLoseShowPack3);
		}
	}

	[Header("MATCH LOG")]
	[Space(10)]
	public int _countMatch;
	public int _countMatchWin;
	public int _countMatchLose;

	[Header("VIP")]
	[Space(10)]

	public int _vip;
	/// <summary>
	/// The setter also copies the value into MissionVIP.instance.VipCurrent. MissionVIP must
	/// therefore already exist whenever Vip is assigned, including in Start.
	/// </summary>
	public int Vip {
		get { return _vip; }
		set {
			_vip = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.key_VipCurrent, _vip);
			MissionVIP.instance.VipCurrent = _vip;
		}
	}

	[Header("REWARD IF WIN END GAME")]
	[Space(10)]

	public bool isDoubleRewarded;
	/// <summary>
	/// These reward fields and the percent fields below live in memory only, except percent_RwGem,
	/// which is saved through Percent_RwGem.
	/// </summary>
	public string rewardData;
	public string rewardPercent;
	public int rewardCoin;
	public int rewardGem;
	public int rewardBooster1;
	public int rewardBooster2;
	public int rewardCapsule1;
	public int rewardCapsule2;

	[Space(10)]

	public int percent_RwGem;
	public int percent_RwBooster1;
	public int percent_RwBooster2;
	public int percent_RwCapsule1;
	public int percent_RwCapsule2;
	public int percent_RwNotthing;

    [Header("MISSION LOG")]
    [Space(10)]
    public int freeRemovedown;

    /// <summary>
    /// The SpinWheelFree and SpinWheelVideo properties only set these fields and write nothing to
    /// PlayerPrefs.
    /// </summary>
    public int spinWheelFree;
    public int spinWheelVideo;
    public int checkMatchLose;

	[Header("BOOSTER ")]
	public int _amountOfBooster1;
	public int _amountOfBooster2;
	/// <summary>
	/// The isUsingBooster flags are plain fields with no storage.
	/// </summary>
	public bool isUsingBooster1;
	public bool isUsingBooster2;

	[Header("CAPSULES MANAGER")]
	[Space(10)]

	public int numberOfCapsule_1;
	public int numberOfCapsule_2;
	public int numberOfCapsule_3;
	public int numberOfCapsule_4;

	// Hero
	public int _indexHero;
	public int _lvChar;
	public int _unlockTransform;

    // Hack GOLD

    public int _isHack;


	/// <summary>
	/// The key is per chapter: in chapter 2 the value is saved under "level_selected_2".
	/// ChapterCurrent must be right before this is assigned.
	/// </summary>
	public int LevelSelected {
		get { return _levelSelected; }
		set {
			_levelSelected = value;
			PlayerPrefs.SetInt("level_selected_" + ChapterCurrent, _levelSelected);
		}
	}

	/// <summary>
	/// Saved under the levelCurrent key plus ChapterCurrent, so each chapter keeps its own current
	/// level.
	/// </summary>
	public int LevelCurrent {
		get { return _levelCurrent; }
		set {
			_levelCurrent = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.levelCurrent + ChapterCurrent, _levelCurrent);
		}
	}

	public int LevelPre {
		get { return _levelPre; }
		set {
			_levelPre = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.levelPre + ChapterCurrent, _levelPre);
		}
	}

	/// <summary>
	/// Changing the chapter does not reload the level fields. They keep the old chapter's values
	/// until they are reassigned from the new chapter's keys.
	/// </summary>
	public int ChapterCurrent {
		get { return _chapterCurrent; }
		set {
			_chapterCurrent = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.chapterCurrent, _chapterCurrent);
		}
	}

	/// <summary>
	/// The key includes the selected level, so with LevelSelected 4 the value goes to "rwGem_4_".
	/// </summary>
	public int Percent_RwGem {
		get { return percent_RwGem; }
		set {
			percent_RwGem = value;
			PlayerPrefs.SetInt("rwGem_" + LevelSelected + "_", percent_RwGem);
		}
	}

	public int AmountOfBooster1 {
		get { return _amountOfBooster1; }
		set {
			_amountOfBooster1 = value;
			PlayerPrefs.SetInt("amountOfBooster1", _amountOfBooster1);
		}
	}

	public int AmountOfBooster2 {
		get { return _amountOfBooster2; }
		set {
			_amountOfBooster2 = value;
			PlayerPrefs.SetInt("amountOfBooster2", _amountOfBooster2);
		}
	}

	public int CountMatch {
		get { return _countMatch; }
		set {
			_countMatch = value;
			PlayerPrefs.SetInt("countmatch", _countMatch);
		}
	}

	public int NumberOfCapsule_1 {
		get { return numberOfCapsule_1; }
		set {
			numberOfCapsule_1 = value;
			PlayerPrefs.SetInt("numberOfCapsule_1", numberOfCapsule_1);
		}
	}

	public int NumberOfCapsule_2 {
		get { return numberOfCapsule_2; }
		set {
			numberOfCapsule_2 = value;
			PlayerPrefs.SetInt("numberOfCapsule_2", numberOfCapsule_2);
		}
	}

	public int NumberOfCapsule_3 {
		get { return numberOfCapsule_3; }
		set {
			numberOfCapsule_3 = value;
			PlayerPrefs.SetInt("numberOfCapsule_3", numberOfCapsule_3);
		}
	}

	public int NumberOfCapsule_4 {
		get { return numberOfCapsule_4; }
		set {
			numberOfCapsule_4 = value;
			PlayerPrefs.SetInt("numberOfCapsule_4", numberOfCapsule_4);
		}
	}

	public int CountMatchWin {
		get { return _countMatchWin; }
		set {
			_countMatchWin = value;
			PlayerPrefs.SetInt("countmatchwin", _countMatchWin);
		}
	}

	public int CountMatchLose {
		get { return _countMatchLose; }
		set {
			_countMatchLose = value;
			PlayerPrefs.SetInt("countmatchlose", _countMatchLose);
		}
	}

	public int indexOpenMenu {
		get { return _indexOpenMenu; }
		set {
			_indexOpenMenu = value;
			PlayerPrefs.SetInt("indexOpenMenu", _indexOpenMenu);
		}
	}

	/// <summary>
	/// Besides saving, the setter refreshes the coin text in the menu tab bar. If no UIManager
	/// exists it refreshes the GameManager's tab bar instead, and if neither exists the value is
	/// only saved.
	/// </summary>
	public int Gold {
		get {
			return _gold;
		}
		set {
			_gold = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.key_gold, _gold);

			// Update GOLD LOI UI
			if (uiManager != null) {
				uiManager.formTab.GetCoins (uiManager.formTab.txt_coins);
			} else if (GameManager.instance != null) {
				GameManager.instance.formTabs.GetCoins (GameManager.instance.formTabs.txt_coins);
			}
		}
	}

	/// <summary>
	/// DataManager stores the chosen hero index under the idChar key. LvChar and UnlockTransform
	/// are saved per hero, so set this first.
	/// </summary>
	public int IndexHero {
		get {
			return _indexHero;
		} 
		set {
			_indexHero = value;
			DataManager.SetIndexHero (UIConstant.GlobalData.idChar, _indexHero);
		}
	}

	public int LvChar {
		get {
			return _lvChar;
		} 
		set {
			_lvChar = value;
			DataManager.SetLevelCharacter (IndexHero, _lvChar);
		}
	}

	public int UnlockTransform {
		get {
			return _unlockTransform;
		} 
		set {
			_unlockTransform = value;
			DataManager.SetUnlockTrans (IndexHero, _unlockTransform);
		}
	}

	/// <summary>
	/// Gem works like Gold, refreshing the gem text in whichever tab bar is present.
	/// </summary>
	public int Gem {
		get {
			return gem;
		}
		set {
			gem = value;
			PlayerPrefs.SetInt(UIConstant.GlobalData.key_gem, gem);

			// Update GEM LOI UI
			if (uiManager != null) {
				uiManager.formTab.GetGems (uiManager.formTab.txt_Gems);
			} else if (GameManager.instance != null) {
				GameManager.instance.formTabs.GetGems (GameManager.instance.formTabs.txt_Gems);
			}
		}
	}

	/// <summary>
	/// Beans is saved under "beans" and refreshes the bean text the same way.
	/// </summary>
	public int Beans {
		get {
			return _beans;
		}
		set {
			_beans = value;
			PlayerPrefs.SetInt("beans", _beans);

			// Update Beans LOI UI
			if (uiManager != null) {
				uiManager.formTab.GetBeans (uiManager.formTab.txt_beans);
			} else if (GameManager.instance != null) {
				GameManager.instance.formTabs.GetBeans (GameManager.instance.formTabs.txt_beans);
			}
		}
	}

    public int FreeRemovedown {
        get {
            return freeRemovedown;
        }
        set {
            freeRemovedown = value;
            PlayerPrefs.SetInt("freeRemoveDown", freeRemovedown);
        }
    }

    public int SpinWheelFree {
        get {
            return spinWheelFree;
        }
        set {
            spinWheelFree = value;
        }
    }

    public int SpinWheelVideo {
        get {
            return spinWheelVideo;
        }
        set {
            spinWheelVideo = value;
        }
    }

    /// <summary>
    /// Stored under the key "fine". Start sets it to 1 when the gold check below matches.
    /// </summary>
    public int IsHack {
        get {
            return _isHack;
        }
        set {
            _isHack = value;
            PlayerPrefs.SetInt("fine", _isHack);
        }
    }

	/// <summary>
	/// The first instance becomes the singleton and is kept across scenes. Any later copy destroys
	/// its whole GameObject, so only one set of values is live.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this);
		} else if (this != instance) {
			Destroy (gameObject);
		}
	}

	void Start(){
		// On the first run this parses the "datagame" text asset into jsonvale and gives the
		// player hero 1 at level 1 with unlock value 1. Later runs read the hero back from
		// DataManager. Either branch sets IndexHero before the "levelmax" key is built below.
		if(PlayerPrefs.GetInt("isFirstLoad", 0) == 0) {
			TextAsset mytxtData = Resources.Load ("datagame") as TextAsset;
			jsonvale = JsonMapper.ToObject (mytxtData.ToString ());
				
			SetDataChar(1,1,1);
			PlayerPrefs.SetInt("isFirstLoad", 1);
		} else {
			GetDataChar ();
		}
		// The lose counter is zeroed here, before CountMatchLose reads it below, so it starts from
		// 0 whenever LoadSceneManager.current is null at start-up.
		if (LoadSceneManager.current == null) {
			PlayerPrefs.SetInt ("countmatchlose", 0);
		}
		// Chapter is loaded first because the next three keys append ChapterCurrent.
		ChapterCurrent = PlayerPrefs.GetInt (UIConstant.GlobalData.chapterCurrent, 0);
		LevelCurrent = PlayerPrefs.GetInt (UIConstant.GlobalData.levelCurrent + ChapterCurrent, 0);
		LevelSelected = PlayerPrefs.GetInt ("level_selected_" + ChapterCurrent, 0);
		LevelPre = PlayerPrefs.GetInt (UIConstant.GlobalData.levelPre + ChapterCurrent, 0);
		LevelMax = PlayerPrefs.GetInt ("levelmax" + IndexHero, 0);
		// LevelMax is raised to at least LevelCurrent: a saved max of 3 with a current level of 5
		// becomes 5 and is saved for this hero.
		if (LevelCurrent > LevelMax) {
			LevelMax = LevelCurrent;
		}

		// Each reassignment below also writes the value back to PlayerPrefs through its setter.
		CountMatch = PlayerPrefs.GetInt ("countmatch", 0);
		CountMatchWin = PlayerPrefs.GetInt ("countmatchwin", 0);
		CountMatchLose = PlayerPrefs.GetInt ("countmatchlose", 0);

        // Check Hack Coin
        if (MissionVIP.instance.SpentDollar == 0 && Gold > 500000)
            IsHack = 1;

		// Capsules and boosters default to 0 when their keys are absent.
		NumberOfCapsule_1 = PlayerPrefs.GetInt ("numberOfCapsule_1", 0);
		NumberOfCapsule_2 = PlayerPrefs.GetInt ("numberOfCapsule_2", 0);
		NumberOfCapsule_3 = PlayerPrefs.GetInt ("numberOfCapsule_3", 0);
		NumberOfCapsule_4 = PlayerPrefs.GetInt ("numberOfCapsule_4", 0);

		AmountOfBooster1 = PlayerPrefs.GetInt ("amountOfBooster1", 0);
		AmountOfBooster2 = PlayerPrefs.GetInt ("amountOfBooster2", 0);

		OpenedPack1 = PlayerPrefs.GetInt (UIConstant.GlobalData.opened_pack1, 0);
		OpenedPack2 = PlayerPrefs.GetInt (UIConstant.GlobalData.opened_pack2, 0);
		OpenedPack3 = PlayerPrefs.GetInt (UIConstant.GlobalData.opened_pack3, 0);

		BoughtPack1 = PlayerPrefs.GetInt (UIConstant.GlobalData.first_purDone, 0);
		BoughtPack2 = PlayerPrefs.GetInt (UIConstant.GlobalData.great_purDone, 0);
		BoughtPack3 = PlayerPrefs.GetInt (UIConstant.GlobalData.ultra_purDone, 0);

		CountMatchLoseShowPack1 = PlayerPrefs.GetInt (UIConstant.GlobalData.countLosePack1);
		CountMatchLoseShowPack2 = PlayerPrefs.GetInt (UIConstant.GlobalData.countLosePack2);
		CountMatchLoseShowPack3 = PlayerPrefs.GetInt (UIConstant.GlobalData.countLosePack3);

		indexOpenMenu = PlayerPrefs.GetInt ("indexOpenMenu", 0);
		FreeRemovedown = PlayerPrefs.GetInt ("freeRemoveDown", 0);

		// New players start with 500 gold and 10 gems. Setting Gold, Gem and Beans also refreshes
		// the UI: the menu's tab bar when a UIManager is loaded, else the GameManager's.
		Gold = PlayerPrefs.GetInt (UIConstant.GlobalData.key_gold, 500);
		Gem = PlayerPrefs.GetInt (UIConstant.GlobalData.key_gem, 10);
		Beans = PlayerPrefs.GetInt ("beans", 0);
		// Vip is set last here because its setter pushes the value into MissionVIP.instance.
		Vip = PlayerPrefs.GetInt (UIConstant.GlobalData.key_VipCurrent, 0);

		// uiManager follows UIManager.instance, so its null/non-null state decides whether the
		// menu forms or the GameManager forms are updated.
		if (uiManager == null) {
			uiManager = UIManager.instance;
		}
    }

	/// <summary>
	/// IndexHero is read first because the level and unlock lookups use that hero's index.
	/// </summary>
	public void GetDataChar(){
		IndexHero = DataManager.GetIndexHero (UIConstant.GlobalData.idChar);
		LvChar = DataManager.GetLevelCharacter (IndexHero);
		UnlockTransform = DataManager.GetUnlockTransform (IndexHero);
	}

	/// <summary>
	/// The same order applies here: assign the hero before LvChar and UnlockTransform, whose
	/// setters save under IndexHero.
	/// </summary>
	public void SetDataChar(int idChar, int lv, int unlockTrans){
		IndexHero = idChar;
		LvChar = lv;
		UnlockTransform = unlockTrans;
	}

	/// <summary>
	/// Going through the Gold setter both saves the new total and refreshes the coin display.
	/// </summary>
	public void AddCoin(int coins){
		Gold += coins;
	}

	/// <summary>
	/// SetMapMenu assigns a background sprite to this Image.
	/// </summary>
	public Image bg;
	JsonData jsonvale;

	/// <summary>
	/// The getter always returns UIManager.instance and the setter discards its value. Null versus
	/// non-null therefore tracks whether a menu UIManager currently exists.
	/// </summary>
	UIManager uiManager { get { return UIManager.instance; } set { } }


	/// <summary>
	/// Builds a Resources path from the id, so id 3 loads "Background/bg_3". If no sprite exists at
	/// that path, Resources.Load returns null and overrideSprite is cleared.
	/// </summary>
	public void SetMapMenu(int id){
		string link = "Background/bg_" + id + "";
		Sprite image = Resources.Load<Sprite> (link);
		bg.overrideSprite = image;
	}

	// IAP Shop
	public void PurchaseSuccessDoubleCoin()
	{
		// Sets the "iap_double" flag, then shows a success popup in the active UI and hides that
		// UI's double-coin offer.
		PlayerPrefs.SetInt("iap_double", 1);
		if(uiManager == null)
		{
			GameManager _gameManager = GameManager.instance;
			_gameManager.formShops.popInfor.isSuccess = true;
			_gameManager.formShops.popInfor.strInfor = "Your Purchase was successful";
			_gameManager.formShops.popInfor.Open();
			_gameManager.formShops.obj_DoubleCoin.SetActive(false);
		}
		else
		{
			uiManager.formcoins.popInfor.isSuccess = true;
			uiManager.formcoins.popInfor.strInfor = "Your Purchase was successful";
			uiManager.formcoins.popInfor.Open();
			uiManager.formcoins.obj_DoubleCoin.SetActive(false);
		}
		// The first successful purchase sets "keytimeForever" to 1 and hides the remove-forever
		// offer. The other purchase handlers repeat this check.
		if(PlayerPrefs.GetInt("keytimeForever", 0) == 0)
		{
			PlayerPrefs.SetInt("keytimeForever", 1);
			if(uiManager != null)
			{
				uiManager.formcoins.obj_removeForever.SetActive(false);
			}
			else
			{
				GameManager.instance.formShops.obj_removeForever.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Gift amounts are read from the pack form before it is closed. They are granted for any id,
	/// but only ids 27, 28 and 29 set a bought flag and log an event.
	/// </summary>
	public void PurchaseSuccessPack(int id)
	{
		FormPackIAP formPack;
		if (uiManager != null) {
			formPack = uiManager.formPackIAP;
			uiManager.popupGiftPack.Open ();
		} else {
			formPack = GameManager.instance.formPackIAP;
			GameManager.instance.popupGiftPack.Open ();
		}
		Gold += formPack.value_Gift1;
		Gem += formPack.value_Gift2;
		Beans += formPack.value_Gift3;
		AmountOfBooster1 += formPack.value_Gift4;
		AmountOfBooster2 += formPack.value_Gift5;
		formPack.Close ();

		switch (id) {
		case 27:
			BoughtPack1 = 1;
			CC_Interface.Current.LogEventCustom("IAP_Success_StartPack");
			break;
		case 28:
			BoughtPack2 = 1;
			CC_Interface.Current.LogEventCustom("IAP_Success_GreatPack");
			break;
		case 29:
			BoughtPack3 = 1;
			CC_Interface.Current.LogEventCustom("IAP_Success_SuperPack");
			break;
		}

		// Here only the flag is set; no remove-forever object is hidden.
		if(PlayerPrefs.GetInt("keytimeForever", 0) == 0)
		{
			PlayerPrefs.SetInt("keytimeForever", 1);
		}

		// CheckShowPack runs only in the menu, so the home screen can refresh its pack offers.
		if (uiManager != null) {
			uiManager.formHome.CheckShowPack ();
		}
	}

	/// <summary>
	/// Without a sale the base amount lstGold[id] is added. With a sale the bonus is propo_sale
	/// percent of it, truncated by the int cast: 999 at 15 gives 149.85, so 149, for 1148 in total.
	/// The same amount is also added to MissionVIP.CoinEarn.
	/// </summary>
	public void PurchaseSuccessCoin(int id){
		if (CC_Interface.Current.saleEnable == 0) {
			if (uiManager != null) {
				Gold += uiManager.formcoins.lstGold [id];
				MissionVIP.instance.CoinEarn += uiManager.formcoins.lstGold [id];
			} else {
				Gold += GameManager.instance.formShops.lstGold[id];
				MissionVIP.instance.CoinEarn += GameManager.instance.formShops.lstGold [id];
			}
		} else {
			int sum = 0;
			if (uiManager != null) {
				sum = uiManager.formcoins.lstGold [id] 
					+ (int)(uiManager.formcoins.lstGold [id] * CC_Interface.Current.propo_sale / 100.0f);
			} else {
				sum = GameManager.instance.formShops.lstGold[id] 
					+ (int)(GameManager.instance.formShops.lstGold[id] * CC_Interface.Current.propo_sale / 100.0f);
			}
			Gold += sum;
			MissionVIP.instance.CoinEarn += sum;
		}
		// The menu shows its coin dialog, while in-game the shop popup opens directly.
		if (uiManager != null) {
			uiManager.formcoins.popInfor.isSuccess = true;
			uiManager.ShowDialogCoin ();
		} else {
			GameManager.instance.formShops.popInfor.isSuccess = true;
			GameManager.instance.formShops.popInfor.Open ();
		}
		if(PlayerPrefs.GetInt("keytimeForever", 0) == 0)
		{
			PlayerPrefs.SetInt("keytimeForever", 1);
			if(uiManager != null)
			{
				uiManager.formcoins.obj_removeForever.SetActive(false);
			}
			else
			{
				GameManager.instance.formShops.obj_removeForever.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Bean products start at id 8, so id 8 maps to index 0 of both the beans list and the
	/// gold-bonus list.
	/// </summary>
	public void PurchaseSuccessBeans(int id){
		Beans+= uiManager.formcoins.lstBeansAdd [id-8];
		Gold += uiManager.formcoins.lstGoldAddbeans [id - 8];
		if (uiManager != null) {
			uiManager.formcoins.popInfor.isSuccess = true;
			uiManager.ShowDialogCoin ();
		} else {
			GameManager gameManager = GameManager.instance;
			// In-game, the GameManager keeps its own bean count, which is copied here from Beans.
			gameManager.CountBeans = Beans;
			gameManager.formShops.popInfor.isSuccess = true;
			gameManager.formShops.popInfor.Open ();
		}
		if(PlayerPrefs.GetInt("keytimeForever", 0) == 0)
		{
			PlayerPrefs.SetInt("keytimeForever", 1);
			if(uiManager != null)
			{
				uiManager.formcoins.obj_removeForever.SetActive(false);
			}
			else
			{
				GameManager.instance.formShops.obj_removeForever.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Dispatches on the rewarded-video placement id. Each branch grants its reward and raises
	/// MissionVIP.TimeWatchVideo only while it is below 10, so the count stops at 10. Ids with no
	/// branch do nothing.
	/// </summary>
	public void RewardSuccessVideo(int id)
	{
		// Id 0 grants 200 coins from the free-coins form. It refreshes that form's video timer
		// only if the form is open.
		if(id == 0)
		{
			Gold += 200;
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			if(uiManager.formFreeCoins.isOpened)
			{
				uiManager.formFreeCoins.CallTimeWatchVideoCoin();
			}
			uiManager.formGiftReward.idGift = 2;
			uiManager.formGiftReward.txt_Gift.text = "+200";
			uiManager.formGiftReward.Open();
		}
		else if(id == 3)
		{
			// Id 3 restores the level saved in LevelPre when it is ahead of LevelCurrent. With
			// LevelPre 6 and LevelCurrent 4, current becomes 6 and LevelPre becomes 5. Otherwise
			// nothing changes, not even the watch count.
			if(LevelPre > LevelCurrent)
			{
				LevelCurrent = LevelPre;
				if(LevelCurrent != 0)
				{
					LevelPre = LevelCurrent - 1;
				}
				if(MissionVIP.instance.TimeWatchVideo < 10)
				{
					MissionVIP.instance.TimeWatchVideo++;
				}
				UIManager.instance.popupRemoveDown.DelayCloseRemove ();
			}
		}
		else if(id == 5)
		{
			// Id 5 is the shop coin video: 200 coins, then the menu's gift popup or the in-game
			// shop popup.
			Gold += 200;
			if(uiManager != null)
			{
				uiManager.formcoins.CallVideoCoin();
				if(MissionVIP.instance.TimeWatchVideo < 10)
				{
					MissionVIP.instance.TimeWatchVideo++;
				}
				uiManager.formGiftReward.idGift = 2;
				uiManager.formGiftReward.txt_Gift.text = "+200";
				uiManager.formGiftReward.Open();
			}
			else
			{
				GameManager _gameManager = GameManager.instance;
				_gameManager.formShops.CallVideoCoin();
				_gameManager.UpdateGold();
				if(MissionVIP.instance.TimeWatchVideo < 10)
				{
					MissionVIP.instance.TimeWatchVideo++;
				}
				_gameManager.formShops.popInfor.strInfor = "Congratulations!\n You have received 200 coins";
				_gameManager.formShops.popInfor.Open();
			}
		}
		else if(id == 7)
		{
			// Id 7 grants one bean. In-game it also syncs GameManager.CountBeans and sets
			// isWatchedEarnBean.
			Beans++;
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			if(uiManager != null)
			{
				uiManager.formcoins.CallVideoBean();
				uiManager.formGiftReward.idGift = 4;
				uiManager.formGiftReward.txt_Gift.text = "+1";
				uiManager.formGiftReward.Open();
			}
			else
			{
				GameManager _gameManager = GameManager.instance;
				_gameManager.CountBeans = Beans;
				_gameManager.formShops.CallVideoBean();
				_gameManager.isWatchedEarnBean = true;
				_gameManager.formShops.popInfor.strInfor = "Congratulations!\n You have received +1 Bean";
				_gameManager.formShops.popInfor.Open();
			}
		}
		else if(id == 8)
		{
			// Id 8 grants 200 coins and reports them only through the menu coin dialog.
			Gold += 200;
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			uiManager.formcoins.popInfor.strInfor = "Congratulations!\n You have received 200 coins";
			uiManager.ShowDialogCoin();
		}
		else if(id == 9)
		{
			// Id 9 grants one gem and logs a different event name for the menu and in-game shops.
			Gem++;
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			if(uiManager != null)
			{
				uiManager.formcoins.CallVideoGem();
				CC_Interface.Current.LogEventCustom("WatchVideo_EarnGem_InShopWMenu");
				uiManager.formGiftReward.idGift = 3;
				uiManager.formGiftReward.txt_Gift.text = "+1";
				uiManager.formGiftReward.Open();
			}
			else
			{
				GameManager.instance.formShops.CallVideoGem();
				CC_Interface.Current.LogEventCustom("WatchVideo_EarnGem_Ingame");
				GameManager.instance.formShops.popInfor.strInfor = "Congratulations!\n You have received +1 Gem";
				GameManager.instance.formShops.popInfor.Open();
			}
		}
		else if(id == 10)
		{
			// Id 10 grants one gem from the free-coins form and also counts the video through
			// CC_Interface.
			Gem++;
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			uiManager.formFreeCoins.CallTimeWatchVideoGem();
			CC_Interface.Current.CountWatchVideoEarnGems();
			uiManager.formGiftReward.idGift = 3;
			uiManager.formGiftReward.txt_Gift.text = "+1";
			uiManager.formGiftReward.Open();
		}
		else if(id == 11)
		{
			uiManager.formGuideBooster.Close();
			// The gift index is idBooster - 1: booster 1 gives idGift 0 and increments
			// AmountOfBooster1, booster 2 gives idGift 1. Other ids grant nothing, but the popup
			// still opens.
			uiManager.formGiftReward.idGift = uiManager.formGuideBooster.idBooster - 1;
			if(uiManager.formGiftReward.idGift == 0)
			{
				AmountOfBooster1++;
				uiManager.formStoryPlay.popupLevel.txt_IndexBooster1.text = string.Empty + uiManager.formStoryPlay.popupLevel.numberOfBooster1;
				uiManager.formStoryPlay.popupLevel.IsCheckBooster1 = true;
			}
			else if(uiManager.formGiftReward.idGift == 1)
			{
				AmountOfBooster2++;
				uiManager.formStoryPlay.popupLevel.txt_IndexBooster2.text = string.Empty + uiManager.formStoryPlay.popupLevel.numberOfBooster2;
				uiManager.formStoryPlay.popupLevel.IsCheckBooster2 = true;
			}
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			uiManager.formGiftReward.txt_Gift.text = "+1";
			uiManager.formGiftReward.Open();
		}
		else if(id == 12)
		{
			// Id 12 shows the x2 text animation and hides the double-reward button. It then sets
			// isDoubleRewarded so the end-of-level reward can be doubled.
			uiManager.formStoryPlay.popupLevel.txt_X2.gameObject.SetActive(true);
			uiManager.formStoryPlay.popupLevel.txt_X2.Play("anim_textScale");
			uiManager.formStoryPlay.popupLevel.btnDoubleReward.gameObject.SetActive(false);
			CC_Interface.Current.LogEventCustom("WatchVideo_ToX2Reward_OnMap");
			if(MissionVIP.instance.TimeWatchVideo < 10)
			{
				MissionVIP.instance.TimeWatchVideo++;
			}
			isDoubleRewarded = true;
		}
	}

	/// <summary>
	/// Gem products start at id 14, so id 14 maps to lstGem[0]. The menu branch decides on a sale
	/// with formcoins.isSaleGem, and the in-game branch with CC_Interface.saleEnable. Both add the
	/// same truncated propo_sale percentage bonus.
	/// </summary>
	public void PurchaseSuccessGems(int id)
	{
		if(uiManager != null)
		{
			uiManager.formcoins.popInfor.isSuccess = true;
			if(uiManager.formcoins.isSaleGem == 0)
			{
				Gem +=  uiManager.formcoins.lstGem[id - 14];
			}
			else
			{
				Gem +=  uiManager.formcoins.lstGem[id - 14] + (int)(uiManager.formcoins.lstGem[id - 14] * CC_Interface.Current.propo_sale / 100.0f);
			}
			uiManager.ShowDialogCoin ();
		}	
		else
		{
			GameManager _gameManager = GameManager.instance;
			_gameManager.formShops.popInfor.isSuccess = true;
			if(CC_Interface.Current.saleEnable == 0)
			{
				Gem += _gameManager.formShops.lstGem[id-14];
			}
			else
			{
				Gem += _gameManager.formShops.lstGem[id - 14] + (int)(_gameManager.formShops.lstGem[id - 14] * CC_Interface.Current.propo_sale / 100.0f);
			}

			_gameManager.formShops.popInfor.Open();
			// The save-me form shows the gem balance, so its text is refreshed while it is open.
			if(_gameManager.formSaveMe.isOpened)
			{
				_gameManager.formSaveMe.txt_GemYouHave.text = "You have " + Gem;
			}
		}
		if(PlayerPrefs.GetInt("keytimeForever", 0) == 0)
		{
			PlayerPrefs.SetInt("keytimeForever", 1);
			if(uiManager != null)
			{
				uiManager.formcoins.obj_removeForever.SetActive(false);
			}
			else
			{
				GameManager.instance.formShops.obj_removeForever.SetActive(false);
			}
		}
	}
}

/// <summary>
/// ImageBase has empty Start and Update methods and adds no behaviour of its own.
/// </summary>
public class ImageBase : MonoBehaviour
{
	void Start()
	{
	}
	void Update()
	{
	}
}

/// <summary>
/// TextBase only holds four UI Text references as auto-properties; it has no logic.
/// </summary>
public class TextBase
{
	public Text txt1 { get; set; }
	public Text txtNameheroes { get; set; }
	public Text txtPowerHeroes { get; set; }
	public Text txtCost { get; set; }
}
