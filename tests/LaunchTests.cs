/*
 * Checks start-up and general command handling: the splash leads to the main menu, saved settings
 * come back on launch, the sound toggle mutes output and persists, and a command the host can't
 * carry out prints one reason and leaves the screen unchanged.
 */
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void LaunchGoesFromTheSplashToTheMenuWithItsBannerAndRestoresWhatWasSaved()
    {
        // Open without the 2.1 s wait leaves the game on its splash screen.
        Open();
        Assert.Contains("splash screen", Do("show"));
        Assert.Contains("[mainMenu]", Do("wait 2.1", "show"));

        // player=1 selects the second character, shown as player_2, and isSound=0 gives the
        // sound_off icon.
        string menu = Launch("isSound=0", "difficultyTypeIndex=2", "coins=42", "unlock_level=3", "player=1", "player1=1", "isTutorial=1");
        Assert.Contains("ad: smart banner Top", menu);
        string shown = Do("click characters", "show");
        Assert.Contains("icon: image sound_off", shown);
        Assert.Contains("coins: \"42\"", shown);
        Assert.Contains("player: player_2 body", shown);
        Assert.Equal(2, GameManager.difficultyTypeIndex);
        Assert.Equal(3, GameManager.unlock_level);
    }

    [Fact]
    public void SoundButtonSwitchesTheIconAndMuteAndIsSavedForTheNextLaunch()
    {
        Launch();
        Assert.Contains("sound: button 1", Do("click share"));
        // Once muted, no sound line is printed, not even the button's own click.
        Assert.DoesNotContain("sound:", Do("click sound", "click share"));
        Launch();
        Assert.Contains("icon: image sound_off", Do("show"));
        // The click that unmutes does play its sound, and the setting is saved as 1.
        Assert.Contains("sound: button 1", Do("click sound"));
        Assert.Contains("icon: image sound_on", Do("show"));
        Assert.Equal(1, Saved("isSound"));
    }

    [Fact]
    public void AnUnknownOrImpossibleCommandSaysWhyAndChangesNothing()
    {
        Launch();
        string before = Do("show");
        Assert.Equal("unknown command: jump", Do("jump").Trim());
        Assert.Equal("no button start", Do("click start").Trim());
        Assert.Equal("resume is not on the screen", Do("click resume").Trim());
        Assert.Equal("no ghost on the screen", Do("move ghost 1 2").Trim());
        Assert.Equal("emptyCollider has no collider to meet with", Do("touch emptyCollider body").Trim());
        Assert.StartsWith("usage:", Do("tap 10"));
        // None of the refused commands changed what the screen shows.
        Assert.Equal(before, Do("show"));
    }
}
