using System.Collections.Generic;

/// <summary>
/// The achievement list, loaded from PlayerPrefs on first use.
/// </summary>
public class AchievementData
{
    static AchievementData _instance;

    public List<Achievement> lst;

    public static AchievementData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AchievementData { lst = new AchievementFactory().Load() };
            }
            return _instance;
        }
    }
}
