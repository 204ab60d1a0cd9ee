/*
 * Guide form whose buttons route to the free-coins panel or a shop. Before closing itself, it also
 * closes an open sales or hero-purchase form.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Form Guide
/// </summary>
public class FormGuide : FormBase
{
    UIManager uiManager;
    public Text txt_des;
    public Text txt_inButton;
    public Button[] lst_Btn;

    void Start()
    {
    }

    public override void Open()
    {
        base.Open();
        // When GameManager.instance exists, button 2 is shown and button 0 hidden; lst_Btn needs
        // at least three entries.
        if (GameManager.instance != null)
        {
            lst_Btn[2].gameObject.SetActive(true);
            lst_Btn[0].gameObject.SetActive(false);
        }
    }

    public override void Close()
    {
        base.Close();

    }

    public void OnclickClose()
    {
        Close();
    }

    public void GoToFreeCoins()
    {
        // When UIManager.instance is absent, this only closes.
        if (UIManager.instance != null)
        {
            uiManager = UIManager.instance;
            uiManager.formTab.OpenFreeCoin();

            if (uiManager.formBuySales.isOpened)
            {
                uiManager.formBuySales.Close();
            }
        }
        Close();
    }

    public void GoShop()
    {
        // With a UIManager, this opens shop tab 0; otherwise it falls back to GameManager's shop
        // form and closes its hero-purchase form.
        if (UIManager.instance != null)
        {
            uiManager = UIManager.instance;
            uiManager.formTab.OpenShop(0);

            if (uiManager.formBuySales.isOpened)
            {
                uiManager.formBuySales.Close();
            }
        }
        else
        {
            GameManager.instance.formShops.Open();
            if(GameManager.instance.formBuyHeroes.isOpened)
            {
                GameManager.instance.formBuyHeroes.Close();
            }
        }
        Close();
    }
}
