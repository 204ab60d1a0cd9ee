using System.Collections.Generic;
using ShadowWarriors2.Data;

/// <summary>
/// The daily task list, loaded from PlayerPrefs on first use.
/// </summary>
public class DailyrewardData
{
    static DailyrewardData _instance;

    public List<DailyReward> lst;

    public static DailyrewardData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DailyrewardData { lst = new DailyrewardFactory().Load() };
            }
            return _instance;
        }
    }
}
