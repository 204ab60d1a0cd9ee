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
    /// Levels 1 up to the current one are revealed, none claimed. isRender also writes the level label.
    /// </summary>
    public void LoadData(bool isRender)
    {
        vipPoint_Current = ConfigManager.instance.Vip;
        for (int i = 0; i < lst_VipClass.Length; i++)
        {
            lst_VipClass[i] = new VipClass { isRevealed = i > 0 && i <= vipPoint_Current ? 1 : 0 };
        }
        if (isRender)
        {
            txt_VipPoint.text = "VIP " + vipPoint_Current;
        }
    }
}
