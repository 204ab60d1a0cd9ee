/*
 * Debug panel that writes typed values directly into saved progress. OK applies each filled field
 * in turn and then closes the form.
 */
using UnityEngine;
using UnityEngine.UI;


public class FormCheat : FormBase
{
    public InputField ip_LevelGoku;

    public InputField ip_Coins;

    public InputField ip_transGoku;

    public InputField ip_OpenVegeta;

    public InputField ip_beans;

    public ConfigManager configManager;

    public override void Open()
    {
       
        base.Open();
    }

    public void OnClickClearData()
    {
        // Wipes every PlayerPrefs key, not only the keys touched by this form.
        PlayerPrefs.DeleteAll();
    }

    public void BuyIAPFree()
    {
        // FormCoins purchase methods check this flag to call the success callback immediately
        // after PurchaseItem.
        UIManager.instance.isHackBuyIAP = true;
    }

    public void AddGem()
    {
        configManager.Gem += 1000;
    }

    public void SetlevelStoryVegeta()
    {
        configManager.LevelCurrent = 30;
        configManager.LevelPre = 29;
    }

    public void OK()
    {
        
        // An empty field or a literal "0" is skipped, so a cleared field leaves the saved value
        // unchanged.
        if (ip_LevelGoku.text != string.Empty && ip_LevelGoku.text != "0")
        {
            int lv = Core.Util.Utils.GetInt(ip_LevelGoku.text);
            configManager.LevelMax = lv;
        }

        if (ip_Coins.text != string.Empty && ip_Coins.text != "0")
        {
            int gold = Core.Util.Utils.GetInt(ip_Coins.text);
            configManager.Gold = gold;
        }

        if(ip_transGoku.text != string.Empty && ip_transGoku.text != "0")
        {
            int transGoku = Core.Util.Utils.GetInt(ip_transGoku.text);
            // The hero level and the beans are only ever raised; a smaller number typed here is
            // ignored.
            if (transGoku > configManager.LvChar)
            {
                configManager.LvChar = transGoku;
            }
        }

        if (ip_beans.text != string.Empty && ip_beans.text != "0")
        {
            int beans = Core.Util.Utils.GetInt(ip_beans.text);
            int beanGlobal = PlayerPrefs.GetInt("beans", 0);
            if (beans > beanGlobal)
            {
                beanGlobal = beans;
                PlayerPrefs.SetInt("beans", beanGlobal);
            }
        }

        // Any non-empty text, even "0", triggers the calls for index 2.
        if (ip_OpenVegeta.text != string.Empty)
        {
            Core.Model.DataManager.SetUnlockTrans(2, 1);
            Core.Model.DataManager.SetLevelCharacter(2, 1);
        }

        Close();
    }

    public override void Close()
    {
        base.Close();
    }
}
