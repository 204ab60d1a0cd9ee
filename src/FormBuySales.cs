/*
 * Shows a discounted offer for the hero selected by idTransHero and lets the player buy it with
 * gold. Open fills the avatar, default price, level label and power, then stores a sale price of
 * 80% of the default in costSale. OnClickUnlock charges that price from ConfigManager, sets the
 * character level and closes, or shows a not-enough-coins guide. When GameManager.instance exists,
 * prices, buttons and sounds come from it; otherwise they come from UIManager and SoundOnMenu.
 * idTransHero must be set before Open, because every array lookup uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Util;
using Core.Model;

public class FormBuySales : FormBase
{
    public int idTransHero;

    public Sprite[] lstSprTrans;

    public Sprite[] lstSpr_SaleHeroes;

    public Text txt_CostSale;

    public Text txt_CostDefault;

    public Text txt_Soz;

    public Text txt_Power;

    public Image img_Avatar;

    public PopupInfor popupIntor;

    public int[] lstCostGoku;

    public Text txt_NotCoins;

    /// <summary>
    /// Written only by Open and charged by OnClickUnlock, so Open must run first to set the price.
    /// </summary>
    int costSale = 0;

    public override void Open()
    {
        img_Avatar.overrideSprite = lstSpr_SaleHeroes[idTransHero];
        int defaultCost = 0;
        if (GameManager.instance != null)
        {
            defaultCost = GameManager.instance.lstCostGoku[idTransHero];
        }
        else
        {
            defaultCost = UIManager.instance.formShop.lstCostGoku[idTransHero];
        }
        txt_CostDefault.text = "" + Utils.ConvertToMoneyString(defaultCost.ToString());
        txt_Soz.text = " " + (idTransHero + 1);
        // Power is read from this form's own lstCostGoku, not from the default-price source, and
        // multiplied by 450; for example, an entry of 2 shows 900.
        int atkLong = lstCostGoku[idTransHero] * 450;
        txt_Power.text = " " + Utils.ConvertToMoneyString(atkLong.ToString());

        // The cast truncates toward zero; for example, a default of 1234 gives 987.2, stored as
        // 987.
        costSale = (int)(defaultCost * 0.8f);
        txt_CostSale.text = "" + Utils.ConvertToMoneyString(costSale.ToString());
        base.Open();
    }

    public void OnClickUnlock()
    {
        ConfigManager cfgManager = ConfigManager.instance;

        if (cfgManager.Gold >= costSale)
        {
            cfgManager.Gold -= costSale;
            cfgManager.LvChar = idTransHero;

            popupIntor.strInfor = "Congratulations!\n " +
                "You buy success G-SSJ " + (idTransHero + 1) + " Sanku.Z";
            popupIntor.Open();

            Close();
            // LvChar was just set to idTransHero, so this deletes the key for idTransHero + 1, the
            // same number shown in the message.
            PlayerPrefs.DeleteKey("sale_trans_goku_id_" + (cfgManager.LvChar + 1));

            if(GameManager.instance != null)
            {
                GameManager.instance.btn_SaleHeroes.gameObject.SetActive(false);
                GameManager.instance.soundUI.PlayListSoundUi(6);
            }else{
                UIManager.instance.formHome.btnSaleHeroes.gameObject.SetActive(false);
              Singleton<SoundOnMenu>.Instance.PlaySound(Singleton<SoundOnMenu>.Instance.lstSoundUI[7]);
            }
        }
        else
        {
            // Skips everything while the message is already active, so repeated taps do not reopen
            // the guide or replay the sound.
            if (!txt_NotCoins.gameObject.activeInHierarchy)
            {
                txt_NotCoins.gameObject.SetActive(true);

                if(GameManager.instance != null){
                  GameManager.instance.soundUI.PlayListSoundUi(0);
                  GameManager.instance.formGuide.Open();
                  GameManager.instance.formGuide.txt_des.text = UIConstant.GlobalData.notEnoughCoin;
                }else{
                  UIManager.instance.formGuide.Open();
                  UIManager.instance.formGuide.txt_des.text = UIConstant.GlobalData.notEnoughCoin;
                  Singleton<SoundOnMenu>.Instance.PlaySound(Singleton<SoundOnMenu>.Instance.lstSoundUI[6]);
                }

            }
        }
    }

    public override void Close()
    {
        base.Close();
    }
}
