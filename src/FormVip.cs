using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP screen. vipPoint_Current is the player's VIP level (ConfigManager.Vip), which indexes lst_VipClass.
/// </summary>
public class FormVip : FormBase
{
    public VipClass[] lst_VipClass = new VipClass[10];
    public int vipPoint_Current;
    public Text txt_VipPoint;

    public override void Open()
    {
        LoadData(true);
        base.Open();
    }

    /// <summary>
    /// Levels 1 up to the current one are revealed; claims are read from "vip_claim_" + level.
    /// isRender also writes the level label.
    /// </summary>
    public void LoadData(bool isRender)
    {
        vipPoint_Current = ConfigManager.instance.Vip;
        for (int i = 0; i < lst_VipClass.Length; i++)
        {
            if (lst_VipClass[i] == null)
            {
                lst_VipClass[i] = new VipClass();
            }
            lst_VipClass[i].isRevealed = (i > 0 && i <= vipPoint_Current) ? 1 : 0;
            lst_VipClass[i].isClaim = PlayerPrefs.GetInt("vip_claim_" + i, 0);
        }
        if (isRender)
        {
            txt_VipPoint.text = "VIP " + vipPoint_Current;
        }
    }
}
