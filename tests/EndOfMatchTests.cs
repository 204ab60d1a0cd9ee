/*
 * Drives whole matches through the game's click and wait commands to check how a match ends: the
 * win or lose title, the end form, gold and gem rewards, revives by gems or video, and the popup
 * that keeps a level after a loss. Until polls in 0.1 s steps, Started waits for a running match,
 * KillEnemies and KillHero force the outcome, and BackToMap returns to the story map. FirstWin and
 * PlayAndLose chain these helpers, so each test runs them in order and each step expects the state
 * the previous one left. State is shared through the static Config, PlayerPrefs and
 * GameManager.instance.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The match's end, its result and rewards, the revive, keeping the level after a loss.
/// </summary>
public class EndOfMatchTests : GameTest
{
    /// <summary>
    /// Read again on every use rather than stored, so after a new match loads it gives that match's
    /// instance.
    /// </summary>
    static GameManager Game => GameManager.instance;

    /// <summary>
    /// Runs "wait 0.1" until the condition holds (at most 30 s of game time).
    /// </summary>
    void Until(Func<bool> done)
    {
        // At most 300 steps of 0.1 s, which is 30 s of game time. The condition is checked before
        // each step, so nothing waits when it already holds. The final assert turns a timeout into
        // a test failure instead of letting the test go on.
        for (int i = 0; i < 300 && !done(); i++) Run("wait 0.1");
        Assert.True(done());
    }

    /// <summary>
    /// Waits for the match to start (the opening title has ended).
    /// </summary>
    void Started()
    {
        // All three must hold. The GamePlay scene is active, its GameManager exists, and
        // isStartGaming is set, which MatchTests shows turns true only once the opening title has
        // closed.
        Until(() => PlayerLoop.ActiveScene == "GamePlay" && Game != null && Game.isStartGaming);
    }

    /// <summary>
    /// The game's damage path: every enemy of every wave takes its whole health.
    /// </summary>
    static void KillEnemies()
    {
        // The outer loop repeats the sweep, so enemies that appear only after earlier ones fall
        // are reached as well. The filter skips null and already dead enemies, and each enemy
        // takes exactly its remaining health.
        while (!Game.isEndGame)
            foreach (EnemyView e in PlayerLoop.FindAll<EnemyView>().Where(e => e != null && e.Health > 0))
                e.TakeDamage(e.Health);
    }

    /// <summary>
    /// The level's reward weights (set by the stage popup) made to roll the gem.
    /// </summary>
    static void GemRoll()
    {
        // Gem weight 100 and every other weight 0, so the weighted roll can only land on the gem.
        // Tests call this after Started, because the stage popup writes these weights before the
        // match begins.
        Config.percent_RwGem = 100;
        Config.percent_RwBooster1 = Config.percent_RwBooster2 = Config.percent_RwCapsule1 = Config.percent_RwCapsule2 = Config.percent_RwNotthing = 0;
    }

    static void KillHero()
    {
        // Deals the hero's whole current health, read from GameView, through PlayerView's own
        // damage method.
        Get<PlayerView>().TakeDamage(GameView.instance.Health, Vector2.zero, false);
    }

    /// <summary>
    /// From the end form back to the menu, until the story map is open.
    /// </summary>
    void BackToMap()
    {
        Run("click FormEndGame.OnClickBackMenu");
        // Get may return null before the menu scene has loaded, so the null check comes before
        // isOpened is read.
        Until(() => PlayerLoop.ActiveScene == "Menu" && Get<FormStoryPlay>() != null && Get<FormStoryPlay>().isOpened);
    }

    /// <summary>
    /// A fresh install's first Play (level 0), won, and back on the map.
    /// </summary>
    void FirstWin()
    {
        Run("click FormMenu.OnClickPlay");
        Win();
    }

    /// <summary>
    /// The match being loaded is won; back on the map.
    /// </summary>
    void Win()
    {
        // Started must come first, because KillEnemies loops until isEndGame is set and needs a
        // running match.
        Started();
        KillEnemies();
        Until(() => Get<FormEndGame>().isOpened);
        BackToMap();
    }

    /// <summary>
    /// Plays the popup's level, dies, declines the revive and comes back to the map.
    /// </summary>
    void PlayAndLose()
    {
        // Relies on the stage popup opening by itself once the map is back, as BackToMap leaves
        // it. Declining the revive with NoThanks leads on to the end form.
        Until(() => Get<PopupLevel>().isOpened);
        Run("click PopupLevel.OnclickPlay");
        Started();
        KillHero();
        Until(() => Get<FormSaveMe>().isOpened);
        Run("click FormSaveMe.OnClickNoThanks");
        Until(() => Get<FormEndGame>().isOpened);
        BackToMap();
    }

    [Fact]
    public void FirstWinShowsTitleAndEndFormThenTheMarkerMovesForward()
    {
        Run("click FormMenu.OnClickPlay");
        Started();
        // Fires the single skill every 0.7 s, at most 30 times, while the enemy side still has
        // health. The win is asserted straight after, so the loop must have emptied HealthEnemy.
        for (int i = 0; i < 30 && GameView.instance.HealthEnemy > 0; i++) Run("click ButtonSingleSkill.OnClickSkill", "wait 0.7");
        Assert.Equal("True", Show("GameManager.isWin"));
        Until(() => Get<FormTitle>().isOpened);
        Assert.Equal("YOU WIN", Show("FormTitle.txt_Title"));
        Until(() => Get<FormEndGame>().isOpened);
        Assert.Equal("False", Show("FormTitle.isOpened"));
        Assert.Equal("True", Show("FormEndGame.obj_FrameWin"));
        Assert.Equal("False", Show("FormEndGame.obj_frameLose"));
        Run("wait 2");
        // The first win of hero 1 pays 1000 + 1000 and points to the heroes shop; level 0's first bonus is 100 gold.
        Assert.Equal("2,000", Show("FormEndGame.txt_GoldTotal"));
        // The text under the first reward slot, read through Label at index 1, shows the same 2000
        // with a plus sign.
        Assert.Equal("+2000", Label(Game.lstReward[0].transform, 1));
        Assert.Equal("True", Show("FormTut.isOpened"));
        Assert.Equal(500 + 2000 + 100, Config.Gold);
        Assert.Equal(1, Config.LevelMax);
        // The bonus for hero 1 at level 0 is marked as claimed in PlayerPrefs, and none of the
        // store, unlock or rate prompts open on this first win.
        Assert.Equal(1, PlayerPrefs.GetInt("firstMatchBonus_1_level_0"));
        Assert.False(Get<FormUnlockVegeta>().isOpened || Get<FormPackIAP>().isOpened || Get<FormRate>().isOpened);

        BackToMap();
        // The marker's move is stored as LevelPre 0 to LevelCurrent 1. On the map the cat walks
        // for about 2.2 s and ends at (150, 40), mirrored on x. 1.5 s later the popup offers
        // LevelCurrent + 1, shown as "LEVEL 2".
        Assert.Equal(0, Config.LevelPre);
        Assert.Equal(1, Config.LevelCurrent);
        Run("wait 2.2");
        RectTransform cat = Get<FormStoryPlay>().lstCats[0].GetComponent<RectTransform>();
        Assert.Equal(new Vector2(150, 40), cat.anchoredPosition);
        Assert.True(cat.localScale.x < 0);
        Run("wait 1.5");
        Assert.Equal("LEVEL 2", Show("PopupLevel.txtLevel"));
    }

    [Fact]
    public void AReplayPaysLessNoClaimedGemOrBonusAndOnlyTheMatchAfterAStageVideoPaysDouble()
    {
        Run("click FormMenu.OnClickPlay");
        Started();
        // The weights are forced after Started, because the stage popup sets its own weights
        // before the match.
        GemRoll();
        Win();
        // A new install has 10 gems (the revive test shows "You have 10"), plus the one gem this
        // roll paid.
        Assert.Equal(10 + 1, Config.Gem);

        // After 4 s on the map, this opens level 0 again, watches the stage popup's double-reward
        // video, then plays.
        Run("wait 4", "click lstBtnLevel0/ButtonLevel.OnClick", "click PopupLevel.WatchVideoToX2Reward", "wait 0.1",
            "click PopupLevel.OnclickPlay");
        Started();
        Assert.Equal(0, Config.LevelSelected);
        GemRoll();
        int gold = Config.Gold;
        KillEnemies();
        Until(() => Get<FormEndGame>().isOpened);
        // Even with the gem forced again, the second reward slot stays hidden and the gem count
        // stays at 11. A gem already earned on this level is not paid again, and bonus 0 is not
        // paid either.
        Assert.False(Game.lstReward[1].activeSelf);
        Assert.Equal(11, Config.Gem);
        Assert.Equal("False", Show("GameManager.lstBonus.0"));
        // 180-199 less 50 for one level below the max, one enemy, plus 30 for level 0
        Assert.InRange(Game.goldAll, 130 + 30, 149 + 30);
        // Worked example: if goldAll is 170, gold rises by 340. The stage video's double is used
        // up by this match, so isDoubleRewarded is false again afterwards.
        Assert.Equal(gold + 2 * Game.goldAll, Config.Gold);
        Assert.False(Config.isDoubleRewarded);
        BackToMap();

        // A third replay with no video pays goldAll once. The end form's coin video then adds it
        // again, and the total is shown as 2 * goldAll with thousands separators, for example 2000
        // shown as "2,000".
        Run("wait 4", "click lstBtnLevel0/ButtonLevel.OnClick", "click PopupLevel.OnclickPlay");
        gold = Config.Gold;
        Started();
        KillEnemies();
        Until(() => Get<FormEndGame>().isOpened);
        Assert.Equal(gold + Game.goldAll, Config.Gold);
        Run("click FormEndGame.OnClickVideoCoin", "wait 3");
        Assert.Equal(gold + 2 * Game.goldAll, Config.Gold);
        Assert.Equal(string.Format("{0:N0}", 2 * Game.goldAll), Show("FormEndGame.txt_GoldTotal"));
        // After that video, img_chugnnhan shows and the video button is hidden.
        Assert.Equal("True", Show("FormEndGame.img_chugnnhan.gameObject"));
        Assert.Equal("False", Show("FormEndGame.btn_VideoCoin.gameObject"));
    }

    [Fact]
    public void WinningLevel7UnlocksHero2AndOpensThePackDownloadRateAndSalePrompts()
    {
        // Home(6, 2, 2700) and quick play open level index 6. CountMatch and PushEnable are both
        // set before the match starts, so its end sees them.
        Home(6, 2, 2700);
        Run("click FormHome.QuickPlay", "wait 1");
        Config.CountMatch = 29;
        CC_Interface.Current.PushEnable = 1;
        Run("click PopupLevel.OnclickPlay");
        Started();
        KillEnemies();
        Until(() => Get<FormEndGame>().isOpened);
        // Winning index 6 raises LevelMax to 7 and sets hero 2's unlock transform to 1, which
        // opens FormUnlockVegeta.
        Assert.Equal(7, Config.LevelMax);
        Assert.Equal(1, Core.Model.DataManager.GetUnlockTransform(2));
        Assert.True(Get<FormUnlockVegeta>().isOpened);
        Assert.True(Get<FormPackIAP>().isOpened);
        // Pack 0 is the one shown, and OpenedPack1 records that it was shown.
        Assert.Equal(0, Get<FormPackIAP>().idPack);
        Assert.Equal(1, Config.OpenedPack1);
        Assert.True(Get<FormDownload>().isOpened);
        Assert.True(Get<FormRate>().isOpened);
        // Gold now between 30% and 50% of the next transformation's 9,000: its sale opens once.
        Assert.InRange(Config.Gold, 2700, 4500);
        Assert.True(Get<FormBuySales>().isOpened);
        Assert.Equal(3, Get<FormBuySales>().idTransHero);
        // The sale is stored by transformation id, here 3, together with an end time.
        Assert.Equal(1, PlayerPrefs.GetInt("sale_trans_goku_id_3"));
        Assert.NotEqual("", PlayerPrefs.GetString("sale_time_end"));
    }

    [Fact]
    public void GemsThenAVideoReviveTheHeroUntilTheLimitThenTheMatchIsLost()
    {
        Run("click FormMenu.OnClickPlay");
        Started();
        GameView view = GameView.instance;
        KillHero();
        Until(() => Get<FormSaveMe>().isOpened);
        // The gem revive takes 2 of the 10 gems, leaving 8, and an info popup confirms it.
        Assert.Equal("You have 10", Show("FormSaveMe.txt_GemYouHave"));
        Run("click FormSaveMe.OnClickUseGem");
        Assert.Equal(8, Config.Gem);
        Assert.True(Get<PopupInfor>().isOpened);
        Run("click PopupInfor.OnClickOk", "wait 1");
        Assert.False(Get<FormSaveMe>().isOpened);
        // A revive restores full health and mana, keeps the match going and shows the hero again.
        Assert.Equal(view.MaxHealth, view.Health);
        Assert.Equal(view.MaxManaPL, view.Mana);
        Assert.False(Game.isEndGame);
        Assert.True(view.thePlayer.activeSelf);

        KillHero();
        Until(() => Get<FormSaveMe>().isOpened);
        // The second revive uses the video and costs no gems, so the count stays at 8.
        Run("click FormSaveMe.OnClickWatchVideo", "wait 0.1");
        Assert.True(Get<PopupInfor>().isOpened);
        Run("click PopupInfor.OnClickOk", "wait 1");
        Assert.Equal(view.MaxHealth, view.Health);
        Assert.False(Game.isEndGame);
        Assert.Equal(8, Config.Gem);

        // The third death shows no save-me form. After one gem revive and one video revive, the
        // match is lost at once.
        KillHero();
        Until(() => Get<FormTitle>().isOpened);
        Assert.False(Get<FormSaveMe>().isOpened);
        Assert.Equal("YOU LOSE", Show("FormTitle.txt_Title"));
        Until(() => Get<FormEndGame>().isOpened);
        Assert.Equal("True", Show("FormEndGame.obj_frameLose"));
        // A loss pays nothing: goldLevel is 0, the total reads "0", and gold stays at the starting
        // 500.
        Assert.Equal(0, Game.goldLevel);
        Run("wait 1");
        Assert.Equal("0", Show("FormEndGame.txt_GoldTotal"));
        Assert.Equal(500, Config.Gold);
    }

    [Fact]
    public void ALossMovesTheMarkerBackAndTheVideoOrGemsKeepTheLevel()
    {
        FirstWin();
        PlayAndLose();
        // One loss is counted in CountMatchLose and moves the marker back one level: LevelPre 1,
        // LevelCurrent 0. The first keep-level offer is video or coins, not gems.
        Assert.Equal(1, Config.CountMatchLose);
        Assert.Equal(1, Config.LevelPre);
        Assert.Equal(0, Config.LevelCurrent);
        PopupRemoveDown pop = Get<PopupRemoveDown>();
        Assert.True(pop.isOpened);
        Assert.True(pop.btnVideo.gameObject.activeSelf && pop.btnUseCoin.gameObject.activeSelf);
        Assert.False(pop.btnUseGem.gameObject.activeSelf);
        Run("wait 2.2");
        // At index 0 the cat stands at (0, 40), not mirrored, and the popup offers "LEVEL 1".
        RectTransform cat = Get<FormStoryPlay>().lstCats[0].GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0, 40), cat.anchoredPosition);
        Assert.True(cat.localScale.x > 0);
        Run("wait 1.5");
        Assert.Equal("LEVEL 1", Show("PopupLevel.txtLevel"));

        // The video brings the level back (LevelCurrent 1, LevelPre 0) and counts once in
        // MissionVIP's TimeWatchVideo.
        Run("click PopupRemoveDown.WatchVideoToRemove", "wait 1");
        Assert.False(pop.isOpened);
        Assert.Equal(1, Config.LevelCurrent);
        Assert.Equal(0, Config.LevelPre);
        Assert.Equal(1, MissionVIP.instance.TimeWatchVideo);
        // the stage popup, open already, now offers the kept level
        Assert.Equal("LEVEL 2", Show("PopupLevel.txtLevel"));

        // On the next loss, gems replace the video. Using them costs 2, keeps level 1 and sets
        // isCheckShowRemove back to 0.
        PlayAndLose();
        pop = Get<PopupRemoveDown>();
        Assert.True(pop.btnUseGem.gameObject.activeSelf);
        Assert.False(pop.btnVideo.gameObject.activeSelf);
        // the first win may have rolled a gem
        int gem = Config.Gem;
        Run("click PopupRemoveDown.UseGem", "wait 1");
        Assert.Equal(gem - 2, Config.Gem);
        Assert.Equal(1, Config.LevelCurrent);
        Assert.Equal(0, LoadSceneManager.current.isCheckShowRemove);
        Assert.False(pop.isOpened);

        // On the third loss, closing the popup without paying lets the drop to level 0 stand and
        // charges no gems.
        PlayAndLose();
        Assert.True(Get<PopupRemoveDown>().btnCancel.gameObject.activeSelf);
        Run("click PopupRemoveDown.OnClickClose");
        Assert.False(Get<PopupRemoveDown>().isOpened);
        Assert.Equal(0, Config.LevelCurrent);
        Assert.Equal(gem - 2, Config.Gem);
    }

    [Fact]
    public void CoinsOrAFreePassKeepTheLevelAndWithoutThePriceTheShopOpens()
    {
        FirstWin();
        PlayAndLose();
        // The coin button is disabled at once. A second later the price has been paid, leaving 600
        // gold, and level 1 is kept.
        Run("click PopupRemoveDown.UseCoin");
        Assert.False(Get<PopupRemoveDown>().btnUseCoin.interactable);
        Run("wait 1");
        Assert.Equal(600, Config.Gold);
        Assert.Equal(1, Config.LevelCurrent);

        // A free pass shows btnFreeVip. Using it spends the pass and keeps the level.
        Config.FreeRemovedown = 1;
        PlayAndLose();
        Assert.True(Get<PopupRemoveDown>().btnFreeVip.gameObject.activeSelf);
        Run("click PopupRemoveDown.FreeVipUse", "wait 1");
        Assert.Equal(0, Config.FreeRemovedown);
        Assert.Equal(1, Config.LevelCurrent);

        // With 1 gem, fewer than the 2 a gem keep costs, UseGem opens FormCoins at scroll 1
        // instead. It also closes the map and leaves the level at 0.
        Config.Gem = 1;
        PlayAndLose();
        Assert.False(Get<PopupRemoveDown>().btnFreeVip.gameObject.activeSelf);
        Run("click PopupRemoveDown.UseGem");
        Assert.True(Get<FormCoins>().lstScrolls[1].activeSelf);
        Assert.False(Get<FormStoryPlay>().isOpened);
        Assert.Equal(0, Config.LevelCurrent);

        // A relaunch keeps a free pass and starts the loss count again; a win moves the level up from 0 first.
        Config.FreeRemovedown = 1;
        Launch();
        Assert.Equal(1, Config.FreeRemovedown);
        Run("click FormMenu.OnClickPlay", "wait 1", "click FormHome.QuickPlay", "wait 1", "click PopupLevel.OnclickPlay");
        Win();
        PlayAndLose();
        Assert.Equal(1, Config.CountMatchLose);
        // With 1000 gold the coin price is not met, so FormCoins opens at its gold scroll, index
        // 0.
        Config.Gold = 1000;
        Run("click PopupRemoveDown.UseCoin");
        Assert.True(Get<FormCoins>().lstScrolls[0].activeSelf);
        Assert.Equal(1, Config.LevelCurrent);
    }
}
