using System;
using UnityEngine;

/// <summary>
/// Counts down the hero-sale offer. When it runs out the offer ends: its
/// "sale_trans_goku_id_" key moves from 1 (shown) to 2 (over) and the sale button hides.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public static TimerManager current;

    /// <summary>Length of the offer in seconds.</summary>
    public int timeSale = 86400;

    const string KEY = "sale_time_end";

    DateTime timeEnd = DateTime.MaxValue;

    void Awake()
    {
        current = this;
        long end;
        if (long.TryParse(PlayerPrefs.GetString(KEY, string.Empty), out end))
        {
            timeEnd = DateTime.FromBinary(end);
        }
    }

    /// <summary>
    /// Restarts the countdown; the end time is saved so it carries over a relaunch.
    /// </summary>
    public void ResetTime()
    {
        timeEnd = UnbiasedTime.Instance.Now().AddSeconds(timeSale);
        PlayerPrefs.SetString(KEY, timeEnd.ToBinary().ToString());
    }

    void Update()
    {
        if (timeEnd > UnbiasedTime.Instance.Now())
        {
            return;
        }
        timeEnd = DateTime.MaxValue;
        PlayerPrefs.DeleteKey(KEY);
        string key = "sale_trans_goku_id_" + (ConfigManager.instance.LvChar + 1);
        if (PlayerPrefs.GetInt(key) == 1)
        {
            PlayerPrefs.SetInt(key, 2);
        }
        if (GameManager.instance != null)
        {
            GameManager.instance.btn_SaleHeroes.gameObject.SetActive(false);
        }
        else if (UIManager.instance != null)
        {
            UIManager.instance.formHome.btnSaleHeroes.gameObject.SetActive(false);
        }
    }
}
