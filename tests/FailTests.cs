/*
 * Checks how a run ends and what the fail screens offer: falling onto the road, reviving with
 * coins or a rewarded video, too few coins, retrying, and a level whose clock runs out. Most tests
 * share FallOnTheRoad, which leaves the player dead on level 1 so each test goes on from the
 * revive offer.
 */
using UnityEngine;
using Xunit;

public class FailTests : Play
{
    /// <summary>
    /// Launches on the given settings, starts level 1, shoots with a tap, lowers the body by 3 and
    /// lands it on the road; death must play at volume 1 and leave the body dynamic.
    /// </summary>
    void FallOnTheRoad(params string[] saved)
    {
        Launch(saved);
        StartLevel(1);
        Do("tap 1000 300", "move body 0 -3");
        Assert.Contains("sound: death 1", Do("touch body road"));
        Assert.Equal(RigidbodyType2D.Dynamic, Player.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void TheRoadEndsTheRunAndTenCoinsRevive()
    {
        FallOnTheRoad("isTutorial=1", "coins=15");
        Assert.False(RuntimeRope.instance.isChainObjectActive());
        // 160 is the right shoulder joint's lower angle limit after death.
        Assert.Equal(160, GameManager.instance.newplayers[0].transform.Find("right_shoulder").GetComponent<HingeJoint2D>().limits.min);
        string offer = Do("wait 1.6", "show");
        Assert.Contains("coins: \"Available Coins : 15\"", offer);
        Assert.Contains("video: \"Video Available\"", offer);

        string revived = Do("click reviveCoins", "show");
        // A revive costs ten coins: 15 - 10 = 5.
        Assert.Equal(5, Saved("coins"));
        Assert.Contains("[threeTwoOne] button", revived);
        // The revived body waits, kinematic, at (0, 10, -1) through the countdown.
        Assert.Contains("player: player_1 body at (0, 10, -1) Kinematic", revived);
        // 3.1 s covers the countdown, after which play resumes and the body can be touched again.
        Assert.Contains("[gamePlay]", Do("wait 3.1", "show"));
        Assert.True(GameManager.isPlayerTouchable);
    }

    [Fact]
    public void WithTooFewCoinsTheNoCashPanelShows()
    {
        // 9 is one short of the ten a revive costs, so coins stay at 9 and the no-cash panel
        // opens.
        FallOnTheRoad("isTutorial=1", "coins=9");
        Assert.Contains("[notEnoughCoins]", Do("wait 1.6", "click reviveCoins", "show"));
        Assert.Equal(9, Saved("coins"));
        // Going back closes only the no-cash panel; the revive offer is still there.
        Assert.DoesNotContain("[notEnoughCoins]", Do("back", "show"));
        Assert.Contains("[rewarded]", Do("show"));
    }

    [Fact]
    public void ARewardedVideoRevivesTheRun()
    {
        FallOnTheRoad("isTutorial=1");
        string watched = Do("wait 1.6", "click watchVideo", "show");
        Assert.Contains("ad: rewarded video", watched);
        Assert.Contains("analytics: Rewarded_GetReward", watched);
        Assert.Contains("[threeTwoOne] button", watched);
        Assert.Contains("tapToContinue", watched);
        // Clicking the countdown skips it at once, unlike the 3.1 s wait in the coin revive.
        string resumed = Do("click threeTwoOne", "show");
        Assert.Contains("[gamePlay]", resumed);
        Assert.DoesNotContain("[threeTwoOne]", resumed);
    }

    [Fact]
    public void NoThanksShowsWhatRemainsAndRetryResetsTheRun()
    {
        FallOnTheRoad("isTutorial=1");
        string failed = Do("wait 1.6", "click noThanks", "show");
        Assert.Contains("[fail]", failed);
        Assert.Contains("distance: \"REMAINING DISTANCE : 40 M\"", failed);

        string retried = Do("click retry", "show");
        Assert.Contains("[tapToPlay]", retried);
        // Retry puts the body back at the level's start position, the same one MenuTests sees
        // after loading a level.
        Assert.Contains("player: player_1 body at (-7.73, 3.07, -1) Kinematic", retried);
        Assert.False(GameManager.isGameFail);
        Assert.False(background_trigger.isTouchToRoad);
    }

    [Fact]
    public void TheClockEndsATimedRun()
    {
        Launch("isTutorial=1", "unlock_level=6");
        StartLevel(6);
        // Level 6 is timed: 38 s after the tap the offer is not up yet, and 1.1 s later it is.
        Do("tap 1000 300", "wait 38");
        Assert.DoesNotContain("[rewarded]", Do("show"));
        string ended = Do("wait 1.1", "show");
        Assert.Contains("[rewarded]", ended);
        Assert.Contains("rope: none", ended);
        Assert.False(GameManager.isPlayerTouchable);
    }
}
