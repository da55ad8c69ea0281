using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Ads and Play Games on the object tagged "Ads": banner, interstitial, rewarded videos, leaderboard
/// and achievements. One instance lives across scene loads and holds the best Hunter score.
/// </summary>
public class Ads : MonoBehaviour
{
    public static Ads instance;

    public BannerView bannerView;
    public InterstitialAd interstitial;
    public string bannerId = "YOUR_BANNER_ID";
    public string interstitialId = "YOUR_INTERSTITIAL_ID";
    public string zoneId = "rewardedVideo";
    public int totalHunter;
    public bool videoToCash, videoToSave;

    void Awake()
    {
        // The copy that a reloaded menu brings goes at once, so every lookup finds the first one.
        if (instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        totalHunter = PlayerPrefs.GetInt("TotalHunter");

        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Hide();

        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowVideoRewared()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(zoneId, options);
    }

    /// <summary>
    /// Hands the result to the scene that asked: the menu's Test, or ManagerCity with the cash or save
    /// reward. The flag that was used is cleared.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        if (SceneManager.GetActiveScene().name != "City")
        {
            videoToCash = false;
            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("HandleShowResultBalls", result);
            return;
        }

        ManagerCity mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        switch (result)
        {
            case ShowResult.Finished:
                mc.textResult.text = "Great!!! \n You win 500 Blockycash";
                mc.videoCompleted = true;
                break;
            case ShowResult.Skipped:
                mc.textResult.text = "Video was skipped";
                break;
            case ShowResult.Failed:
                mc.textResult.text = "Video failed to show.";
                break;
        }

        if (videoToCash)
        {
            videoToCash = false;
            mc.StartCoroutine(mc.ResultVideoCash());
        }

        if (videoToSave)
        {
            videoToSave = false;
            mc.StartCoroutine(mc.ResultVideoSave());
        }
    }

    public void Interestitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void AddScore()
    {
        Social.ReportScore(totalHunter, GPGSIds.leaderboard_hunter_cup, (bool success) => { });
    }

    /// <summary>
    /// Unlocks each achievement whose count of creatures caught is reached: 1, 5, 10, 15 and 20.
    /// </summary>
    public void AchievementsControl(int caught)
    {
        if (caught >= 1)
            Social.ReportProgress(GPGSIds.achievement_rookie, 100, (bool success) => { });
        if (caught >= 5)
            Social.ReportProgress(GPGSIds.achievement_amateur, 100, (bool success) => { });
        if (caught >= 10)
            Social.ReportProgress(GPGSIds.achievement_pro, 100, (bool success) => { });
        if (caught >= 15)
            Social.ReportProgress(GPGSIds.achievement_expert, 100, (bool success) => { });
        if (caught >= 20)
            Social.ReportProgress(GPGSIds.achievement_master, 100, (bool success) => { });
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }
}
