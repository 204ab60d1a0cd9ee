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
    /// Pays the day's reward and records that today's gift is claimed.
    /// </summary>
    public void ClaimOn()
    {
        ConfigManager.instance.Gold += gold;
        ConfigManager.instance.Gem += gem;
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
