using UnityEngine;
using Xunit;

/// <summary>
/// The rock-paper-scissors mini-game, the FPS overlay.
/// </summary>
public class MiniGameTests : GameTest
{
    /// <summary>Seeds the pick (seed 0: 3, seed 1: 1, seed 5: 2), then presses the choice.</summary>
    string Choose(int seed, int choice)
    {
        Random.InitState(seed);
        Run("click RPS_minigam_Controller.Choose " + choice);
        return Show("RPS_minigam_Controller.resultText");
    }

    [Fact]
    public void RockPaperScissorsDoubleWinPaysThreeTimesTheStakeIntoThePurse()
    {
        Run("click RPS_minigam_Controller.Play");
        Assert.Equal("True", Show("RPS_minigam_Controller.notBetPopup"));
        Assert.Equal("False", Show("RPS_minigam_Controller.PanelPlay"));
        Run("click RPS_minigame.AddBetCurrency Coin", "click RPS_minigame.AddBetCurrency Coin", "click BetGem/RPS_minigame.AllIn Gem",
            "click BetGem/RPS_minigame.ReduceBetCurrency Gem", "click RPS_minigam_Controller.Play", "click RPS_minigam_Controller.DoubleRewardBet");
        Assert.Equal("You bet 9 gems & 3 Coins", Show("RPS_minigam_Controller.betText"));
        Assert.Equal("False", Show("RPS_minigam_Controller.PanelBet"));
        Assert.Equal("YOU Win 18 Gems &6 Coins", Choose(0, 1));
        Assert.Equal("[False, False, True]", Show("RPS_minigam_Controller.comChoiceDis"));
        Assert.Equal("28", Show("ConfigManager.Gem"));
        Assert.Equal("506", Show("ConfigManager.Gold"));
        Run("click RPS_minigam_Controller.OnResetPlay");
        Assert.Equal("True", Show("RPS_minigam_Controller.PanelBet"));
        Assert.Equal("False", Show("RPS_minigam_Controller.ResetBtn"));
        Assert.Equal("True", Show("RPS_minigam_Controller.doubleRewardBtn"));
        Launch();
        Assert.Equal("28", Show("ConfigManager.Gem"));
    }

    [Fact]
    public void BetSteppersStayWithinThePurseAndAKeptStakeNeverOverdraws()
    {
        Run("click RPS_minigame.ReduceBetCurrency Coin");
        Assert.Equal("1", Show("RPS_minigam_Controller.coinBet"));
        Run("click BetGem/RPS_minigame.AllIn Gem", "click BetGem/RPS_minigame.AddBetCurrency Gem");
        Assert.Equal("10", Show("BetGem/RPS_minigame.betCurrencyText"));
        Assert.Equal("10", Show("RPS_minigam_Controller.gemBet"));
        Assert.Equal("1", Show("RPS_minigam_Controller.coinBet"));
        Run("click RPS_minigam_Controller.Play");
        Assert.Equal("YOU Lose 10 Gems &1 Coins", Choose(0, 2));
        Run("click RPS_minigam_Controller.OnResetPlay", "click RPS_minigam_Controller.Play");
        Assert.Equal("You bet 0 gems & 1 Coins", Show("RPS_minigam_Controller.betText"));
        Assert.Equal("0", Show("ConfigManager.Gem"));
        Assert.Equal("498", Show("ConfigManager.Gold"));
    }

    [Fact]
    public void DrawCostsNothingLossCostsTheStakeAndAPlainWinGainsIt()
    {
        Run("click BetGem/RPS_minigame.AddBetCurrency Gem", "click RPS_minigam_Controller.Play");
        Assert.Equal("8", Show("ConfigManager.Gem"));
        Assert.Equal("DRAW", Choose(1, 1));
        Assert.Equal("DRAW", Choose(0, 1));
        Assert.Equal("10", Show("ConfigManager.Gem"));
        Run("click RPS_minigam_Controller.OnResetPlay", "click RPS_minigam_Controller.Play");
        Assert.Equal("YOU Lose 2 Gems &0 Coins", Choose(0, 2));
        Assert.Equal("8", Show("ConfigManager.Gem"));
        Run("click RPS_minigam_Controller.OnResetPlay", "click RPS_minigam_Controller.Play");
        Assert.Equal("YOU Win 2 Gems &0 Coins", Choose(5, 3));
        Assert.Equal("10", Show("ConfigManager.Gem"));
        Assert.Equal("500", Show("ConfigManager.Gold"));
    }

    [Fact]
    public void FpsOverlayShowsTheFrameTimeAndRate()
    {
        Run("wait 2");
        Assert.Equal("[16.7 ms (60 fps)]", Show("GUI.Labels"));
    }
}
