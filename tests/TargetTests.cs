/*
 * xUnit tests for level targets, each played through the Play command interface until the complete
 * panel appears. They cover distance, coin and time targets, the unlock and green button that
 * completion brings, the rating prompt on level 3, and moving on with nextLevel, including
 * replaying the last level. CollectCoinsUntilComplete moves the player along a low road while
 * touching coins, collecting the printed output.
 */
using Xunit;

public class TargetTests : Play
{
    /// <summary>Moves the player along the road, meeting coins, until the level completes; returns what that printed.</summary>
    string CollectCoinsUntilComplete()
    {
        // Steps x by 5 at height -2, for at most 300 steps, touching a coin at each one. It stops
        // as soon as the collected text contains level_complete.
        string run = "";
        for (int x = 0; x < 1500 && !run.Contains("level_complete"); x += 5)
            run += Do("move body " + x + " -2", "touch body coin");
        return run;
    }

    [Fact]
    public void ADistanceTargetMetCompletesTheLevelUnlocksTheNextAndTurnsItsButtonGreen()
    {
        Launch("isTutorial=1");
        StartLevel(1);
        Do("tap 1000 300", "wait 2.5", "move body 20 3");
        string hud = Do("show");
        // The label shows 27 while the slider holds 27.73, so the distance text drops the
        // fraction.
        Assert.Contains("distanceCover: \"27\"", hud);
        Assert.Contains("progress: slider 27.73/40", hud);
        // Moving further to x = 33 carries the covered distance past the target of 40.
        Assert.Contains("level_complete_VC_1 {level_index=1}", Do("move body 33 3"));
        string complete = Do("show");
        Assert.Contains("distance: \"DISTANCE COMPLETED : 40 M\"", complete);
        // No rating prompt appears on level 1, unlike on level 3.
        Assert.DoesNotContain("[rateUs]", complete);
        Assert.Equal(2, Saved("unlock_level"));

        Do("click chooseLevel");
        Assert.Contains("1: button green", Do("show"));
        // Level 2 opens once its button is clicked, showing its own coin target.
        Assert.Contains("target_1: \"GET 5 COINS\"", Do("click 2", "wait 2.1", "show"));
    }

    [Fact]
    public void CoinsCountOnTheHudAndACoinTargetCompletes()
    {
        Launch("isTutorial=1", "unlock_level=2");
        StartLevel(2);
        Do("tap 1000 300");
        string collected = CollectCoinsUntilComplete();
        Assert.Contains("sound: coin 0.7", collected);
        Assert.Contains("level_complete_VC_1 {level_index=2}", collected);
        Assert.Contains("coins: \"Coins COLLECTED : 5\"", Do("show"));
        Assert.Equal(5, Saved("coins"));
    }

    [Fact]
    public void ATimeTargetCompletesWhenTheClockRunsOutAndEveryThirdLevelAsksForARating()
    {
        Launch("isTutorial=1", "unlock_level=3");
        StartLevel(3);
        // 9.5 s into the run the clock reads 10 SEC; the further 10.6 s wait makes 20.1 s, so it
        // has run out.
        Do("tap 1000 300", "wait 9.5");
        Assert.Contains("time: \"10 SEC\"", Do("show"));
        Do("wait 10.6");
        Assert.Contains("[rateUs]", Do("show"));
        string rated = Do("click rate", "wait 0.2");
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.gameone", rated);
        // Rating opens the store page and also shows an interstitial ad, then RateUs is saved as
        // 1.
        Assert.Contains("ad: interstitial", rated);
        Assert.Contains("[complete]", Do("show"));
        Assert.Equal(1, Saved("RateUs"));
    }

    [Fact]
    public void NextLevelStartsTheFollowingLevelFromTheCompletePanel()
    {
        Launch("isTutorial=1");
        StartLevel(1);
        Do("tap 1000 300", "wait 2.5", "move body 33 3");
        string next = Do("click nextLevel", "show");
        Assert.Contains("analytics: level_start_VC_1 {level_index=2}", next);
        Assert.Contains("target_1: \"GET 5 COINS\"", next);
        // The next level starts with the player body static at its start point, waiting for the
        // first tap.
        Assert.Contains("player: player_1 body at (-7.73, 3.07, -1) Static", next);
    }

    [Fact]
    public void NextAfterTheLastLevelPlaysItAgain()
    {
        // Level 20 is the last, so nextLevel is expected to restart it instead of advancing.
        Launch("isTutorial=1", "unlock_level=20");
        StartLevel(20);
        Do("tap 1000 300");
        string run = CollectCoinsUntilComplete();
        Assert.Contains("level_complete_VC_1 {level_index=20}", run);
        string next = Do("click nextLevel", "show");
        Assert.Contains("analytics: level_start_VC_1 {level_index=20}", next);
        Assert.Contains("target_1: \"COVER 300 METER DISTANCE\"", next);
    }
}
