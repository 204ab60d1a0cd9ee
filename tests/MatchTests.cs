/*
 * Plays matches through click, touch and wait commands and through direct calls, to check how a
 * match starts, touch movement, the in-game guide, each skill's mana and damage, enemy attacks,
 * pick-ups, mana regeneration, death, waves and the boss's health. Play enters a match at the
 * chosen level and hero tier. Strike, Drop and Press then act on the current match's objects found
 * through Get. Many asserts follow fixed waits, so the timing of each step is part of what is
 * checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A match's start, moving by touch, the guide, hero skills, enemy attacks, hits, pick-ups and HUD.
/// </summary>
public class MatchTests : GameTest
{
    GameView View { get { return Get<GameView>(); } }

    /// <summary>
    /// Into a match: the first launch's Play (stage 1), or with levelMax > 0 home at that level and hero tier, then
    /// quick play; waits until GameManager exists (its Start runs on the next frame).
    /// </summary>
    void Play(int levelMax = 0, int tier = 0, bool guide = false)
    {
        // Unless the guide is wanted, tutorial_trans is set to 1 first, the value the guide itself
        // leaves when it ends, so the match starts without it.
        if (!guide) PlayerPrefs.SetInt("tutorial_trans", 1);
        if (levelMax > 0)
        {
            Home(levelMax, tier);
            Run("click FormHome.QuickPlay", "click PopupLevel.OnclickPlay");
        }
        else Run("click FormMenu.OnClickPlay");
        // Polls in 0.02 s frames, at most 300 of them (6 s), until the match scene's GameManager
        // exists.
        for (int i = 0; i < 300 && Get<GameManager>() == null; i++) Run("wait 0.02");
    }

    /// <summary>The enemy's two-row strike (AIStates' second attack) put on the hero.</summary>
    void Strike()
    {
        Vector3 p = View.thePlayer.transform.position;
        // The first EnemyView found is the attacker, and the strike is aimed from the hero's
        // position to 5 units above it. The 0.05 s wait lets the hit land.
        Get<ActionSkill>().ActionSkill_BossPoints(1, p, p + new Vector3(0, 5, 0), Get<EnemyView>());
        Run("wait 0.05");
    }

    /// <summary>An item with that tag dropped on the hero through GameManager.InstanceCoins.</summary>
    void Drop(string tag)
    {
        GameObject item = new GameObject(tag, typeof(BoxCollider2D));
        item.tag = tag;
        // The item becomes a prefab and is spawned at the hero, so the 0.2 s wait covers its
        // pick-up. Items are told apart only by their tag.
        Get<GameManager>().InstanceCoins(PlayerLoop.Prefab(item), View.thePlayer.transform.position, 0, 5);
        Run("wait 0.2");
    }

    static float Press<T>() where T : ButtonSkillBase
    {
        float mana = GameView.instance.Mana;
        Get<T>().OnClickSkill();
        // Returns the mana spent, rounded to 3 places so that float noise cannot break exact
        // asserts. 0 means the skill was free or was refused.
        return (float)System.Math.Round(mana - GameView.instance.Mana, 3);
    }

    [Fact]
    public void MatchOpensTheHudThenTheTitleAndAtItsEndTheFirstWaveMovesIn()
    {
        PlayerPrefs.SetInt("beans", 7);
        Play(guide: true);
        Run("wait 0.1");
        // 0.1 s in, the start points are set. The HUD shows 500 gold, the 7 beans put in
        // PlayerPrefs, and level 0's goldLevel of 30, while FormInfor is still hidden.
        Assert.Equal("(-10.00, 0.00, 0.00)", Show("GameManager.posStartPlayer"));
        Assert.Equal("(11.50, 0.00, 0.00)", Show("GameManager.PosStartEnemy"));
        Assert.Equal("500", Show("GameManager.txt_Gold"));
        Assert.Equal("7", Show("GameManager.txt_Beans"));
        Assert.Equal("30", Show("GameManager.goldLevel"));
        Assert.Equal("False", Show("FormInfor.gameObject"));
        Assert.Equal("True", Show("ButtonTransform.isActived"));
        Assert.Equal("(11.50, 0.00, 0.00)", Show("EnemyView.transform.position"));
        Run("wait 0.3");
        Assert.Equal("True", Show("FormInfor.gameObject"));
        Assert.Equal("1", Show("FormInfor.img_HealthPL.fillAmount"));
        Assert.Equal("False", Show("FormTitle.isOpened"));
        // About 1.6 s in, "READY... FIGHT!" opens while the hero walks in to x -6.89. The match
        // starts only when the title closes 2 s later, and within 0.5 s the first wave's enemy
        // moves from 11.5 to 6.39.
        Run("wait 1.2");
        Assert.Equal("True", Show("FormTitle.isOpened"));
        Assert.Equal("READY... FIGHT!", Show("FormTitle.txt_Title"));
        Assert.Equal("(-6.89, 0.00, 0.00)", Show("PlayerView.trans.position"));
        Assert.Equal("False", Show("GameManager.isStartGaming"));
        Assert.Equal("(11.50, 0.00, 0.00)", Show("EnemyView.transform.position"));
        Run("wait 2");
        Assert.Equal("False", Show("FormTitle.isOpened"));
        Assert.Equal("True", Show("GameManager.isStartGaming"));
        Run("wait 0.5");
        Assert.Equal("(6.39, 0.00, 0.00)", Show("EnemyView.transform.position"));
        Assert.Equal("1", Show("GameView.WaveCurrent"));
        Assert.Equal("500", Show("GameView.HealthEnemy"));
    }

    [Fact]
    public void TouchMovesTheHeroInsideTheBoundsButNotFromTheCornerOrOverAButton()
    {
        Play();
        // The screen is 1280 by 720. A touch at (700, 540) sends the hero toward it, and after 1 s
        // it has stopped at (0.83, 2.50).
        Run("wait 4", "touch 700 540", "wait 0.1");
        Assert.InRange(View.thePlayer.transform.position.x, -6.8f, 0.8f);
        Run("wait 1");
        Assert.Equal("(0.83, 2.50, 0.00)", Show("PlayerView.trans.position"));
        // None of these three touches moves the hero.
        Run("touch 640 100", "wait 0.5", "touch 1200 310", "wait 0.5", "touch 1200 100", "wait 0.5");
        Assert.Equal("(0.83, 2.50, 0.00)", Show("PlayerView.trans.position"));
        Run("touch 300 100", "wait 1", "release", "wait 0.5");
        Assert.Equal("(-4.72, -3.61, 0.00)", Show("PlayerView.trans.position"));
        // Two fingers, then one only, in the right strip: that one leads.
        Input.SetTouches(new Vector2(300, 100), new Vector2(700, 540));
        Run("wait 0.1", "touch 1100 360", "wait 1.5");
        // The hero stops at xMax, 1.89, not at the point touched.
        Assert.Equal(View.xMax, View.thePlayer.transform.position.x);
        Assert.Equal(1.89f, View.xMax, 2);
    }

    [Fact]
    public void GuideStepsFollowTheMoveTheMeleeAttackAndTheTransform()
    {
        Play(guide: true);
        Run("wait 4");
        Assert.Equal("Welcome, warrior! Let's learn to fight.", Show("GuideTutorialInGame.txt_Guide"));
        // While the guide panel is open, a centre touch does not move the hero, which stays at
        // -6.89. After the third Next closes the panel, a move and a release set nextTutorial, and
        // the melee step shows about 1.6 s later.
        Run("click GuideTutorialInGame.OnClickNext", "click GuideTutorialInGame.OnClickNext", "touch 640 360", "wait 0.5");
        Assert.Equal("(-6.89, 0.00, 0.00)", Show("PlayerView.trans.position"));
        Run("click GuideTutorialInGame.OnClickNext");
        Assert.Equal("False", Show("GuideTutorialInGame.isOpened"));
        Run("wait 0.5", "release");
        Assert.Equal("True", Show("GameManager.nextTutorial"));
        Run("wait 1.4");
        Assert.Equal("False", Show("GuideTutorialInGame.isOpened"));
        Run("wait 0.2");
        Assert.Equal("Well done! Now tap the melee button to attack.", Show("GuideTutorialInGame.txt_Guide"));
        Run("click GuideTutorialInGame.OnClickNext", "click ButtonAtkMelee.OnClickSkill", "wait 2");
        Assert.Equal("Great hit! Now tap the transform button to power up.", Show("GuideTutorialInGame.txt_Guide"));
        Run("click GuideTutorialInGame.OnClickNext", "click ButtonTransform.OnClickSkill", "wait 2");
        // isNewTutorial is true while the last message shows and false after its Next.
        // tutorial_trans set to 1 marks the guide as done.
        Assert.Equal("True", Show("GameManager.isNewTutorial"));
        Assert.Equal("You are ready. Defeat the enemies!", Show("GuideTutorialInGame.txt_Guide"));
        Run("click GuideTutorialInGame.OnClickNext");
        Assert.Equal("False", Show("GuideTutorialInGame.isOpened"));
        Assert.Equal("False", Show("GameManager.isNewTutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_trans"));
    }

    [Fact]
    public void AnEarlyTransformSkipsTheTransformStepAndTheGuideStillEnds()
    {
        Play(guide: true);
        // Transforming before the guide reaches that step means that, after the move and melee
        // steps, the guide goes straight to its last message.
        Run("wait 4", "click GuideTutorialInGame.OnClickNext", "click GuideTutorialInGame.OnClickNext", "click GuideTutorialInGame.OnClickNext",
            "click ButtonTransform.OnClickSkill", "wait 1.1", "touch 640 360", "wait 0.5", "release", "wait 2.5",
            "click GuideTutorialInGame.OnClickNext", "click ButtonAtkMelee.OnClickSkill", "wait 2.5", "click GuideTutorialInGame.OnClickNext");
        Assert.Equal("You are ready. Defeat the enemies!", Show("GuideTutorialInGame.txt_Guide"));
        Run("click GuideTutorialInGame.OnClickNext");
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_trans"));
    }

    [Fact]
    public void EachSkillButtonSpendsItsManaPlaysItsAnimationAndLaunchesItsDamage()
    {
        Play(93);
        Run("wait 4");
        GameView view = View;
        PlayerView hero = view.playerView;
        EnemyView enemy = Get<EnemyView>();
        // At level 93 and tier 0, the mana cap is 600 and the enemy has 5150 health.
        Assert.Equal(600, view.MaxManaPL);

        Assert.Equal(0, Press<ButtonAtkMelee>());
        Assert.Equal("skill_melee_1", hero.nameAnimation);
        // Melee is free, and the hero jumps to 1.2 left of the enemy with hand damage 70. 0.1 s
        // later the enemy has lost 280, and its bar reads 4870 / 51.5 ≈ 94.56, which is 4870 of
        // 5150 as a percent. Half a second after the press the hero is back at -6.89.
        Assert.Equal(enemy.transform.position.x - 1.2f, hero.trans.position.x, 3);
        Assert.Equal(70, hero.coll_HandL.GetComponent<InforDameSkill>().damage);
        Run("wait 0.1");
        Assert.Equal(5150 - 280, enemy.Health);
        Assert.Equal(5150 - 280, view.HealthEnemy);
        Assert.Equal(4870 / 51.5f, enemy.hpBar.m_CurrentPercent, 3);
        Run("wait 0.4");
        Assert.Equal(-6.89f, hero.trans.position.x, 2);

        // Skills one to four cost 60, 120, 180 and 240, which is 600 in all, the whole mana cap.
        Assert.Equal(60, Press<ButtonSingleSkill>());
        Assert.Equal("skill_1", hero.nameAnimation);
        Assert.Equal(140, Get<ActionSkill>().obj.GetComponent<InforDameSkill>().damage);
        Run("wait 0.6");
        Assert.Equal(120, Press<ButtonMultiSkill>());
        Assert.Equal("skill_2", hero.nameAnimation);
        Assert.Equal(78, Get<ActionSkill>().obj.GetComponent<InforDameSkill>().damage);
        Run("wait 0.9");
        Assert.Equal(180, Press<ButtonSpecialSkill1>());
        Assert.Equal("skill_3", hero.nameAnimation);
        Assert.Equal(240, PlayerLoop.FindAll<DragonSingleSkill>().Last().GetComponent<InforDameSkill>().damage, 3);
        Run("wait 1.1");
        Assert.Equal(240, Press<ButtonSpecialSkill2>());
        Assert.Equal("skill_4", hero.nameAnimation);
        Assert.Equal("player_skillspecial2", PlayerLoop.FindAll<DragonSingleSkill>().Last().tag);
        Run("wait 1.1");

        // After those, the final skill is refused and nothing is spent: the hero idles and the
        // not-enough-mana notice shows for 1 s.
        Assert.Equal(0, Press<ButtonSkillFinal>());
        Assert.Equal("idle_2", hero.nameAnimation);
        Assert.Equal("True", Show("FormInfor.obj_NotEnoughMana"));
        Run("wait 1");
        Assert.Equal("False", Show("FormInfor.obj_NotEnoughMana"));

        // Transform is free and raises levelTransform to 1, which the HUD shows as 2. After
        // UpdateManaRegen is called directly, the final skill costs 360.
        Assert.Equal(0, Press<ButtonTransform>());
        Assert.Equal("transform", hero.nameAnimation);
        Assert.Equal(1, hero.levelTransform);
        Assert.Equal("2", Show("FormInfor.nameChar").Trim());
        Run("wait 1.1", "click GameManager.UpdateManaRegen");
        Assert.Equal(360, Press<ButtonSkillFinal>());
        Assert.Equal("skill_more", hero.nameAnimation);
        Assert.Equal(240, PlayerLoop.FindAll<FinalSkill>().Single().GetComponent<InforDameSkill>().damage, 3);
        Run("wait 2");
        // After 2 s the HUD's enemy health matches the enemy's own value and is below the 4870
        // left after the melee hit.
        Assert.Equal(enemy.Health, view.HealthEnemy);
        Assert.True(enemy.Health < 4870);
    }

    [Fact]
    public void EnemyShotsCarryTheirDamageAndStrikesLowerHealthButNotUnderBlockOrShield()
    {
        Play();
        // After the match has started, this waits up to 4 s more for the enemy's first shot, which
        // is tagged enemy_skillsingle and carries damage 10.
        Run("wait 3.6");
        DragonSkillShot shot = null;
        for (int i = 0; i < 40 && shot == null; i++)
        {
            Run("wait 0.1");
            shot = PlayerLoop.FindAll<DragonSkillShot>().FirstOrDefault();
        }
        Assert.Equal("enemy_skillsingle", shot.tag);
        Assert.Equal(10, shot.GetComponent<InforDameSkill>().damage, 3);
        for (int i = 0; i < 40 && shot != null; i++) Run("wait 0.1");
        float health = View.Health;
        // With block held, a strike costs nothing. After block is released, one strike costs 15,
        // and the HUD bar shows health out of 1200.
        Run("click ButtonAtkMelee.OnBlock 1");
        Assert.Equal("block", Show("PlayerView.nameAnimation"));
        Strike();
        Assert.Equal(health, View.Health);
        Run("click ButtonAtkMelee.OnBlock 0");
        Strike();
        Assert.Equal(health - 15, View.Health);
        Assert.Equal("(-4.20, 0.00)", Show("Enemy_Special1.boxColl.offset"));
        Assert.Equal(View.Health / 1200, Get<FormInfor>().img_HealthPL.fillAmount, 4);
        // The shield item sets isShield and shows its effect. A strike under the shield leaves
        // health unchanged, and no active hit_0 clone remains after 3 s.
        Drop("item_khien");
        Assert.Equal("True", Show("PlayerView.isShield"));
        Assert.Equal("True", Show("PlayerView.eff_khienbaove"));
        health = View.Health;
        Strike();
        Run("wait 3");
        Assert.Equal(health, View.Health);
        Assert.DoesNotContain(PlayerLoop.FindAll<Transform>(), t => t.name == "hit_0(Clone)" && t.gameObject.activeSelf);
    }

    [Fact]
    public void ItemsRefillOrPayManaRegeneratesAndDeathBringsSlowMotionAndTheLoss()
    {
        Play(2);
        Run("wait 3.6");
        GameView view = View;
        Press<ButtonSingleSkill>();
        // Spending mana first leaves room to refill it. The health item tops 1000 up to the 1200
        // cap, the mana item fills mana to 600, and rgall does both.
        view.Health = 1000;
        Drop("item_rghealth");
        Assert.Equal(1200, view.Health);
        Assert.True(view.Mana < 600);
        Drop("item_rgmana");
        Assert.Equal(600, view.Mana);
        Press<ButtonSingleSkill>();
        view.Health = 1000;
        Drop("item_rgall");
        Assert.Equal(new[] { 1200f, 600f }, new[] { view.Health, view.Mana });
        // A defeated enemy drops an item (seed 14: the first roll is 0, the coin) in the hero's reach; a touch picks it up.
        Random.InitState(14);
        Run("click EnemyView.TakeDamage 1000", "wait 0.1");
        Assert.Equal("(1.89, 0.00, 0.00)", Show("item_rgcoin(Clone)/BoxCollider2D.transform.position"));
        // A touch toward the coin at x 1.89 collects it: its object is gone and gold goes from 500
        // to 630.
        Run("touch 1000 360", "wait 1.5", "release");
        Assert.StartsWith("error: no item_rgcoin", Show("item_rgcoin(Clone)/BoxCollider2D.transform.position"));
        Assert.Equal(630, Config.Gold);
        Assert.Equal("630", Show("GameManager.txt_Gold"));

        Run("wait 0.6");
        Assert.Equal(60, Press<ButtonSingleSkill>());
        Run("wait 0.05");
        // Mana regenerates in ticks of 9 per second. 600 - 60 = 540, and one tick by this check
        // gives 549. Two seconds later 549 + 18 = 567, a bar of 567 / 600 = 0.945.
        Assert.Equal(549, view.Mana);
        Run("wait 2");
        Assert.Equal(549 + 2 * 9, view.Mana);
        Assert.Equal(567 / 600f, Get<FormInfor>().img_ManaPL.fillAmount, 4);

        // A fatal strike stops health at 0, slows time to 0.4 and moves the camera off (0, 0,
        // -10). It also hides the hero and sets title id 2. 1.5 s later time and camera are back,
        // and the match is lost.
        view.Health = 5;
        Strike();
        Assert.Equal(0, view.Health);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal("False", Show("PlayerView.gameObject"));
        Assert.Equal("True", Show("GameManager.isEndGame"));
        Assert.Equal("2", Show("FormTitle.idTitle"));
        Run("wait 1.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal("False", Show("GameManager.isWin"));
    }

    [Fact]
    public void ClearingAWaveBringsTheNextAndClearingTheLastWins()
    {
        // At level index 6, tier 19 and transformed, one melee leaves wave 1 at 2080 and the next
        // one clears it. Wave 2 then starts at 1280 with isChangeMap set, and a melee during the
        // change does no damage.
        Play(6, 19);
        Run("wait 4", "click ButtonTransform.OnClickSkill", "wait 1.1", "click ButtonAtkMelee.OnClickSkill", "wait 0.5");
        Assert.Equal("2080", Show("GameView.HealthEnemy"));
        Run("click ButtonAtkMelee.OnClickSkill", "wait 0.1");
        Assert.Equal("2", Show("GameView.WaveCurrent"));
        Assert.Equal("True", Show("GameView.isChangeMap"));
        Assert.Equal("1280", Show("GameView.HealthEnemy"));
        Run("wait 0.4", "click ButtonAtkMelee.OnClickSkill", "wait 0.5");
        Assert.Equal("1280", Show("GameView.HealthEnemy"));
        // Once isChangeMap clears, one melee empties wave 2, the last wave, and the win title
        // shows 1 s later.
        Run("wait 1.5");
        Assert.Equal("False", Show("GameView.isChangeMap"));
        Run("click ButtonAtkMelee.OnClickSkill", "wait 0.5");
        Assert.Equal("0", Show("GameView.HealthEnemy"));
        Run("wait 1");
        Assert.Equal("YOU WIN", Show("FormTitle.txt_Title"));
        Assert.Equal("True", Show("GameManager.isWin"));
    }

    [Fact]
    public void SkillsWithoutATargetOrADamageComponentStillLeaveTheScene()
    {
        Play();
        Run("wait 4");
        ActionSkill skill = Get<ActionSkill>();
        GameObject bare = new GameObject("bare");
        bare.tag = "enemy_skillsingle";
        // The enemy's first skill prefab is replaced by a bare tagged object without
        // InforDameSkill, which the boss fires. With every enemy dead, two hero skill prefabs are
        // then spawned with no target. After 3 s none of them may remain.
        skill.lstSkillEnemy1[0] = PlayerLoop.Prefab(bare);
        skill.ActionSkillBoss(0, 0, Vector3.zero, 0.5f, 1, Get<EnemyView>());
        while (!Get<GameManager>().isEndGame)
            foreach (EnemyView e in PlayerLoop.FindAll<EnemyView>().Where(e => e.Health > 0)) e.TakeDamage(e.Health);
        Object.Instantiate(skill.lstSkillSongoku[2]);
        Object.Instantiate(skill.lstSkillSongoku[4]);
        Run("wait 3");
        Assert.Empty(PlayerLoop.FindAll<FinalSkill>());
        Assert.Empty(PlayerLoop.FindAll<DragonSingleSkill>());
        Assert.DoesNotContain(PlayerLoop.FindAll<Transform>(), t => t.name == "bare(Clone)");
    }

    [Fact]
    public void BossHealthRisesToTheTopOfItsSegment()
    {
        Play();
        GameManager game = Get<GameManager>();
        // Four segments of 1000 are 250 each. 600 lies between 500 and 750, so SetPercentBoss
        // raises it to 750, the top of that segment.
        game.countPercent_HealthEN = 4;
        View.MaxHealthEnemy = 1000;
        View.HealthEnemy = 600;
        game.SetPercentBoss();
        Assert.Equal(750, View.HealthEnemy);
    }
}
