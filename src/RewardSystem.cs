/*
 * Runs a seven-day login gift calendar kept in PlayerPrefs. Awake loads the claimed-day count and
 * the second-week flag, and every enable runs CheckDaily against the stored day. A later day
 * claims one more gift. The same day only redraws the claimed buttons and the next-gift preview,
 * except the first run, which claims day 1. lstButton and lst_SprGiftNext need at least seven
 * entries, since indexes up to 6 are read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardSystem : MonoBehaviour {

	public GameObject[] lstButton;
	int timeTotal;
	public DateTime TimeStart;
	public int countDay;

	public bool isShow;

	string key_start_day = "current_day";
	string key_start_year = "current_year";
	public static string key_data_daily_gift = "daily_gift_data";

	int day_open_gift;
	int dayGifted;

	public Text txt_NextDay;
	public Text txt_X2;

	public int nextWeek;

	public bool hasGifted = false;
	public PopupInfor popup_Infor;

	public static bool hasGift = false;

	public int countGifted;


	public Image img_NextGift;
	public Sprite[] lst_SprGiftNext;

	void Awake()
	{
		countGifted = PlayerPrefs.GetInt(key_data_daily_gift,0);
		nextWeek = PlayerPrefs.GetInt("nextWeek_DailyDay", 0);
	}


	void OnEnable()
	{
		CheckDaily ();
	}

	int day_start;
	int day_current;

	public void CheckDaily()
	{
		hasGift = false;
		countDay = PlayerPrefs.GetInt("Day0");

		if (PlayerPrefs.HasKey (key_start_day) == false) {
			PlayerPrefs.SetInt (key_start_day, DateTime.Today.DayOfYear);
			PlayerPrefs.SetInt (key_start_year, DateTime.Today.Year);
		}

		// Day 40 of year Y becomes Y × 1000 + 40; a day of the year never reaches 1000, so
		// comparing these numbers follows the calendar.
		day_start = PlayerPrefs.GetInt (key_start_year) * 1000 + PlayerPrefs.GetInt (key_start_day);
		day_current = DateTime.Today.Year * 1000 + DateTime.Today.DayOfYear;

		// The year and the day of the year are compared, so a new year is a later day.
		if (day_current == day_start) {

			// First launch: day 1 is claimed on the day the start day was recorded.
			if (countGifted == 0) {
				countGifted++;
				lstButton [countGifted - 1].GetComponent<ItemGift> ().ClaimOn ();
				lstButton [countGifted - 1].GetComponent<ItemGift> ().Gifted ();
				lstButton [countGifted].GetComponent<ItemGift>().eff_.SetActive(true);
				txt_NextDay.text = "DAY " + (countGifted+1);
				img_NextGift.overrideSprite = lst_SprGiftNext [countGifted];
				hasGifted = true;
				PlayerPrefs.SetInt (key_data_daily_gift,countGifted);
				PlayerPrefs.SetInt (key_start_day, DateTime.Today.DayOfYear);
			}else{

				for (int i = 0; i < lstButton.Length; i++) {
					if(i <= countGifted-1){
						lstButton [i].GetComponent<ItemGift> ().Gifted ();
					}
				}
				// After the seventh gift the preview wraps to day 1 and shows the double badge for
				// the coming week.
				if (countGifted < 7) {
					lstButton [countGifted].GetComponent<ItemGift>().eff_.SetActive(true);
					txt_NextDay.text = "DAY " + (countGifted+1);
					img_NextGift.overrideSprite = lst_SprGiftNext [countGifted];

					if(nextWeek == 1){
						txt_X2.GetComponent<Animator>().Play("anim_textScale");
						txt_X2.gameObject.SetActive(true);
					}

					hasGifted = true;
				} else {
					txt_NextDay.text = "DAY 1";
					img_NextGift.overrideSprite = lst_SprGiftNext [0];
					txt_X2.gameObject.SetActive(true);
					txt_X2.GetComponent<Animator>().Play("anim_textScale");
				}

			}
		} else if(day_current > day_start) {
			// After all seven days a new week starts at day 1 and pays double, as the badge shows.
			if (countGifted >= 7) {
				countGifted = 0;
				nextWeek = 1;
				PlayerPrefs.SetInt("nextWeek_DailyDay", 1);
			}
			// One claim per later day however long the gap: a player back after three days still
			// gets only the next gift.
			countGifted++;

			lstButton[countGifted-1].GetComponent<ItemGift>().ClaimOn();
			hasGifted = true;
			if(countGifted < 7){
				lstButton[countGifted].GetComponent<ItemGift>().eff_.SetActive(true);
				txt_NextDay.text = "DAY " + (countGifted+1);
				img_NextGift.overrideSprite = lst_SprGiftNext [countGifted];
				if(nextWeek == 1){
					txt_X2.gameObject.SetActive(true);
					txt_X2.GetComponent<Animator>().Play("anim_textScale");
				}
				
			}else {
				txt_NextDay.text = "DAY 1";
				img_NextGift.overrideSprite = lst_SprGiftNext [0];
				txt_X2.gameObject.SetActive(true);
			}

			for(int i = 0; i < lstButton.Length;i++){
				if(i <= countGifted-1){
					lstButton[i].GetComponent<ItemGift>().Gifted();
				}
			}
			// Storing today as the start sends a second enable on the same day to the redraw
			// branch instead of claiming again.
			PlayerPrefs.SetInt(key_start_day,DateTime.Today.DayOfYear);
			PlayerPrefs.SetInt(key_start_year,DateTime.Today.Year);
			PlayerPrefs.SetInt(key_data_daily_gift,countGifted);
		}
	}
}
