using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchOpensTheTitleWithTheStartingPurse()
    {
        Assert.Equal("True", Show("FormMenu.isOpened"));
        Assert.Equal("500", Show("ConfigManager.Gold"));
        Assert.Equal("10", Show("ConfigManager.Gem"));
        Assert.Equal("1", Show("ConfigManager.IndexHero"));
    }

    [Fact]
    public void RelaunchKeepsWhatWasEarned()
    {
        PlayerPrefs.SetInt("isFirst_LaunchGame", 1);
        Launch();
        Run("click FormMenu.OnClickPlay", "click FormTab.OpenFreeCoin", "click FormFreeCoins.WatchVideo", "wait 0.1", "click FormFreeCoins.WatchVideoToEarnGem", "wait 0.1");
        Assert.Equal("700", Show("ConfigManager.Gold"));
        Launch();
        Assert.Equal("700", Show("ConfigManager.Gold"));
        Assert.Equal("11", Show("ConfigManager.Gem"));
        Assert.Equal("1", Show("ConfigManager.IndexHero"));
    }
}
