using Xunit;

/// <summary>
/// The launch loads the save, a new user's purse or what was earned.
/// </summary>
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
        Config.Gold = 700;
        Config.Gem = 11;
        Launch();
        Assert.Equal("700", Show("ConfigManager.Gold"));
        Assert.Equal("11", Show("ConfigManager.Gem"));
        Assert.Equal("1", Show("ConfigManager.IndexHero"));
    }
}
