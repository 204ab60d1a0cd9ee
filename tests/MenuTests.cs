using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The title menu, news page, home and tab bar, Back, settings, the guide, dialogs, loading, leaderboard.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void FirstPlayGoesStraightIntoStageOneThroughTheLoadingScene()
    {
        Assert.Equal("True", Show("FormMenu.m_btnPlay.gameObject"));
        Assert.Equal("True", Show("FormMenu.m_imgLogo.gameObject"));
        Run("click FormMenu.OnClickPlay");
        Assert.Equal(1, PlayerPrefs.GetInt("isFirst_LaunchGame"));
        Assert.Equal("False", Show("FormMenu.isOpened"));
        Assert.Equal("False", Show("FormHome.isOpened"));
        Assert.Equal("True", Show("PopupLevel.isOpened"));
        Run("wait 4");
        Assert.Equal("GamePlay", PlayerLoop.ActiveScene);
    }

    [Fact]
    public void LoadingScreenCyclesItsDotsAndLoadsTheMenu()
    {
        Run("click FormMenu.OnClickPlay", "wait 4", "click FormEndGame.OnClickBackMenu", "wait 0.5");
        Assert.Equal("LOADING", Show("FormLoadingGame.txt_Dot"));
        Run("wait 0.5");
        Assert.Equal("LOADING.", Show("FormLoadingGame.txt_Dot"));
        Assert.Equal("GamePlay", PlayerLoop.ActiveScene);
        Run("wait 0.1");
        Assert.Equal("Menu", PlayerLoop.ActiveScene);
        Assert.Equal("True", Show("FormStoryPlay.isOpened"));
    }

    [Fact]
    public void LaterPlayOpensHomeAndTheTabBarWithTheSavedPurseAndBadgesOnlyForSomethingToClaim()
    {
        Config.Gold = 1500;
        Config.Gem = 25;
        Config.Beans = 3;
        Home();
        Run("wait 1");
        Assert.Equal("True True", Show("FormHome.cgForm.blocksRaycasts") + " " + Show("FormTab.cgForm.blocksRaycasts"));
        Assert.Equal("False", Show("FormMenu.isOpened"));
        Assert.Equal("True", Show("FormHome.isOpened"));
        Assert.Equal("True", Show("FormTab.isOpened"));
        Assert.Equal("1,500", Show("FormTab.txt_coins"));
        Assert.Equal("25", Show("FormTab.txt_Gems"));
        Assert.Equal("3", Show("FormTab.txt_beans"));
        Assert.Equal(new[] { 1, 0 }, new[] { Get<FormTab>().idTab, Get<FormTab>().tab_Prev });
        FormHome home = Get<FormHome>();
        Assert.False(home.notifi_archivement.activeSelf || home.notifi_daily.activeSelf || home.notifi_Vip.activeSelf);
        Assert.True(Array.TrueForAll(home.lst_ObjPack, p => p.activeSelf));
        Assert.True(home.btn_Goku.transform.GetChild(1).gameObject.activeSelf && home.btn_Goku.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(home.btn_Vegeta.transform.GetChild(1).gameObject.activeSelf);

        new AchievementFactory().SaveReveal(0, AchievementData.instance.lst);
        Config.CountMatch = 3;
        Config.Vip = 1;
        Config.BoughtPack2 = 1;
        Launch();
        Run("click FormMenu.OnClickPlay");
        home = Get<FormHome>();
        Assert.True(home.notifi_archivement.activeSelf && home.notifi_daily.activeSelf && home.notifi_Vip.activeSelf);
        Assert.Equal(new[] { true, false, true }, Array.ConvertAll(home.lst_ObjPack, p => p.activeSelf));
    }

    [Fact]
    public void NewsPageShowsOnTheFirstOpensInTheSystemLanguage()
    {
        Assert.Equal("True", Show("UIManager.obj_PageNews"));
        Assert.Equal("What's new", Show("PopupPaper.txt_Caption"));
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Vietnamese");
        Launch();
        Assert.Equal("Có gì mới", Show("PopupPaper.txt_Caption"));
        Assert.Equal("Tiếp", Show("PopupPaper.txtNext"));
        Launch();
        Assert.Equal("True", Show("UIManager.obj_PageNews"));
        Launch();
        Assert.Equal("False", Show("UIManager.obj_PageNews"));
        Assert.Equal(3, PlayerPrefs.GetInt("page_news_ver3.1"));
    }

    [Fact]
    public void BackFromEachScreenReturnsHomeAndFromHomeToTheTitle()
    {
        Home();
        string[] screens = { "FormTab.OpenShop 0", "FormCoins", "FormShop.Open", "FormShop", "FormTab.OpenFreeCoin", "FormFreeCoins",
            "FormVip.Open", "FormVip", "FormDailyReward.Open", "FormDailyReward", "FormAchievement.Open", "FormAchievement",
            "FormLuckyWheel.Open", "FormLuckyWheel", "FormHome.QuickPlay", "FormStoryPlay" };
        for (int i = 0; i < screens.Length; i += 2)
        {
            Run("click " + screens[i], "wait 1");
            Assert.Equal(screens[i + 1] + " True", screens[i + 1] + " " + Show(screens[i + 1] + ".isOpened"));
            Run("click FormTab.OnClickBack");
            if (screens[i + 1] == "FormStoryPlay")
            {
                Assert.Equal("False", Show("PopupLevel.isOpened"));
                Assert.Equal("True", Show("FormStoryPlay.isOpened"));
                Run("click FormTab.OnClickBack");
            }
            Assert.Equal(screens[i + 1] + " False", screens[i + 1] + " " + Show(screens[i + 1] + ".isOpened"));
            Assert.Equal("True", Show("FormHome.isOpened"));
            Assert.Equal(1, Get<FormTab>().idTab);
        }
        Run("click FormTab.OnClickBack");
        Assert.Equal("True", Show("FormMenu.isOpened"));
        Assert.Equal("False", Show("FormHome.isOpened"));
        Assert.Equal("False", Show("FormTab.isOpened"));
    }

    [Fact]
    public void SettingsPanelOpensAndClosesAgain()
    {
        Home();
        Run("click FormHome.OnSetting");
        Assert.Equal("True", Show("FormHome.pn_runSetting"));
        Run("click FormHome.OnSetting", "wait 1");
        Assert.Equal("False", Show("FormHome.pn_runSetting"));
        Run("click FormHome.OnSetting");
        Assert.Equal("True", Show("FormHome.pn_runSetting"));
    }

    [Fact]
    public void NotEnoughCoinsGuideOpensOnEachShortageAndLeadsToFreeCoinsOrTheShop()
    {
        Home();
        Run("click FormHome.OpenBuySaleHeroes", "click FormBuySales.OnClickUnlock", "click FormGuide.GoToFreeCoins");
        Assert.Equal(new[] { "False", "False", "True" }, new[] { Show("FormGuide.isOpened"), Show("FormBuySales.isOpened"), Show("FormFreeCoins.isOpened") });
        Run("wait 1", "click FormTab.OnClickBack", "click FormHome.OpenBuySaleHeroes", "click FormBuySales.OnClickUnlock");
        Assert.Equal("True", Show("FormGuide.isOpened"));
        Run("click FormGuide.GoShop");
        Assert.Equal(new[] { "False", "False", "True" }, new[] { Show("FormGuide.isOpened"), Show("FormBuySales.isOpened"), Show("FormCoins.isOpened") });
        Assert.Equal(0, Get<FormCoins>().indexOpenTab);
    }

    [Fact]
    public void DialogsCloseAndHandTheAnswerOn()
    {
        Home();
        PopupInfor popup = Get<FormCoins>().popInfor;
        bool? answer = null;
        popup.onAnswer = yes => answer = yes;
        foreach (string button in new[] { "OnClickYes", "OnClickNo", "OnClickOk" })
        {
            popup.Open();
            Run("click PopupInfor." + button);
            Assert.False(popup.isOpened || popup.gameObject.activeSelf);
            Assert.Equal(button == "OnClickYes" ? true : button == "OnClickNo" ? false : null, answer);
            answer = null;
        }
        PopupGift gift = Get<PopupGift>();
        gift.giftCoins = 100;
        gift.giftBeans = 2;
        Run("click PopupGift.Open");
        Assert.Equal("[+100, +2, +0]", Show("PopupGift.lstTextGift"));
        Run("click PopupGift.Close");
        Assert.False(gift.isOpened || gift.gameObject.activeSelf);
        gift.isGiftDaily = true;
        Run("click PopupGift.Open");
        Assert.False(gift.lstGift_3.activeSelf);
    }

    [Fact]
    public void SuccessMessageFollowsTheOpenForm()
    {
        Home();
        Config.LvChar = 2;
        PopupInfor popup = Get<FormCoins>().popInfor;
        Run("click FormShop.Open");
        popup.isSuccess = true;
        popup.Open();
        Assert.Equal("Congratulations!\n SSJ 3 has Unlocked", popup.txtInfor.text);
        Run("click PopupInfor.OnClickOk", "click FormTab.OnClickBack", "click FormTab.OpenShop 0");
        popup.isSuccess = true;
        popup.Open();
        Assert.Equal("Buy Gold Successfully!", popup.txtInfor.text);
        popup.Close();
        Assert.False(popup.isSuccess);
    }

    [Fact]
    public void LeaderboardOpensWithItsAnimationAndClosesBackHome()
    {
        Home();
        Run("click FormLeaderBoard.Open");
        Assert.Equal("True", Show("FormLeaderBoard.animBottom.gameObject"));
        Run("click FormLeaderBoard.CloseForm");
        Assert.Equal("False", Show("FormLeaderBoard.isOpened"));
        Assert.Equal("True", Show("FormHome.isOpened"));
    }
}
