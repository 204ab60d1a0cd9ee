/// <summary>
/// Hero shop: sells the next transform tier of the current hero for lstCostGoku[tier] gold.
/// </summary>
public class FormShop : FormBase
{
    public int[] lstCostGoku;
    public PopupInfor popInfor;

    /// <summary>
    /// With enough gold the next tier unlocks and the success popup shows; otherwise the
    /// not-enough-gold guide opens.
    /// </summary>
    public void OnClickBuy()
    {
        ConfigManager config = ConfigManager.instance;
        int tier = config.LvChar + 1;
        if (tier >= lstCostGoku.Length)
        {
            return;
        }
        UIManager.instance.PlaySoundClick();
        if (config.Gold >= lstCostGoku[tier])
        {
            config.Gold -= lstCostGoku[tier];
            config.LvChar = tier;
            popInfor.isSuccess = true;
            popInfor.Open();
        }
        else
        {
            UIManager.instance.formGuide.Open();
            UIManager.instance.formGuide.txt_des.text = UIConstant.GlobalData.notEnoughCoin;
        }
    }
}
