using UnityEngine;

/// <summary>
/// One day of the 7-day gift: gold and gem are that day's reward (set in the scene).
/// </summary>
public class ItemGift : MonoBehaviour
{
    public int gold;
    public int gem;
    /// <summary>Highlight of the next day to claim.</summary>
    public GameObject eff_;
    public GameObject img_Gifted;

    /// <summary>
    /// Pays the day's reward, double from the second week on (the x2 badge), and records that
    /// today's gift is claimed.
    /// </summary>
    public void ClaimOn()
    {
        int times = 1 + PlayerPrefs.GetInt("nextWeek_DailyDay", 0);
        ConfigManager.instance.Gold += gold * times;
        ConfigManager.instance.Gem += gem * times;
        PlayerPrefs.SetInt(UIConstant.GlobalData.gifted_Day, 1);
    }

    /// <summary>
    /// Shows the claimed look.
    /// </summary>
    public void Gifted()
    {
        img_Gifted.SetActive(true);
        eff_.SetActive(false);
    }
}
