using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchOpensTheTitleWithTheStartingPurse()
    {
        Assert.Equal("True", Show("FormMenu.isOpened"));
        Assert.Equal("500", Show("ConfigManager.Gold"));
        Assert.Equal("10", Show("ConfigManager.Gem"));
    }
}
