using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads and saves the achievement list in PlayerPrefs.
/// </summary>
public class AchievementFactory
{
    const string KEY = "achievement_list";

    /// <summary>
    /// The saved list, or the default achievements when nothing is saved. Id 0 is the first win.
    /// </summary>
    public List<Achievement> Load()
    {
        string json = PlayerPrefs.GetString(KEY, string.Empty);
        if (json != string.Empty)
        {
            return JsonMapper.ToObject<List<Achievement>>(json);
        }
        return new List<Achievement> { new Achievement { StrInfor = "Win your first match" } };
    }

    /// <summary>
    /// Marks achievement id revealed and saves the whole list.
    /// </summary>
    public void SaveReveal(int id, List<Achievement> lst)
    {
        lst[id].IsRevaled = 1;
        PlayerPrefs.SetString(KEY, JsonMapper.ToJson(lst));
    }
}
