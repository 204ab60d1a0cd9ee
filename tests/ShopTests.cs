/*
 * Drives the game's shop, free-coin form, bundle packs and hero sale through Run command strings
 * ("click Form.Method arg", "wait seconds", "quit"). It reads form fields with Show and Get, and
 * checks the balances held in Config and PlayerPrefs. Balances start at 500 gold, 10 gems and 0
 * beans, as the unpaid checks show. Purchases stay unpaid until AppStore.SetPaidForTest(true) is
 * called. Press covers the unpaid path by checking that the purchase overlay appears at once and
 * is gone after the store answers, and checks made after Launch test what survives a relaunch.
 */
using System;
using Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Purchases, boosters for gems, shop and free-coin videos, like/rate, bundle offers, the hero sale.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// A store button: true when the overlay shows at once and is hidden again by the store's answer.
    /// </summary>
    bool Press(Action buy)
    {
        buy();
        // Read straight after the call with no Run in between, so shown is true only if the button
        // opened the overlay right away.
        bool shown = UIManager.instance.obj_panelIAP.activeSelf;
        // The short wait lets the store's answer arrive, and an unpaid answer must then hide the
        // overlay again.
        Run("wait 0.1");
        return shown && !UIManager.instance.obj_panelIAP.activeSelf;
    }

    [Fact]
    public void UnpaidPurchasesHideTheOverlayAndGrantNothing()
    {
        Run("click FormTab.OpenShop 0");
        FormCoins shop = Get<FormCoins>();
        // Product ids 2, 9, 15, 25 and 26 are the coin, bean, gem, remove-ads and double-coin
        // buttons used here, and each unpaid press must clear the overlay.
        Assert.True(Press(() => shop.BuyCoin(2)));
        Assert.True(Press(() => shop.BuyBeans(9)));
        Assert.True(Press(() => shop.BuyGems(15)));
        Assert.True(Press(() => shop.BuyRemoveAds(25)));
        Assert.True(Press(() => shop.BuyDoubleCoin(26)));
        Run("click FormCoins.RestorePurchase", "wait 0.1");
        // Calling the success handler directly must come back as an error, so gold is only granted
        // through a store answer.
        Assert.StartsWith("error:", Run("click ConfigManager.PurchaseSuccessCoin 2"));
        Assert.Equal(new[] { 500, 10, 0 }, new[] { Config.Gold, Config.Gem, Config.Beans });
        // Both flags read 0 when unset, so the sum is 0 only when neither remove-ads nor
        // double-coin was recorded.
        Assert.Equal(0, PlayerPrefs.GetInt("keytimeForever") + PlayerPrefs.GetInt("iap_double"));
    }

    [Fact]
    public void TheCheatPanelsFreePurchaseStillAsksTheStore()
    {
        // Even with the cheat panel's free-purchase switch on, the coin buy and the pack buy go to
        // the store, and unpaid answers leave the starting balances.
        Run("click FormCheat.BuyIAPFree", "click FormTab.OpenShop 0");
        Assert.True(Press(() => Get<FormCoins>().BuyCoin(2)));
        Run("click FormPackIAP.OnClickBuyPack", "wait 0.1");
        Assert.Equal(new[] { 500, 10, 0 }, new[] { Config.Gold, Config.Gem, Config.Beans });
    }

    [Fact]
    public void PaidCoinsGemsAndBeansGrantTheirListAmounts()
    {
        Run("click FormTab.OpenShop 0");
        // From here on the store answers every request as paid.
        AppStore.SetPaidForTest(true);
        Run("click FormCoins.BuyCoin 2");
        // Product 2 adds 6500 gold, so 500 + 6500 = 7000.
        Assert.Equal(7000, Config.Gold);
        Assert.Equal("Buy Gold Successfully!", Show("FormCoins.popInfor.txtInfor"));
        // A paid coin purchase also sets keytimeForever to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("keytimeForever"));
        CC_Interface.Current.saleEnable = 1;
        // asked in one frame, before the store's first answer: each answer grants its own product
        FormCoins shop = Get<FormCoins>();
        shop.BuyCoin(0);
        shop.BuyGems(15);
        shop.BuyBeans(9);
        Run("wait 0.1");
        // Product 0 adds 1200 gold, product 15 adds 30 gems and product 9 adds 3 beans, each
        // counted once, which gives 8700 gold, 40 gems and 3 beans.
        Assert.Equal(7000 + 1200 + 1500, Config.Gold);
        Assert.Equal(10 + 30, Config.Gem);
        Assert.Equal(3, Config.Beans);
        // Once all three answers are in, the overlay is hidden.
        Assert.Equal("False", Show("UIManager.obj_panelIAP"));
    }

    [Fact]
    public void PaidRemoveAdsAndDoubleCoinAreKept()
    {
        Run("click FormTab.OpenShop 0");
        AppStore.SetPaidForTest(true);
        Run("click FormCoins.BuyRemoveAds 25", "click FormCoins.BuyDoubleCoin 26");
        // The two purchases add 10000 gold together, so 500 + 10000 = 10500.
        Assert.Equal(10500, Config.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("keytimeForever"));
        Assert.Equal(1, PlayerPrefs.GetInt("iap_double"));
        // The remove-ads offer is hidden once it is bought.
        Assert.Equal("False", Show("FormCoins.obj_removeForever"));
        Launch();
        // Restoring on an intact save hides both offers without paying their gold a second time.
        Run("click FormTab.OpenShop 0", "click FormCoins.RestorePurchase", "wait 0.1");
        Assert.Equal("False", Show("FormCoins.obj_DoubleCoin"));
        Assert.Equal("False", Show("FormCoins.obj_removeForever"));
        Assert.Equal(10500, Config.Gold);
        // a restore on a cleared save grants what the store holds
        Run("click FormCheat.OnClickClearData");
        Launch();
        Run("click FormTab.OpenShop 0", "click FormCoins.RestorePurchase", "wait 0.1");
        // Gold reads 10500 again and the double-coin flag is set, so the restore on the cleared
        // save paid out once more.
        Assert.Equal(10500, Config.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("iap_double"));
    }

    [Fact]
    public void BoostersCostGemsOrSayNotEnough()
    {
        // Booster 0 on tab 3 costs 8 of the 10 gems and gives 5 of booster 1.
        Run("click FormTab.OpenShop 3", "click FormCoins.BuyBooster 0");
        Assert.Equal(2, Config.Gem);
        Assert.Equal(5, Config.AmountOfBooster1);
        Assert.Equal("+5", Show("FormGiftReward.txt_Gift"));
        Run("click FormCoins.BuyBooster 1");
        // With 2 gems left, booster 1 can't be bought and nothing is granted.
        Assert.Equal("Not Enough Gems", Show("FormCoins.popInfor.txtInfor"));
        Assert.Equal(0, Config.AmountOfBooster2);
        Config.Gem = 39;
        // Boosters 1, 2 and 3 together cost exactly the 39 gems, adding 10 to booster 1 and 15 to
        // booster 2, and the last gift shown is +10.
        Run("click FormCoins.BuyBooster 1", "click FormCoins.BuyBooster 2", "click FormCoins.BuyBooster 3");
        Assert.Equal(0, Config.Gem);
        Assert.Equal(15, Config.AmountOfBooster1);
        Assert.Equal(15, Config.AmountOfBooster2);
        Assert.Equal("+10", Show("FormGiftReward.txt_Gift"));
    }

    [Fact]
    public void ShopVideosPayAndCoolDownPastARelaunch()
    {
        Home();
        Run("click FormTab.OpenShop 0", "click FormCoins.WatchVideoToEarnCoins", "click FormCoins.WatchVideoToEarnGem",
            "click FormCoins.WatchVideoToEarnBeans", "wait 1.5");
        // Each video pays once: +200 gold, +1 gem and +1 bean.
        Assert.Equal(new[] { 700, 11, 1 }, new[] { Config.Gold, Config.Gem, Config.Beans });
        // Each cooldown runs five minutes, shown as h:mm:ss, and reads 0:04:58 after the 1.5 s
        // wait.
        Assert.Equal("0:04:58", Show("FormCoins.txt_TimeCoin"));
        Assert.Equal("0:04:58", Show("FormCoins.txt_TimeGems"));
        Assert.Equal("0:04:58", Show("FormCoins.txt_TimeBean"));
        // Back closes the shop.
        Run("click FormTab.OnClickBack");
        Assert.Equal("False", Show("FormCoins.isOpened"));
        Launch();
        // After the relaunch the saved cooldowns block all three videos, so balances stay put and
        // the timers keep counting.
        Run("click FormTab.OpenShop 0", "wait 0.5", "click FormCoins.WatchVideoToEarnCoins",
            "click FormCoins.WatchVideoToEarnGem", "click FormCoins.WatchVideoToEarnBeans", "wait 0.5");
        Assert.Equal(new[] { 700, 11, 1 }, new[] { Config.Gold, Config.Gem, Config.Beans });
        Assert.StartsWith("0:04:5", Show("FormCoins.txt_TimeCoin"));
        Assert.Equal("True", Show("FormCoins.obj_timewatchVideo_bean"));
    }

    [Fact]
    public void ShopVideoCooldownTakesOffTheTimeSpentInTheBackground()
    {
        Home();
        Run("click FormTab.OpenShop 0", "click FormCoins.WatchVideoToEarnCoins", "wait 1");
        // The loop is paused while the saved cooldown end is moved, so the form picks up the new
        // end when it resumes.
        PlayerLoop.Pause(true);
        // two minutes in the background: the saved end of the cooldown is now 178 s away
        PlayerPrefs.SetString("Watchedvideo_Shop", DateTime.Now.AddSeconds(178).ToString());
        PlayerLoop.Pause(false);
        Run("wait 0.1");
        // 178 s left is shown as 0:02:5x.
        Assert.StartsWith("0:02:5", Show("FormCoins.txt_TimeCoin"));
    }

    [Fact]
    public void InAMatchTheBeansVideoPaysOnceAndItsOkClosesTheShop()
    {
        // The match loads during the 8 s wait, and the second beans press falls inside the
        // cooldown and pays nothing.
        Run("click FormMenu.OnClickPlay", "wait 8", "click FormCoins.Open", "click FormCoins.WatchVideoToEarnBeans", "wait 1",
            "click FormCoins.WatchVideoToEarnBeans", "wait 1");
        Assert.Equal(1, Config.Beans);
        // The in-match bean counter shows the new total too.
        Assert.Equal("1", Show("GameManager.txt_Beans"));
        Assert.Equal("True", Show("FormCoins.obj_timewatchVideo_bean"));
        Assert.Equal("Congratulations!\n You have received +1 Bean", Show("FormCoins.popInfor.txtInfor"));
        // In a match, Ok on the reward popup also closes the shop.
        Run("click PopupInfor.OnClickOk");
        Assert.Equal("False", Show("FormCoins.isOpened"));
    }

    [Fact]
    public void FreeCoinVideosPayAndStartTheirOwnCooldowns()
    {
        // The free-coin form pays 200 gold and writes its five-minute cooldown with two hour
        // digits.
        Run("click FormTab.OpenFreeCoin", "click FormFreeCoins.WatchVideo", "wait 1.2");
        Assert.Equal(700, Config.Gold);
        Assert.Equal("+200", Show("FormGiftReward.txt_Gift"));
        Assert.StartsWith("00:04:5", Show("FormFreeCoins.txt_TimeCoin"));
        // The gem video's timer stays hidden until that video has been watched.
        Assert.Equal("False", Show("FormFreeCoins.obj_timeWatchVideo_gem"));
        // The gem video pays one gem and starts a ten-minute cooldown, and the coin video pressed
        // inside its cooldown pays nothing.
        Run("click FormFreeCoins.WatchVideoToEarnGem", "wait 1.2", "click FormFreeCoins.WatchVideo");
        Assert.Equal(700, Config.Gold);
        Assert.Equal(11, Config.Gem);
        Assert.StartsWith("00:09:5", Show("FormFreeCoins.txt_TimeGem"));
    }

    [Fact]
    public void LikePaysOnceAndRateThanks()
    {
        // Two like presses pay 200 only once and mark the label Claimed.
        Run("click FormTab.OpenFreeCoin", "click FormFreeCoins.LikePage", "click FormFreeCoins.LikePage");
        Assert.Equal(700, Config.Gold);
        Assert.Equal("Claimed", Show("FormFreeCoins.txt_LikePage"));
        // The claim survives a relaunch, and a further like press still pays nothing.
        Launch();
        Run("click FormTab.OpenFreeCoin", "click FormFreeCoins.LikePage", "click FormFreeCoins.Rate");
        Assert.Equal(700, Config.Gold);
        Assert.Equal("Claimed", Show("FormFreeCoins.txt_LikePage"));
        // Rating sets the rated flag and shows the thank-you popup.
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.Equal("Thank you!\n Wish you happy gaming", Show("FormFreeCoins.popupInfor.txtInfor"));
    }

    [Fact]
    public void HomesBundleButtonsOpenTheirPackWhichBuysThroughTheStore()
    {
        Home();
        // Button 0 opens the starter pack, whose gifts are gold, gems, beans and the two boosters,
        // in that order.
        Run("click FormHome.OpenPack 0", "wait 0.5");
        Assert.Equal("Starter Dragon Pack", Show("FormPackIAP.txt_CaptionPack"));
        Assert.Equal("[+15000, +20, +20, +3, +3]", Show("FormPackIAP.lst_TxtGift"));
        // The three pack countdowns start at two, four and eight hours.
        Assert.Equal("1:59:59", Show("FormPackIAP.txt_Time_Starter"));
        Assert.Equal("3:59:59", Show("FormPackIAP.txt_Time_Great"));
        Assert.Equal("7:59:59", Show("FormPackIAP.txt_Time_Ultra"));
        // Unpaid, the pack buy only shows and then hides the overlay.
        Assert.True(Press(Get<FormPackIAP>().OnClickBuyPack));
        Assert.Equal(500, Config.Gold);
        AppStore.SetPaidForTest(true);
        Run("click FormPackIAP.OnClickBuyPack");
        // Paid, the starter pack adds 15000 gold, 20 gems, 20 beans and 3 of each booster.
        Assert.Equal(new[] { 15500, 30, 20, 3, 3 }, new[] { Config.Gold, Config.Gem, Config.Beans, Config.AmountOfBooster1, Config.AmountOfBooster2 });
        Assert.Equal(1, Config.BoughtPack1);
        // The pack form closes into a gift popup, and home hides the starter button.
        Assert.Equal("False", Show("FormPackIAP.isOpened"));
        Assert.Equal("True", Show("PopupGiftPack.isOpened"));
        Assert.Equal("False", Show("FormHome.lst_ObjPack.0"));
        // Button 2 opens the ultra pack with its larger gifts.
        Run("click FormHome.OpenPack 2");
        Assert.Equal("Ultra Dragon Pack", Show("FormPackIAP.txt_CaptionPack"));
        Assert.Equal("[+1000000, +200, +250, +30, +30]", Show("FormPackIAP.lst_TxtGift"));
    }

    [Fact]
    public void BundleCountdownsRestartWhenRunOutAndOutliveAQuit()
    {
        // Timers are saved as DateTime.ToBinary text: the starter's end is one second past and the
        // great pack's is 90 s ahead.
        PlayerPrefs.SetString("StarterPack_Timer", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
        PlayerPrefs.SetString("GreatPack_Timer", DateTime.Now.AddSeconds(90).ToBinary().ToString());
        Launch();
        Run("quit");
        Launch();
        Run("click FormPackIAP.Open", "wait 0.5");
        // A timer that has run out restarts at the full two hours, while an unexpired one keeps
        // counting with about 89 s left.
        Assert.Equal("1:59:59", Show("FormPackIAP.txt_Time_Starter"));
        Assert.StartsWith("0:01:2", Show("FormPackIAP.txt_Time_Great"));
        Run("quit");
        Launch();
        Run("click FormPackIAP.Open", "wait 0.5");
        // The restarted end is saved, so after another quit the starter keeps counting down
        // instead of starting over.
        Assert.StartsWith("1:59:5", Show("FormPackIAP.txt_Time_Starter"));
        Assert.StartsWith("0:01:2", Show("FormPackIAP.txt_Time_Great"));
    }

    [Fact]
    public void HeroSaleSellsTheNextTransformAtEightyPercent()
    {
        // This flag makes the hero sale offer show on home.
        PlayerPrefs.SetInt("sale_trans_goku_id_2", 1);
        Home();
        Assert.Equal("True", Show("FormHome.btnSaleHeroes.gameObject"));
        Run("click FormHome.OpenBuySaleHeroes");
        // The sale price 3,200 is 80% of 4000.
        Assert.Equal("3,200", Show("FormBuySales.txt_CostSale"));
        Run("click FormBuySales.OnClickUnlock");
        // With 500 gold the unlock fails with a not-enough-gold message, and nothing is taken.
        Assert.Equal("True", Show("FormBuySales.txt_NotCoins.gameObject"));
        Assert.Equal("Not Enough Gold!", Show("FormGuide.txt_des"));
        Assert.Equal(500, Config.Gold);
        Config.Gold = 4000;
        Run("click FormBuySales.OnClickUnlock");
        // 4000 - 3200 = 800, and the hero moves to LvChar 2.
        Assert.Equal(800, Config.Gold);
        Assert.Equal(2, Config.LvChar);
        // A finished sale hides its home button and closes the form.
        Assert.Equal("False", Show("FormHome.btnSaleHeroes.gameObject"));
        Assert.Equal("False", Show("FormBuySales.isOpened"));
        Assert.Equal("Congratulations!\n You buy success G-SSJ 3 Sanku.Z", Show("FormBuySales.popupIntor.txtInfor"));
    }
}
