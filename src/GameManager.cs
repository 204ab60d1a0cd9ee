/*
 * Runs the flow of one match through a singleton. Start places the fighters, shows the info form,
 * subscribes to tutorial notifications, and opens the title after 1.5 seconds. Update eases the
 * time scale back after slow motion and regenerates mana once a second. At the end of a match,
 * SetEndgame picks win or loss and then offers save-me or goes to the title sequence. That
 * sequence calls SetInforEndGame, which updates counters in ConfigManager and PlayerPrefs, grants
 * rewards, may open pack, rate or ad screens, and animates the gold total.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Timers;
using UnityEngine.UI;
using Core.Util;
using Core.Model;
using DG.Tweening;

public class GameManager : cfxNotificationIntegratedReceiver
{
	/// <summary>
	/// Awake overwrites this with the latest manager, and other components reach the manager
	/// through it.
	/// </summary>
	public static GameManager instance;
	public FormTitle formTitle;
	public FormInfor formInfor;
	public FormSaveMe formSaveMe;
	public FormEndGame formEndGame;
	public FormBean formBean;
	public FormUnlockVegeta formUnlockVegeta;
	public FormDownload formDownload;
	public FormRate formRate;
	public FormCoins formShops;
	public FormTab formTabs;
	public FormTutorial formTutorials;
	public FormDailyReward formDaily;

	public FormTut formTuts;
	public PopupInfor popupInfor;
	public GameObject loadingIAP;
	public FormLoadingGame formLoadingGame;
	public FormBuySales formBuyHeroes;
	public GameView gameView;
	public FormPackIAP formPackIAP;
	public PopupGiftPack popupGiftPack;
	public FormGiftReward formGiftReward;
	public PetController petController;
	public FormGuide formGuide;

	[Header("NEW TUTORIAL ")]
	[Space(10)]
	public GuideTutorialInGame guide_TutNew;
	/// <summary>
	/// Set to true when the transform tutorial reports done.
	/// </summary>
	public bool isNewTutorial;
	public bool nextTutorial;
	public bool isDoneTut_MeleeAtk;
	public bool isTut_Transform;

	[Space(20)]
	public ButtonManager btnManager;
	public Button btn_SaleHeroes;

	public DragonWarrior2.Sound.SoundUI soundUI;
	public SoundEffectEnemy soundEffectEnemy;
	public VoiceEnemy voiceEnemy;

	public AudioClip[] lstMusic;
	public GameObject[] lstBonus;
	public CameraFilterPack_TV_BrokenGlass camera_Broken;

	public RandomByWeight rdScript;

	public Vector3 posStartPlayer;

	[HideInInspector] public Vector3 PosStartEnemy;

	[HideInInspector] public Vector3 posCurrentPlayer;

	/// <summary>
	/// Set to true by the animation event that ends the start animation.
	/// </summary>
	public bool isStartGaming;
	/// <summary>
	/// While this is true, Update skips mana regeneration. DelayActive clears it after a reborn.
	/// </summary>
	public bool isEndGame;
	public bool isWatchedEarnBean;
	public bool isCanReborn;
	public int countPercent_HealthEN;
	public  int _countBeans;
	/// <summary>
	/// The setter also writes the value to PlayerPrefs under "beans" and to txt_Beans, so txt_Beans
	/// must be assigned before Start sets the property.
	/// </summary>
	public int CountBeans {
		set {
			_countBeans = value;
			PlayerPrefs.SetInt("beans", _countBeans);
			txt_Beans.text = string.Empty + _countBeans;
		}
		get {
			return _countBeans;
		}
	}
	public Text txt_Beans;
	/// <summary>
	/// Time.time of the last mana tick, used to space the ticks at least one second apart.
	/// </summary>
	float lastTimeManaUpdate;

	public int[] lstCostGoku;

	public GameObject[] lstReward;

	ConfigManager configManager;
	public bool isTesting;
	public bool isWin;
	[Header ("VALUE GOLDS")]
	[Space(10)]
	public Text txt_Gold;
	public int goldEarns;
	public int goldLevel;

	float timeRun;



	/// <summary>
	/// The total gold of the match, kept so AddDoubleCoins can grant it a second time.
	/// </summary>
	[HideInInspector] public int goldAll;
	private int countMatchAds;
	/// <summary>
	/// Remaining slow-motion time in unscaled seconds. Zero or less means no slow motion is
	/// running.
	/// </summary>
	public float slomoDur = -1;

	float timeRate = 5;
	int countmaxAds = 1;
	private void Awake()
	{
		instance = this;
		if (configManager == null) {
			configManager = ConfigManager.instance;
		}
	}

	/// <summary>
	/// goldLevel grows by 30 for each level index: a LevelSelected of 2 gives 30 * 3 = 90. Beans
	/// are loaded last, through the setter, so the label is refreshed too.
	/// </summary>
	void Start()
	{
		SetStartPos();
		UpdateGold();
		GameView.instance.GameStart();
		StartCoroutine (formInfor.IEStartShow (0.3f));
		btnManager.EnableBtnOnstart ();
		Invoke ("StartGame", 1.5f);
		subscribeTo ("nexttutorial");
		subscribeTo ("done_tutMeleeAttack");
		subscribeTo ("donetut_Transform");
		goldLevel = 30 * (ConfigManager.instance.LevelSelected + 1);
		CountBeans = PlayerPrefs.GetInt ("beans", 0);
	}


	/// <summary>
	/// Each tutorial notification schedules ChangeTut with a step id. The base handler still runs
	/// for every name.
	/// </summary>
	override public void OnNotification(string notificationName){
		if (notificationName == "nexttutorial") {
			StartCoroutine (ChangeTut (3));
		}

		if (notificationName == "done_tutMeleeAttack") {
			StartCoroutine (ChangeTut (5));
		}

		if (notificationName == "donetut_Transform") {
			isNewTutorial = true;
			StartCoroutine (ChangeTut (7));
		}
		base.OnNotification (notificationName);
	}

	/// <summary>
	/// Waits 2 seconds and then reopens the guide. For step 3 it first pulls idGuide back to 3 if
	/// it has gone past it. Any id other than 3, 5 or 7 does nothing.
	/// </summary>
	IEnumerator ChangeTut(int id){
		yield return new WaitForSeconds (2);
		if (id == 3) {
			if (guide_TutNew.idGuide > 3) {
				guide_TutNew.idGuide = 3;
			}
			guide_TutNew.Open ();
		} else if (id == 5 || id == 7) {
			guide_TutNew.Open ();
		}
	}

	void StartGame()
	{
		formTitle.idTitle = 0;
		formTitle.Open ();
	}

	/// <summary>
	/// While slomoDur is positive, the time scale stays as set. After that it climbs by 5 per
	/// unscaled second, so a scale of 0.2 is back at 1 after about 0.16 seconds.
	/// </summary>
	void Update()
	{
		if (slomoDur > 0)
		{
			slomoDur -= Time.unscaledDeltaTime;
		}
		else if (Time.timeScale < 1.0f)
		{
			// The last step stops at 1 rather than overshooting it.
			Time.timeScale = Mathf.Min(1.0f, Time.timeScale + Time.unscaledDeltaTime * 5.0f);
		}

		// Mana regenerates only while the game has not ended and the map is not changing. The
		// early return also skips the Space check below whenever mana is full or a second has not
		// passed.
		if (!isEndGame && !gameView.isChangeMap) {
			if (!(gameView.Mana < gameView.MaxManaPL) || !(Time.time - lastTimeManaUpdate > 1f)) {
				return;
			}
			// Each tick adds 1.5% of the maximum. With a maximum of 200 that is 3 mana, and the
			// bar fill rises by 0.015, so about 67 ticks fill it from empty.
			gameView.Mana += 0.015f * gameView.MaxManaPL;
			if (gameView.Mana > gameView.MaxManaPL) {
				gameView.Mana = gameView.MaxManaPL;
			}
			formInfor.img_ManaPL.fillAmount += 0.015f;
			lastTimeManaUpdate = Time.time;
		}
		// isTesting mutes the not-enough-mana sound that SetNotEnoughMana plays.
		if (Input.GetKeyDown (KeyCode.Space)) {
			isTesting = true;
		}
	}

	public void UpdateGold()
	{
		txt_Gold.text = string.Empty + Utils.ConvertToMoneyString(configManager.Gold.ToString());
	}

	public void UpdateMana(){
		sendNotification ("changemana");
	}


	/// <summary>
	/// Acts only when CC_Interface.Current.openBroken is nonzero. It then turns on the broken-glass
	/// camera filter and vibrates, and turns the filter off after 0.5 seconds.
	/// </summary>
	public void BrokenGlass()
	{
		if (CC_Interface.Current.openBroken != 0)
		{
			camera_Broken.enabled = true;
			Handheld.Vibrate ();
			StartCoroutine(IEEndBroken(0.5f));
		}
	}

	IEnumerator IEEndBroken(float t){
		yield return new WaitForSeconds (t);
		camera_Broken.enabled = false;
	}

	public void AddCoin(int coins)
	{
		configManager.Gold += coins;
	}

	/// <summary>
	/// Raises the enemy's health to a segment boundary. Below one segment it becomes one full
	/// segment. An exact multiple moves up one segment unless it is already at the next-to-last or
	/// higher: with 250-sized segments, 500 becomes 750, and 750 stays.
	/// </summary>
	public void SetPercentBoss()
	{
		// With MaxHealthEnemy 1000 and countPercent_HealthEN 4, segmentSize is 250. If
		// countPercent_HealthEN is zero, segmentSize becomes infinity, because the float division
		// gives no error.
		float segmentSize = gameView.MaxHealthEnemy / countPercent_HealthEN;
		// A nonzero remainder means the health lies inside a segment and not on its boundary.
		float temp = gameView.HealthEnemy % segmentSize;

		if (gameView.HealthEnemy >= segmentSize)
		{
			if (temp != 0)
			{
				// Health rises to the top of its segment: 600 becomes 250 * 3 = 750.
				temp = (int)(gameView.HealthEnemy / segmentSize) + 1;
				gameView.HealthEnemy = segmentSize * (temp);
			}
			else
			{
				float segments = (gameView.HealthEnemy / segmentSize);

				if(segments < countPercent_HealthEN - 1){
					gameView.HealthEnemy = segmentSize * (segments +  1);
				}
			}
		}
		else
			gameView.HealthEnemy = segmentSize;
	}

	/// <summary>
	/// After a 0.5 second wait, counts the label up by one per step, waiting `time` between steps.
	/// Start 90 and coins 100 take ten 0.1 second steps and end on 100. If start is at or above
	/// coins, the label shows start at once.
	/// </summary>
	public IEnumerator IEIncCoins(int coins, int start, Text txt, float time){
		yield return new WaitForSeconds (0.5f);

		for (int i = start; i < coins; i++) {
			start += 1;
			txt.text = Utils.ConvertToMoneyString (start.ToString ());
			yield return new WaitForSeconds (time);
		}

		txt.text = Utils.ConvertToMoneyString (start.ToString ());
	}

	/// <summary>
	/// slomoDur is counted in unscaled time, so the slowed scale does not stretch the duration.
	/// Update restores the scale when it runs out.
	/// </summary>
	public void PlaySlowMotionEffect(float timeScale, float duration)
	{
		Time.timeScale = timeScale;
		slomoDur = duration;
	}

	/// <summary>
	/// Wider screen indexes push both start positions further out. An index outside 1 to 6 leaves
	/// the previous positions as they were.
	/// </summary>
	public void SetStartPos(){
		switch (SetAspectRatio.current.indexScreen) {
		case 1:
			posStartPlayer = new Vector3 (-8, 0, 0);
			PosStartEnemy = new Vector3(9.5f, 0, 0);
			break;
		case 2:
			posStartPlayer = new Vector3 (-9, 0, 0);
			PosStartEnemy = new Vector3(10.5f, 0, 0);
			break;
		case 3:
		case 4:
			posStartPlayer = new Vector3 (-10, 0, 0);
			PosStartEnemy = new Vector3(11.5f, 0, 0);
			break;
		case 5:
		case 6:
			posStartPlayer = new Vector3 (-10, 0, 0);
			PosStartEnemy = new Vector3(20.5f, 0, 0);
			break;
		}

		// The integer Random.Range excludes its upper bound, so y is -2, -1, 0 or 1.
		posCurrentPlayer = new Vector3 (- 4, UnityEngine.Random.Range (-2, 2), 0);
	}

	/// <summary>
	/// Only heroes 1 and 2 change the name label. Heroes 3, 4 and any others leave it as it is.
	/// </summary>
	public void SetNameChar(int level)
	{
		switch(ConfigManager.instance.IndexHero) {
		case 1:
			formInfor.nameChar.text = " " + level;
			break;
		case 2:
			formInfor.nameChar.text = string.Empty + level;
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}

	public void InstanceCoins(GameObject _obj, Vector3 point, float t, float timeDestroy)
	{
		StartCoroutine(Utils.InsObject(t,_obj, point,timeDestroy));
	}

	/// <summary>
	/// The match counts as a win only when enemy health is exactly 0. That gives title id 1, and a
	/// loss gives 2. A loss waits 1 second before the save-me step, while a win goes straight to
	/// the title sequence.
	/// </summary>
	public void SetEndgame(){
		formTitle.idTitle = (gameView.HealthEnemy == 0) ? 1 : 2;
		if (gameView.HealthEnemy == 0) {
			isWin = true;
		}

		if (!isWin) {
			StartCoroutine (IEDelayOpenSaveMe (1f));
		} else {
			StartCoroutine (IeDelayOpenTitle ());
		}
	}


	IEnumerator IEDelayOpenSaveMe(float t){
		yield return new WaitForSeconds (t);
		// Save-me opens while countSave is below CC_Interface.Current.limitSaveMe. Otherwise the
		// match ends through the title sequence.
		if (formSaveMe.countSave < CC_Interface.Current.limitSaveMe) {
			formSaveMe.Open ();
		} else {
			EndGame ();
		}
	}

	public void EndGame(){
		StartCoroutine (IeDelayOpenTitle ());
	}

	/// <summary>
	/// After 0.5 seconds it shows the title with sound 3 for a win or 4 for a loss. After another
	/// 1.5 seconds it closes the title, fills in the end-game data, then plays sound 1 or 2.
	/// </summary>
	IEnumerator IeDelayOpenTitle(){
		yield return new WaitForSeconds (0.5f);
		formTitle.Open ();

		if (isWin) {
			ListSound.Instance.playSound (ListSound.Instance.soundUI[3]);
		} else {
			ListSound.Instance.playSound (ListSound.Instance.soundUI[4]);
		}

		yield return new WaitForSeconds (1.5f);
		formTitle.Close ();
		SetInforEndGame ();

		if (isWin) {
			ListSound.Instance.playSound (ListSound.Instance.soundUI[1]);
		} else {
			ListSound.Instance.playSound (ListSound.Instance.soundUI[2]);
		}
	}

	/// <summary>
	/// Refills health and mana, notifies the listeners, and restores normal time. The player object
	/// is switched back on, and isEndGame cleared, 0.8 seconds later in DelayActive, so mana
	/// regeneration resumes only then.
	/// </summary>
	public void RebornHero()
	{
		formSaveMe.Close ();
		gameView.Health = gameView.MaxHealth;
		gameView.Mana = gameView.MaxManaPL;
		sendNotification( "changehealth");
		sendNotification ("changemana");
		gameView.isSkill = false;
		gameView.playerView.RebornHero ();


		if (Time.timeScale != 1.0f)
		{
			Time.timeScale = 1.0f;
		}
		gameView.eventAnimator.OnCompleteEff ();
		ListSound.Instance.playSound (ListSound.Instance.soundUI[5]);
		// Transform state is cleared only when the hero is transformed at a level above 0.
		if (gameView.playerView.isTransform && gameView.playerView.levelTransform > 0) {
			gameView.playerView.isTransform = false;
		}
		// The transform effect is spawned at the hand position and destroyed after 2 seconds.
		GameObject obj = Instantiate (gameView.playerView.actionSkill.eff_transformKid, gameView.playerView.posCenterHand.transform.position, Quaternion.identity);
		StartCoroutine (DelayActive ());
		Destroy (obj, 2f);
	}

	IEnumerator DelayActive(){
		yield return new WaitForSeconds (0.8f);
		gameView.thePlayer.gameObject.SetActive (true);
		isEndGame = false;
	}

	public void UpdateManaRegen()
	{
		gameView.Mana = gameView.MaxManaPL;
		gameView.Health = gameView.MaxHealth;
		sendNotification ("changemana");
		sendNotification ("changehealth");
	}

	public void SetInforEndGame()
	{
		// configManager is fetched again in case Awake found no ConfigManager instance.
		if (configManager == null) {
			configManager = ConfigManager.instance;
		}
		configManager.LevelPre = configManager.LevelCurrent;

		// This local count is written back to "countMatch" only on every third match, below.
		int count = PlayerPrefs.GetInt("countMatch", 0);
		configManager.CountMatch += 1;
		count += 1;

		countmaxAds = PlayerPrefs.GetInt ("countmaxAds", 0);
		countMatchAds += 1;
		PlayerPrefs.SetInt ("countmaxAds", countMatchAds);
		// The value is read back straight after the write, so countmaxAds always ends equal to
		// countMatchAds.
		countmaxAds = PlayerPrefs.GetInt ("countmaxAds", 1);

		// An interstitial ad shows from the second match on, only when neither keytimeRemove nor
		// keytimeForever is set.
		if (PlayerPrefs.GetString ("keytimeRemove") == string.Empty && PlayerPrefs.GetInt ("keytimeForever") == 0) {
			if (configManager.CountMatch > 1) {
				CC_Interface.Current.ShowInterstitialAd ();
			}
		}


		// On every third match, when CC_Interface.Current.PushEnable is 1 and "push" is 0, the
		// download form opens. When PushEnable is not 1, "push" is reset to 0.
		if(configManager.CountMatch != 0 && configManager.CountMatch % 3 == 0){
			PlayerPrefs.SetInt ("countMatch", count);
			if (CC_Interface.Current.PushEnable == 1) {
				if (PlayerPrefs.GetInt ("push", 0) == 0) {
					formDownload.Open ();
				}
			} else {
				PlayerPrefs.SetInt ("push", 0);
			}

		}
		int goldStart = 0;
		int levelCheck = 0;
		if (isWin == false) {
			formEndGame.obj_frameLose.SetActive (true);
			formEndGame.obj_FrameWin.SetActive (false);

			// A loss earns no level gold, only goldEarns.
			goldLevel = 0;

			if (configManager.LevelPre != 0 && configManager.LevelCurrent != 0) {
				configManager.CountMatchLose += 1;
			}
			configManager.checkMatchLose += 1;

			// The gold count-up starts 10 below the total, so the animation runs for 10 steps.
			if (goldEarns + goldLevel >= 10) {
				goldStart = goldEarns + goldLevel - 10;
			}


			// Each pack that was already shown but not bought adds this loss toward showing it
			// again.
			if (configManager.OpenedPack1 == 1 && configManager.BoughtPack1 == 0) {
				configManager.CountMatchLoseShowPack1 += 1;
			}

			if (configManager.OpenedPack2 == 1 && configManager.BoughtPack2 == 0) {
				configManager.CountMatchLoseShowPack2 += 1;
			}

			if (configManager.OpenedPack3 == 1 && configManager.BoughtPack3 == 0) {
				configManager.CountMatchLoseShowPack3 += 1;
			}
		} else {
			formEndGame.obj_frameLose.SetActive (false);
			formEndGame.obj_FrameWin.SetActive (true);
			// The integer range gives a base of 180 to 199, scaled by level. Base 180 at
			// LevelSelected 5 gives 180 * 1.5 = 270.
			int rd = (int)(UnityEngine.Random.Range (180, 200) * (1 + configManager.LevelSelected * 0.1f));
			MissionVIP.instance.MatchWin += 1;
			// Winning the highest unlocked level raises the hero's stored levelmax by one. The cap
			// is 99 for hero 1 and 82 for the others. At the cap, the win sets a passed flag, for
			// heroes 1 and 2 only.
			levelCheck = PlayerPrefs.GetInt ("levelmax" + configManager.IndexHero, 0);
			if (configManager.LevelSelected == levelCheck) {
				int levelCap = (configManager.IndexHero == 1) ? 99 : 82;
				if (levelCheck < levelCap) {
					levelCheck += 1;
					PlayerPrefs.SetInt ("levelmax" + configManager.IndexHero, levelCheck);
					configManager.LevelMax = levelCheck;
				} else {
					if (configManager.IndexHero == 1) {
						PlayerPrefs.SetInt ("level100passed", 1);
					} else if (configManager.IndexHero == 2) {
						PlayerPrefs.SetInt ("level100passed_vegeta", 1);
					}
				}
			}

			// Replaying lower levels cuts rd by 50 for each level below LevelMax, up to 150.
			// Because LevelMax was just raised when the top level is won, even that win loses 50:
			// 270 becomes 220.
			if (configManager.LevelMax >= configManager.LevelSelected) {
				int value = configManager.LevelMax - configManager.LevelSelected;
				if (value >= 3) {
					rd = rd - 150;
				} else {
					rd = rd - value * 50;
				}
			}
				
			// The returned index picks a case below. Cases 0 to 2 grant a gem, booster1 or
			// booster2 once per level and hero, guarded by a claimed_reward key. Cases 3 to 5
			// grant nothing.
			int randomReward = rdScript.RandomSixElement (
				                   configManager.percent_RwGem,
				                   configManager.percent_RwBooster1,
				                   configManager.percent_RwBooster2,
				                   configManager.percent_RwCapsule1,
				                   configManager.percent_RwCapsule2,
				                   configManager.percent_RwNotthing);

			switch (randomReward) {
			case 0:
				if (PlayerPrefs.GetInt ("claimed_reward_gem" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 0) != 1) {
					// The reward slot is the result plus one, so slot 0 of lstReward is not used
					// here.
					lstReward [randomReward + 1].gameObject.SetActive (true);
					lstReward [randomReward + 1].transform.GetChild (1).GetComponent<Text> ().text = string.Empty + configManager.rewardGem;
					configManager.Gem += configManager.rewardGem;
					PlayerPrefs.SetInt ("claimed_reward_gem" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 1);
				}
				break;
			case 1:
				if (PlayerPrefs.GetInt ("claimed_reward_booster1" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 0) != 1) {
					lstReward [randomReward + 1].gameObject.SetActive (true);
					lstReward [randomReward + 1].transform.GetChild (1).GetComponent<Text> ().text = string.Empty + configManager.rewardBooster1;
					configManager.AmountOfBooster1 += 1;
					PlayerPrefs.SetInt ("claimed_reward_booster1" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 1);
				}
				break;
			case 2:
				if (PlayerPrefs.GetInt ("claimed_reward_booster2" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 0) != 1) {
					lstReward [randomReward + 1].gameObject.SetActive (true);
					lstReward [randomReward + 1].transform.GetChild (1).GetComponent<Text> ().text = string.Empty + configManager.rewardBooster2;
					configManager.AmountOfBooster2 += 1;
					PlayerPrefs.SetInt ("claimed_reward_booster2" + configManager.LevelSelected + "_idHero_" + configManager.IndexHero, 1);
				}
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			}

			// The first qualifying win for hero 1 below LvChar 2 opens the buy-heroes tutorial. It
			// also replaces the rd-based earnings with a flat 1000 + 1000 gold.
			if (PlayerPrefs.GetInt("tutorial_buyheroes", 0) == 0 && configManager.IndexHero == 1 && configManager.LvChar < 2) {
				PlayerPrefs.SetInt ("tutorial_buyheroes", 1);

				if (configManager.LvChar == 0) {
					configManager.LvChar = 1;
				}
				formTuts.idTut = 1;
				formTuts.Open ();

				goldEarns = 1000;
				goldLevel = 1000;

			} else {
				// For example, rd 220 with soBoss 2 adds 440 gold.
				goldEarns += rd * gameView.levelData.soBoss;
			}

			configManager.CountMatchWin += 1;

			AchievementFactory af = new AchievementFactory ();
			if (configManager.CountMatchWin >= 1) {
				af.SaveReveal (0, AchievementData.instance.lst);

			}

			// Reaching levelmax 7 unlocks transform 2, sets its character level to 1 and opens the
			// unlock form. The unlock flag keeps this to one time.
			if (levelCheck >= 7 && DataManager.GetUnlockTransform (2) != 1) {
				DataManager.SetUnlockTrans (2, 1);
				DataManager.SetLevelCharacter (2, 1);
				formUnlockVegeta.Open ();
			}
			// The count-up again starts 10 below the total, but here there is no floor at 0.
			goldStart = goldEarns + goldLevel - 10;
			// The first win on each hero and level gives a bonus. Values above 9 are paid as gold
			// and show sprite 1; values of 9 or less are paid as gems and show sprite 0.
			if (PlayerPrefs.GetInt ("firstMatchBonus_" + configManager.IndexHero + "_level_" + configManager.LevelSelected +"", 0) == 0) {
				lstBonus [0].gameObject.SetActive (true);
				lstBonus[1].gameObject.SetActive (true);
				lstBonus [1].GetComponent<Text> ().text = string.Empty + gameView.firstBonusMatch;

				if (gameView.firstBonusMatch > 9) {
					configManager.Gold += gameView.firstBonusMatch;
					lstBonus[2].gameObject.SetActive (true);
					lstBonus[2].transform.GetChild (0).GetComponent<Image> ().overrideSprite = formEndGame.sprGoldGem[1];
				} else {
					configManager.Gem += gameView.firstBonusMatch;
					lstBonus[2].gameObject.SetActive (true);
					lstBonus[2].transform.GetChild (0).GetComponent<Image> ().overrideSprite = formEndGame.sprGoldGem[0];
				}


				PlayerPrefs.SetInt ("firstMatchBonus_" + configManager.IndexHero + "_level_" + configManager.LevelSelected +"", 1);
			} 
		}

		// The video-coin button appears only if it is hidden, the double-gold purchase is not
		// owned, and a rewarded video is ready.
		if (!formEndGame.btn_VideoCoin.gameObject.activeInHierarchy) {
			if(PlayerPrefs.GetInt ("iap_double", 0) != 1){
				if (GoogleMobileAd.IsRewardedVideoReady) {
					formEndGame.btn_VideoCoin.gameObject.SetActive (true);
				}
			}
		}

		// levelCheck stays 0 on a loss, so these first showings of a pack can fire on a loss only
		// when a threshold is 0 or below.
		if (levelCheck >= CC_Interface.Current.passLevelShowPack1 && configManager.BoughtPack1 == 0 && configManager.OpenedPack1 == 0) {
			formPackIAP.idPack = 0;
			formPackIAP.Open ();
			configManager.OpenedPack1 = 1;
			configManager.count_MatchLoseShowPack1 = 0;
		}

		if (levelCheck >= CC_Interface.Current.passLevelShowPack2 && configManager.BoughtPack2 == 0 &&  configManager.OpenedPack2 == 0) {
			formPackIAP.idPack = 1;
			formPackIAP.Open ();
			configManager.OpenedPack2 = 1;
			configManager.count_MatchLoseShowPack2 = 0;
		}

		if (levelCheck >= CC_Interface.Current.passLevelShowPack3 && configManager.BoughtPack3 == 0 && configManager.OpenedPack3 == 0) {
			formPackIAP.idPack = 2;
			formPackIAP.Open ();
			configManager.OpenedPack3 = 1;
			configManager.count_MatchLoseShowPack3 = 0;
		}


		// A pack not yet bought is shown again once its loss count reaches the configured number,
		// and the count then restarts.
		if(configManager.BoughtPack1 == 0 && configManager.CountMatchLoseShowPack1 >= CC_Interface.Current.countMatchLosetoShowPack1){
			formPackIAP.idPack = 0;
			formPackIAP.Open ();
			configManager.CountMatchLoseShowPack1 = 0;
		}

		if(configManager.BoughtPack2 == 0 && configManager.CountMatchLoseShowPack2 >= CC_Interface.Current.countMatchLosetoShowPack2){
			formPackIAP.idPack = 1;
			formPackIAP.Open ();
			configManager.CountMatchLoseShowPack2 = 0;
		}

		if(configManager.BoughtPack3 == 0 && configManager.CountMatchLoseShowPack3 >= CC_Interface.Current.countMatchLosetoShowPack3){
			formPackIAP.idPack = 2;
			formPackIAP.Open ();
			configManager.CountMatchLoseShowPack3 = 0;
		}

		goldAll = goldEarns + goldLevel;
		// Every tenth match, once level 4 is reached, the rate form opens unless "rated" is 1.
		if (configManager.CountMatch % 10 == 0) {
			if (levelCheck >= 4 || configManager.LevelSelected >= 4) {
				if (PlayerPrefs.GetInt ("rated") != 1) {
					formRate.Open ();
				}
			}
		}


		// The gold is credited here, before the form opens. The count-up only displays it.
		configManager.Gold += goldEarns + goldLevel;
		MissionVIP.instance.CoinEarn += goldEarns + goldLevel;
		CheckSaleTransforms ();
		formEndGame.Open ();
		formEndGame.ShowReward ();
		StartCoroutine (IEIncCoins (goldEarns + goldLevel, goldStart, formEndGame.txt_GoldTotal, 0.1f));
		// && binds before ||. Doubling applies when the double purchase is owned and the doubled
		// badge is hidden, or whenever isDoubleRewarded is set.
		if (PlayerPrefs.GetInt ("iap_double", 0) == 1 && formEndGame.img_chugnnhan.gameObject.activeInHierarchy == false || configManager.isDoubleRewarded) {
			if (formEndGame.btn_VideoCoin.gameObject.activeInHierarchy) {
				formEndGame.btn_VideoCoin.gameObject.SetActive (false);
			}
			AddDoubleCoins ();
			// The stage popup's x2 video doubles only this match.
			configManager.isDoubleRewarded = false;
		}
	}

	public void CheckSaleTransforms()
	{
		// For hero 1 at LvChar 2 to 18, this looks at the cost of the next transform, so
		// lstCostGoku needs at least 20 entries. If no sale is flagged and gold lies between 30%
		// and 50% of the cost, it flags the sale, resets the timer and opens the sale purchase.
		// Once flagged, it shows the sale button instead. A cost of 10000 gives a window of 3000
		// to 5000.
		if (configManager.IndexHero == 1 && configManager.LvChar >= 2 && configManager.LvChar < 19) {
			if (PlayerPrefs.GetInt ("sale_trans_goku_id_" + (configManager.LvChar + 1) + "") == 0) {

				int g_min = (int)(lstCostGoku [configManager.LvChar + 1] * 0.3f);
				int g_max = (int)(lstCostGoku [configManager.LvChar + 1] * 0.5f);
				if (configManager.Gold >= g_min && configManager.Gold <= g_max) {
					int value = (int)(lstCostGoku [configManager.LvChar + 1] * 0.8f);
					PlayerPrefs.SetInt ("sale_trans_goku_id_" + (configManager.LvChar + 1) + "", 1);
					TimerManager.current.ResetTime ();
					formEndGame.OnClickBuyHereosSale ();
				}
			} else if (PlayerPrefs.GetInt ("sale_trans_goku_id_" + (configManager.LvChar + 1) + "") == 1) {
				btn_SaleHeroes.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Adds goldAll a second time and counts the label up from 15 below double: goldAll 300 counts
	/// from 585 to 600. TimeWatchVideo stops rising at 10.
	/// </summary>
	public void AddDoubleCoins(){
		configManager.Gold += goldAll;
		if (MissionVIP.instance.TimeWatchVideo < 10) {
			MissionVIP.instance.TimeWatchVideo += 1;
		}

		formEndGame.img_chugnnhan.gameObject.SetActive (true);
		if (formEndGame.btn_VideoCoin.gameObject.activeInHierarchy) {
			formEndGame.btn_VideoCoin.gameObject.SetActive (false);
		}
		formEndGame.img_chugnnhan.GetComponent<Animator> ().Play ("playdoublecoin");
		StartCoroutine (IEIncCoins (goldAll * 2, goldAll * 2 - 15, formEndGame.txt_GoldTotal, 0.1f));
	}

	public void SetNotEnoughMana(){
		formInfor.ShowNotEnoughMana ();
		if (gameView.gameManager.isTesting == false) {
			soundUI.PlayListSoundUi (0);
		}
	}

	//Move Object to pos
	public IEnumerator MoveObjectTodir(GameObject obj, Vector3 dir, int timeDelay, int typesChar){
		// Tween time is 0.08 seconds per unit of x distance from that side's start position (type
		// 0 is the player, any other value the enemy), so 10 units take 0.8 seconds. After wave 1,
		// the finished move clears isChangeMap, which lets Update regenerate mana again.
		yield return new WaitForSeconds (timeDelay);
		float distance;
		if (typesChar == 0){
			distance = Mathf.Abs (dir.x - posStartPlayer.x);
		}
		else{
			distance = Mathf.Abs (dir.x - PosStartEnemy.x);
		}
		obj.transform.DOMove (dir, distance * 0.08f).SetEase(Ease.InOutQuad).OnComplete(()=> {
			if(gameView.WaveCurrent > 1){
				gameView.isChangeMap = false;
			}
		});
	}
}
