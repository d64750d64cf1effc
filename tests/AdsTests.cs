/*
 * Checks ads and in-app purchases through the host's text commands. It covers which banner each
 * screen asks for, how often pauses and fails bring an interstitial, and what a saved removed-ads
 * flag or an unpaid or paid purchase changes in the saved settings and on screen. A Launch later
 * in the same test starts a new host on the same settings file, so it reads back what the earlier
 * part saved.
 */
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests : Play
{
    [Fact]
    public void EachScreenAsksForItsBanner()
    {
        Assert.Contains("ad: smart banner Top", Launch());
        Assert.Contains("ad: banner Top", Do("click play"));
        Assert.Contains("ad: banner hidden", Do("click select"));
        Assert.Contains("ad: banner TopLeft", Do("back", "back", "back"));
        // The show listing carries the banner text the menu last asked for, quoted under
        // bannerInfo.
        Assert.Contains("[bannerInfo] \"banner TopLeft\"", Do("show"));
    }

    [Fact]
    public void EverySecondPauseShowsAnInterstitial()
    {
        // isTutorial=1 marks the tutorial as done, the value MenuTests sees saved once the
        // tutorial ends, so level 1 starts without it.
        Launch("isTutorial=1");
        StartLevel(1);
        // Pauses are counted 1, 2, 3: only the second gives an interstitial, and the third is left
        // paused.
        Assert.DoesNotContain("ad: interstitial", Do("click pause", "wait 0.3", "click resume"));
        Assert.Contains("ad: interstitial", Do("click pause", "wait 0.3", "click resume"));
        Assert.DoesNotContain("ad: interstitial", Do("click pause", "wait 0.3"));
    }

    [Fact]
    public void EveryThirdFailAfterLevelOneShowsAnInterstitial()
    {
        // unlock_level=2 makes level 2 selectable; in MenuTests unlock_level=3 leaves 17 of 20
        // levels locked.
        Launch("isTutorial=1", "unlock_level=2");
        StartLevel(2);
        string shown = "";
        for (int fail = 1; fail <= 3; fail++)
        {
            // shown is overwritten each pass, so the final assertion tests only the third fail's
            // output.
            shown = Do("tap 1000 300", "touch body road", "wait 1.6", "click noThanks", "wait 0.3");
            Assert.Contains("[fail]", Do("show"));
            // The last pass skips the retry so the third fail's output stays the latest.
            if (fail < 3) Do("click retry", "click tapToPlay", "wait 4");
        }
        Assert.Contains("ad: interstitial", shown);
    }

    [Fact]
    public void NoBannerOrInterstitialOnceAdsAreRemoved()
    {
        string launched = Launch("isTutorial=1", "Removeads=1");
        string played = StartLevel(1) + Do("click pause", "wait 0.3", "click resume", "click pause", "wait 0.3");
        Assert.DoesNotContain("ad:", launched + played);
        // With ads removed at launch the purchase button is not offered at all.
        Assert.Contains("removeAds is not on the screen", Do("click removeAds"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndNothingChanges()
    {
        Launch();
        Assert.Contains("store: remove_ads unpaid", Do("click removeAds"));
        Assert.Contains("store: unlock_all_levels unpaid", Do("click unlockAll"));
        // An unpaid answer leaves both settings at a fresh start's values: ads not removed and
        // only level 1 unlocked.
        Assert.Equal(0, Saved("Removeads"));
        Assert.Equal(1, Saved("unlock_level"));
        string shown = Do("show");
        Assert.Contains("removeAds: button", shown);
        Assert.Contains("unlockAll: button", shown);
        Assert.Contains("ad: banner Top", Do("click play"));
    }

    [Fact]
    public void APaidPurchaseRemovesAdsOrUnlocksAllLevels()
    {
        Launch();
        // Dispose in Play sets this back to false, so a paying store never reaches another test.
        Store.paying = true;
        string removed = Do("click removeAds");
        Assert.Contains("ad: banner hidden", removed);
        Assert.Equal(1, Saved("Removeads"));
        Assert.DoesNotContain("ad:", Do("click play", "click characterBack"));

        string unlocked = Do("click unlockAll", "show");
        // 20 is every level, matching the 17 locked plus 3 open that MenuTests counts.
        Assert.Equal(20, Saved("unlock_level"));
        Assert.Contains("[levels]", unlocked);
        Assert.DoesNotContain("lock: image lock", unlocked);
        Assert.DoesNotContain("unlockAll: button", unlocked);

        // The relaunch reads the same file with no lines added, so the buttons' absence shows both
        // purchases were saved.
        Launch();
        string relaunched = Do("show");
        Assert.DoesNotContain("removeAds: button", relaunched);
        Assert.DoesNotContain("unlockAll: button", relaunched);
    }
}
