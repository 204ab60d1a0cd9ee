/*
 * Holds VIP mission counters in a single MissionVIP that survives scene loads. Each counter
 * property reads and writes PlayerPrefs directly on every get and set, so the values are stored
 * there rather than in the object, and an unset key reads as 0.
 */
using UnityEngine;

/// <summary>
/// VIP mission progress, kept in PlayerPrefs. Lives across scene loads.
/// </summary>
public class MissionVIP : MonoBehaviour
{
    /// <summary>
    /// Null until the first MissionVIP runs Awake.
    /// </summary>
    public static MissionVIP instance;

    /// <summary>Set from ConfigManager.Vip, which saves it.</summary>
    public int VipCurrent;

    public int OpenSSJGoku
    {
        get { return PlayerPrefs.GetInt("vip_openSSJGoku", 0); }
        set { PlayerPrefs.SetInt("vip_openSSJGoku", value); }
    }

    public int CoinEarn
    {
        get { return PlayerPrefs.GetInt("vip_coinEarn", 0); }
        set { PlayerPrefs.SetInt("vip_coinEarn", value); }
    }

    public int MatchWin
    {
        get { return PlayerPrefs.GetInt("vip_matchWin", 0); }
        set { PlayerPrefs.SetInt("vip_matchWin", value); }
    }

    public int TimeWatchVideo
    {
        get { return PlayerPrefs.GetInt("vip_timeWatchVideo", 0); }
        set { PlayerPrefs.SetInt("vip_timeWatchVideo", value); }
    }

    public int SpentDollar
    {
        get { return PlayerPrefs.GetInt("vip_spentDollar", 0); }
        set { PlayerPrefs.SetInt("vip_spentDollar", value); }
    }

    void Awake()
    {
        // A later copy, such as one coming with a reloaded scene, destroys its whole GameObject
        // and returns, so the first instance stays the only one.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
