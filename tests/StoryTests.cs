/*
 * Checks the story map and its stage popup: which level buttons are unlocked, the enemies and
 * rewards the popup shows, booster selection, the booster guide video with its shop link, and the
 * doubled-reward video. Tests act through the same Run, Show and Get helpers, and reward coin
 * ranges are recomputed with Coin from the roll bounds 180 and 199 and a level scale. Tips loads
 * the expected tip lines from the game's tiplocation.xml so that a shown tip can be matched
 * against them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The story map and stage popup, boosters from the guide, the doubled reward.
/// </summary>
public class StoryTests : GameTest
{
    /// <summary>
    /// Returns every child of the XML root as "Tips: " plus the given attribute, and a child
    /// without that attribute yields just the prefix.
    /// </summary>
    static string[] Tips(string attr)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", "tiplocation.xml");
        return XDocument.Load(file).Root.Elements().Select(e => "Tips: " + (string)e.Attribute(attr)).ToArray();
    }

    /// <summary>
    /// Truncates toward zero like the game's int cast, so Coin(199, 3.5f) is 696 from 696.5.
    /// </summary>
    static int Coin(int roll, float scale)
    {
        return (int)(roll * scale);
    }

    [Fact]
    public void QuickPlayOpensTheMapAtLevelMaxAndPlayLoadsGamePlay()
    {
        Home(25);
        // Buying booster 0 first gives 5 of booster 1 for the booster checks below.
        Run("click FormCoins.BuyBooster 0");
        PopupLevel pop = Get<PopupLevel>();
        // Distinct sprites let the enemy images be matched by reference.
        for (int i = 0; i < 4; i++) pop.lstSprs[i] = new Sprite();
        Run("click FormHome.QuickPlay");
        FormStoryPlay story = Get<FormStoryPlay>();
        // With level 25 reached, buttons 0 to 25 of the 100 are unlocked.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => i <= 25), story.lstBtnLevel.Select(b => b.isUnlocked));
        Assert.Equal("2", Show("FormStoryPlay.scroll_Goku.StartingScreen"));
        Assert.Equal("25", Show("ConfigManager.LevelSelected"));
        // Quick play selects level index 25, which is shown one-based as LEVEL 26.
        Assert.Equal("LEVEL 26", Show("PopupLevel.txtLevel"));
        // level 25: enemies [1, 2], bonus "2-1-1-0-0", first bonus 350
        for (int i = 0; i < 4; i++)
        {
            Transform f = pop.lst_frames_Boss[i].transform;
            // With two enemies, frames 0 and 1 show an enemy image and frames 2 and 3 show their
            // other child.
            Assert.Equal(i < 2, f.GetChild(0).gameObject.activeSelf);
            Assert.Equal(i >= 2, f.GetChild(1).gameObject.activeSelf);
        }
        Assert.Same(pop.lstSprs[1], pop.lst_frames_Boss[0].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().overrideSprite);
        Assert.Same(pop.lstSprs[2], pop.lstImgEnemy2[0].overrideSprite);
        Assert.Same(pop.lstSprs[1], pop.lstImgEnemy2[1].overrideSprite);
        Assert.False(pop.lstImgSetEnemy[0].gameObject.activeSelf);
        int coin = Config.rewardCoin;
        // The reward is doubled here: 2 × 630 to 2 × 696, that is 1260 to 1392, and always even.
        Assert.InRange(coin, 2 * Coin(180, 3.5f), 2 * Coin(199, 3.5f));
        Assert.Equal(0, coin % 2);
        Assert.Equal("+" + coin, Label(pop.lstImgReward[0]));
        // Reward slots 1 to 3 show for the 2-1-1 part of the bonus, and the zero entries stay
        // hidden.
        Assert.Equal(new[] { true, true, true, false, false }, pop.lstImgReward.Skip(1).Select(r => r.gameObject.activeSelf));
        Assert.Equal("+2", Label(pop.lstImgReward[1]));
        Assert.Equal("True", Show("PopupLevel.img_GiftFirstBonus.gameObject"));
        Assert.Equal("+350", Label(pop.img_GiftFirstBonus));
        Assert.Equal("Your Hero: G-SSJ 2", Show("PopupLevel.txt_YourSSj"));
        // Red while the hero's G-SSJ 2 is under the recommended G-SSJ 8, while level 0 below shows
        // green.
        Assert.Equal(Color.red, pop.txt_YourSSj.color);
        Assert.Equal("Recomended: G-SSJ 8", Show("PopupLevel.txt_RecommendSSJ"));

        Assert.Equal("5", Show("PopupLevel.txt_IndexBooster1"));
        // Each select toggles booster 1: ticking shows one fewer (4), and unticking restores 5.
        Assert.Equal("4", Run("click PopupLevel.SelectBooster 1", "show PopupLevel.txt_IndexBooster1"));
        Assert.Equal("5", Run("click PopupLevel.SelectBooster 1", "show PopupLevel.txt_IndexBooster1"));
        Assert.Equal("False", Show("PopupLevel.IsCheckBooster1"));
        Assert.Equal("4", Run("click PopupLevel.SelectBooster 1", "show PopupLevel.txt_IndexBooster1"));

        Run("click PopupLevel.OnclickPlay");
        // Play takes the ticked booster from the saved count and marks it as in use.
        Assert.Equal("4", Show("ConfigManager.AmountOfBooster1"));
        Assert.Equal("True", Show("ConfigManager.isUsingBooster1"));
        Assert.Equal("False", Show("FormTab.isOpened"));
        Run("wait 1.5");
        Assert.Equal("True", Show("PopupLevel.txt_Vs.gameObject"));
        // Tips are taken from the English textE attribute.
        Assert.Contains(Show("PopupLevel.txt_Tips"), Tips("textE"));
        Run("wait 3");
        Assert.Equal("GamePlay", PlayerLoop.ActiveScene);
        Assert.Equal("25", Show("ConfigManager.LevelSelected"));
        Assert.Equal("780", Show("GameManager.goldLevel"));
    }

    [Fact]
    public void LowerLevelsPayLessLockedOnesOpenNothingAndAClaimedGiftHides()
    {
        Home(25);
        Run("click FormHome.QuickPlay", "click PopupLevel.ClosePopup");
        FormStoryPlay story = Get<FormStoryPlay>();
        // Index 26 is past the unlocked range, so no popup opens.
        story.lstBtnLevel[26].OnClick();
        Assert.Equal("False", Show("PopupLevel.isOpened"));

        story.lstBtnLevel[23].OnClick();
        Assert.Equal("LEVEL 24", Show("PopupLevel.txtLevel"));
        // Level index 23 scales by 1 + 2.3, giving 594 to 656, less 100.
        Assert.InRange(Config.rewardCoin, Coin(180, 1 + 23 * 0.1f) - 100, Coin(199, 1 + 23 * 0.1f) - 100);

        Run("click PopupLevel.ClosePopup");
        PlayerPrefs.SetInt("firstMatchBonus_1_level_20", 1);
        story.lstBtnLevel[20].OnClick();
        // With level 20's first-match bonus already claimed, the range is 540 to 597 less 150, and
        // the gift is hidden.
        Assert.InRange(Config.rewardCoin, Coin(180, 3f) - 150, Coin(199, 3f) - 150);
        Assert.Equal("False", Show("PopupLevel.img_GiftFirstBonus.gameObject"));

        // level 9 has four enemies; the next one-enemy level shows none of them
        Run("click PopupLevel.ClosePopup");
        story.lstBtnLevel[9].OnClick();
        Run("click PopupLevel.ClosePopup");
        // Opening level 0 after level 9 checks that the four-enemy images are cleared.
        story.lstBtnLevel[0].OnClick();
        Assert.Equal(Color.green, Get<PopupLevel>().txt_YourSSj.color);
        Assert.DoesNotContain(Get<PopupLevel>().lstImgEnemy4, i => i.gameObject.activeSelf);
    }

    [Fact]
    public void TipsOfAnUnlistedLanguageAreInEnglish()
    {
        // The variable stays set for the rest of the process, and the unlisted language must fall
        // back to the textE tips.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "French");
        Home(0);
        Run("click FormHome.QuickPlay", "click PopupLevel.OnclickPlay", "wait 1.5");
        Assert.Contains(Show("PopupLevel.txt_Tips"), Tips("textE"));
    }

    [Fact]
    public void BoosterGuideVideoGivesATickedBoosterAndItsShopButtonOpensTab3()
    {
        Home(0);
        // Selecting booster 2 with none owned opens the guide instead of ticking it.
        Run("click FormHome.QuickPlay", "click PopupLevel.SelectBooster 2");
        Assert.Equal("True", Show("FormGuideBooster.isOpened"));
        Run("click FormGuideBooster.WatchVideoToEarnBooster", "wait 0.1");
        Assert.Equal("False", Show("FormGuideBooster.isOpened"));
        // The video grants one booster 2 and ticks it at once, shows the gift as id 1 with +1, and
        // counts one watched video for the VIP mission.
        Assert.Equal("1", Show("ConfigManager.AmountOfBooster2"));
        Assert.Equal("True", Show("PopupLevel.IsCheckBooster2"));
        Assert.Equal("0", Show("PopupLevel.txt_IndexBooster2"));
        Assert.Equal("True", Show("FormGiftReward.isOpened"));
        Assert.Equal("1", Show("FormGiftReward.idGift"));
        Assert.Equal("+1", Show("FormGiftReward.txt_Gift"));
        Assert.Equal("1", Show("MissionVIP.TimeWatchVideo"));

        // GotoShop closes the guide and the story map and opens the shop with only scroll 3
        // active.
        Run("click FormGiftReward.OnClickOk", "click PopupLevel.SelectBooster 1", "click FormGuideBooster.GotoShop");
        Assert.Equal("False", Show("FormGuideBooster.isOpened"));
        Assert.Equal("False", Show("FormStoryPlay.isOpened"));
        Assert.Equal("True", Show("FormCoins.isOpened"));
        Assert.Equal(new[] { false, false, false, true }, Get<FormCoins>().lstScrolls.Select(s => s.gameObject.activeSelf));
    }

    [Fact]
    public void DoubleRewardVideoShowsTheX2BadgeAndHidesItsButton()
    {
        Home(0);
        Run("click FormHome.QuickPlay");
        Assert.Equal("False", Show("PopupLevel.txt_X2.gameObject"));
        Assert.Equal("True", Show("PopupLevel.btnDoubleReward.gameObject"));
        // The x2 video sets isDoubleRewarded, shows the badge and hides its button.
        Run("click PopupLevel.WatchVideoToX2Reward", "wait 0.1");
        Assert.Equal("True", Show("PopupLevel.txt_X2.gameObject"));
        Assert.Equal("False", Show("PopupLevel.btnDoubleReward.gameObject"));
        Assert.Equal("True", Show("ConfigManager.isDoubleRewarded"));
        Run("click PopupLevel.ClosePopup");
        // The doubled state carries over to another level opened from the map.
        Get<FormStoryPlay>().lstBtnLevel[0].OnClick();
        Assert.Equal("True", Show("PopupLevel.txt_X2.gameObject"));
        Assert.Equal("False", Show("PopupLevel.btnDoubleReward.gameObject"));
    }
}
