using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void LaunchShowsTheMenuWithItsBannerAndRestoresSavedSettings()
    {
        string first = Do("show");
        Assert.Contains("[mainMenu]", first);
        Assert.Contains("[bannerInfo] \"smart banner Top\"", first);
        Assert.Contains("player: player_1 body", first);

        Do("click sound", "click play", "click next", "click easy");
        Launch();
        string second = Do("show");
        Assert.Contains("icon: image sound_off", second);
        Assert.Contains("player: player_2 body", second);
    }
}
