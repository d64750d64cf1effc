/*
 * Wraps the mobile ads SDK and the store for the game: banners, interstitials and a rewarded
 * video, plus the two in-app deals. Start requests the first interstitial and rewarded video. Each
 * interstitial shown is followed by a new request, and each earned reward calls
 * GameManager.rewardedVideoCompleted and asks for the next video. The PlayerPrefs key Removeads
 * gates banners and interstitials but not the rewarded video. Purchase answers come back through
 * purchaseAnswered, which tells the two products apart by their id in inAppProducts.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Shows the banner, the interstitials and the rewarded video, and sells remove ads (deal 0) and
/// unlock all levels (deal 1). Once "Removeads" is 1 no banner or interstitial is shown.
/// </summary>
public class _ads_manager : MonoBehaviour
{
    public static _ads_manager Instance;

    public string bannerId, interstitialId, rewardedId;
    public string[] inAppProducts = { "remove_ads", "unlock_all_levels" };

    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded += rewardedLoaded;
        RewardBasedVideoAd.Instance.OnAdRewarded += rewardedEarned;
    }

    void OnDisable()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded -= rewardedLoaded;
        RewardBasedVideoAd.Instance.OnAdRewarded -= rewardedEarned;
    }

    void Start()
    {
        // Start comes after OnEnable, so the rewarded handlers are subscribed before the first
        // load is asked for, and its loaded event is not missed.
        request_interstitial();
        request_rewarded();
    }

    bool isAdsRemoved()
    {
        // Any value other than 1, or no key at all, counts as ads not removed.
        return PlayerPrefs.GetInt("Removeads", 0) == 1;
    }

    #region [Banner]

    public void _show_admob_Banner(AdPosition position)
    {
        show_banner(AdSize.Banner, position);
    }

    public void _show_admob_smartBanner_according_deviceSize(AdPosition position)
    {
        show_banner(AdSize.SmartBanner, position);
    }

    // A new banner takes the place of the one shown before.
    void show_banner(AdSize size, AdPosition position)
    {
        if (isAdsRemoved())
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        bannerView = new BannerView(bannerId, size, position);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        UI_Manager.instance.setBannerInfo(size + " " + position);
    }

    public void hideBanner()
    {
        if (bannerView != null)
        {
            // This only hides the banner; bannerView is kept, and the next show_banner destroys it
            // before making a new one.
            bannerView.Hide();
            UI_Manager.instance.setBannerInfo("banner hidden");
        }
    }
    #endregion

    #region [Interstitial]

    public void _level_complete_ads()
    {
        show_interstitial();
    }

    public void _level_pause_ads()
    {
        show_interstitial();
    }

    public void _level_fail_ads()
    {
        show_interstitial();
    }

    void show_interstitial()
    {
        if (isAdsRemoved())
        {
            return;
        }

        // The shown ad object is not reused: a new InterstitialAd is loaded at once for the next
        // call.
        interstitial.Show();
        request_interstitial();
    }

    void request_interstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
    #endregion

    #region [Rewarded]

    public bool isRewarded_Available()
    {
        return RewardBasedVideoAd.Instance.IsLoaded();
    }

    public void admobRewarded_unity()
    {
        if (isRewarded_Available())
        {
            RewardBasedVideoAd.Instance.Show();
        }
        else
        {
            UI_Manager.instance.noRewardedShow();
        }
    }

    void request_rewarded()
    {
        UI_Manager.instance.setRewardedStatus("Loading Video", Color.white);
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardedId);
    }

    void rewardedLoaded(object sender, EventArgs args)
    {
        UI_Manager.instance.setRewardedStatus("Video Loaded", Color.green);
    }

    void rewardedEarned(object sender, Reward reward)
    {
        GameManager.instance.rewardedVideoCompleted();
        // Asking for the next video right after the reward keeps one loading or loaded for
        // admobRewarded_unity.
        request_rewarded();
    }
    #endregion

    #region [In-app purchases]

    public void inAppDeals(int index)
    {
        // index picks the product id, 0 for remove ads and 1 for unlock all levels; an index
        // outside inAppProducts throws.
        Store.Purchase(inAppProducts[index], purchaseAnswered);
    }

    // Only a paid purchase hands on; the store has already said why one failed.
    void purchaseAnswered(string product, bool paid)
    {
        if (!paid)
        {
            return;
        }

        // Matching is by exact id string, so an answer for any other id does nothing.
        if (product == inAppProducts[0])
        {
            Prefrences.instance.purchased_RemoveAds();
            hideBanner();
            UI_Manager.instance.removeAdIcon.SetActive(false);
        }
        else if (product == inAppProducts[1])
        {
            UI_Manager.instance.unlockAllLevelBtnClicked();
            UI_Manager.instance.unlockAllLevelIcon.SetActive(false);
        }
    }
    #endregion
}
