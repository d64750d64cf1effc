/*
 * Checks the menus: buying characters with coins and keeping the choice, which levels are locked
 * for a saved unlock level, the way a level starts through loading, target and countdown, and the
 * tutorial's steps. Coins, purchases and the tutorial flag are read back from the saved settings,
 * and a second Launch checks they survive a restart.
 */
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void CharactersAreBoughtWithCoinsSelectedAndSaved()
    {
        Launch("coins=600");
        Do("click play", "click next");
        Assert.Contains("price_2: \"200 COINS\"", Do("show"));
        // A character not yet bought can't be selected, so its select button is not on screen.
        Assert.Contains("select is not on the screen", Do("click select"));

        // buy1 costs 200: 600 - 200 = 400; buy2 then costs the remaining 400, leaving 0.
        Do("click buy1");
        Assert.Equal(400, Saved("coins"));
        Assert.Equal(1, Saved("player1"));
        Do("click next", "click buy2", "click previous");
        Assert.Equal(0, Saved("coins"));
        string shown = Do("show");
        Assert.Contains("player: player_2 body", shown);
        // A bought character no longer shows a price.
        Assert.DoesNotContain("price_2", shown);
        Assert.Contains("ad: smart banner Top", Do("click characterBack"));
        Assert.DoesNotContain("[character]", Do("show"));

        Launch();
        Assert.Contains("player: player_2 body", Do("show"));
    }

    [Fact]
    public void ACharacterIsNotSoldForTooFewCoins()
    {
        Launch("coins=399");
        Do("click play", "click next", "click next", "click buy2");
        // 399 is one coin short of buy2's 400, so nothing is bought and the button stays.
        Assert.Equal(399, Saved("coins"));
        Assert.Equal(0, Saved("player2"));
        Assert.Contains("buy2: button", Do("show"));
    }

    [Fact]
    public void LockedLevelsFollowTheUnlockedLevelAndALevelStartsThroughLoadingTargetsAndCountdown()
    {
        Launch("unlock_level=3", "isTutorial=1");
        Do("click play", "click select");
        string levels = Do("show");
        // With unlock_level=3, 17 of 20 levels show a lock and two show a green button.
        Assert.Equal(17, Count(levels, "lock: image lock"));
        Assert.Equal(2, Count(levels, ": button green"));
        // Clicking a locked level starts no loading.
        Assert.DoesNotContain("[loading]", Do("click 4", "show"));

        Assert.Contains("[loading]", Do("click 3", "show"));
        string target = Do("wait 2.1", "show");
        Assert.Contains("target_1: \"TIME 20 SECONDS\"", target);
        Assert.Contains("player: player_1 body at (-7.73, 3.07, -1) Static", target);
        Assert.Contains("[threeTwoOne]", Do("click tapToPlay", "show"));
        // The countdown after tapToPlay ends between 2.9 s and 4 s.
        Assert.DoesNotContain("[gamePlay]", Do("wait 2.9", "show"));
        string playing = Do("wait 1.1", "show");
        Assert.Contains("[gamePlay]", playing);
        Assert.DoesNotContain("[threeTwoOne]", playing);
        Assert.True(GameManager.isPlayerTouchable);
    }

    [Fact]
    public void PlayLevelStartsTheSceneLevelWithoutAChosenOne()
    {
        Launch("isTutorial=1");
        // playLevel with no level chosen still runs through to a playable level whose tap creates
        // a rope.
        Assert.Contains("sound: rope_create", Do("click play", "click select", "click playLevel", "wait 2.1", "click tapToPlay", "wait 4", "tap 1000 300"));
        // Moving the body 20 units along brings a building spawn.
        Assert.Contains("spawned: easy_building", Do("move body 20 3", "show"));
    }

    [Fact]
    public void TheTutorialWalksItsStepsInOrderThenIsSavedAndItsButtonGoes()
    {
        Launch();
        Do("click play", "click select", "click TutorialBtn", "wait 4");
        // emptyCollider is not tappable before the first tutorial step.
        Assert.DoesNotContain("tappable: emptyCollider", Do("show"));
        Do("tap 1000 560", "touch body tutorialTriggerObj1");
        // The first trigger stops time until the next tap releases the rope.
        Assert.Equal(0, UnityEngine.Time.timeScale);
        Assert.Contains("sound: rope_destroy", Do("tap 600 300"));
        Assert.Equal(1, UnityEngine.Time.timeScale);
        Do("touch body tutorialTriggerObj2", "move body 3 3", "tap 975 560", "touch body tutorialTriggerObj3", "tap 600 300",
            "touch body tutorialTriggerObj4", "move body 13 3", "tap 975 560");
        Assert.Contains("[completeTutorial]", Do("touch body tutorialTriggerObj5", "show"));
        // The tutorial counts as done only after its OK: isTutorial stays 0 until then and becomes
        // 1 on the click.
        Assert.Equal(0, Saved("isTutorial"));

        Assert.Contains("analytics: tutorial_Done", Do("click completeTutorialOk"));
        Assert.Equal(1, Saved("isTutorial"));
        Assert.Equal("no button TutorialBtn", Do("click TutorialBtn").Trim());
        // The button stays gone after a restart because the finished tutorial is saved.
        Launch();
        Assert.Equal("no button TutorialBtn", Do("click TutorialBtn").Trim());
    }
}
