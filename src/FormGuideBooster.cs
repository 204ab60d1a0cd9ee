/*
 * Booster guide popup that offers a rewarded video or jumps to shop tab 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class FormGuideBooster : PopupBase {
    public int idBooster = 1;
    public override void Open()
    {
        base.Open();
    }

    public override void Close()
    {
        base.Close();
    }

    public void WatchVideoToEarnBooster()
    {
            CC_Interface.Current.ShowVideoAd(11);
    }

    public void GotoShop()
    {
        // Opens the shop on tab 3 through the tab bar, then closes this popup.
        UIManager.instance.formTab.OpenShop(3);
        Close();
    }
}
