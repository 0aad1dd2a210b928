// Stand-in for AdsInAppManager, the ad and store-link service: it prints what would be shown.
// A rewarded video is ready unless rewardedVideoReady says not; watching it pays on the garage screen.
using UnityEngine;

public class AdsInAppManager : MonoBehaviour
{
    public bool rewardedVideoReady = true;
    static AdsInAppManager instance = null;

    void Awake()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ShowIntersitialAds()
    {
        Debug.Log("Ads: interstitial ad shown");
    }

    public void showRateUs()
    {
        Debug.Log("Ads: store page to rate the game");
    }

    public void showMoreApps()
    {
        Debug.Log("Ads: store page of more games");
    }

    public void PrivacyPolicyButtonPressed()
    {
        Debug.Log("Ads: privacy policy page");
    }

    public bool isRewardedVideoAvailable()
    {
        return rewardedVideoReady;
    }

    public void showRewardedVideo()
    {
        if (!rewardedVideoReady)
            return;
        Debug.Log("Ads: rewarded video watched");
        FindObjectOfType<ModifyTukTukManager>().userCompletedRewardedVideo();
    }
}
