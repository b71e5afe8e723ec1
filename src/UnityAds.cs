/*
 * initUnityAds builds the SDK log level from the inspector flags and turns on test mode only in
 * debug builds. ShowContent waits until the placement is ready, then hides the preloader and calls
 * ShowAd. ShowAd replaces an empty placement with zoneID, and only that zone gets HandleShowResult
 * as its callback. A finished rewarded ad runs AdsReward, which looks up scene objects by name to
 * resume play, counts the continue, restarts the menu ad timer, restores the audio volumes and
 * sends an analytics event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;
/// <summary>
/// Initializes Unity Ads, shows video ads and grants a continue when a rewarded ad finishes.
/// </summary>
public class UnityAds : MonoBehaviour
{
    private static string gameID = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// An empty placement is mapped to this zone, and it is the only zone whose finished ad grants
    /// a reward.
    /// </summary>
    public static string zoneID = "rewardedVideoZone";

    public static string StageResult = "stageResult";
    public bool disableTestMode;
    public bool showInfoLogs;
    public bool showDebugLogs;
    public bool showWarningLogs = true;
    public bool showErrorLogs = true;

    // Initialize the Ads listener and service:
    public IEnumerator initUnityAds()
    {
        if (Advertisement.isInitialized)
        {
            Debug.LogWarning("Unity Ads is already initialized.");
            yield break;
        }

        // The level starts at NONE and each flag ORs in one level. With the default flags only
        // warnings and errors are logged.
        Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
        if (showInfoLogs) Advertisement.debugLevel |= Advertisement.DebugLevel.INFO;
        if (showDebugLogs) Advertisement.debugLevel |= Advertisement.DebugLevel.DEBUG;
        if (showWarningLogs) Advertisement.debugLevel |= Advertisement.DebugLevel.WARNING;
        if (showErrorLogs) Advertisement.debugLevel |= Advertisement.DebugLevel.ERROR;

        // Example: in a debug build with disableTestMode false, test mode is enabled. A non-debug
        // build always initializes with test mode disabled.
        bool enableTestMode = Debug.isDebugBuild && !disableTestMode;
        Debug.Log(string.Format("Initializing Unity Ads for game ID {0} with test mode {1}...", gameID, enableTestMode ? "enabled" : "disabled"));
        Advertisement.Initialize(gameID, enableTestMode);
        // Yields one frame only; it does not wait for initialization to complete.
        yield return null;
    }

    // Show the default ad once it is ready:
    public void SimpleShowAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    private IEnumerator ShowAdWhenReady()
    {
        // Polls once per frame with no timeout until the default ad is ready.
        while (!Advertisement.isReady())
        {
            yield return null;
        }
        Advertisement.Show();
    }

    IEnumerator ReadyAd(string placementId = "")
    {
        // With no network the coroutine returns immediately and shows nothing.
        if (Application.internetReachability == NetworkReachability.NotReachable) yield break;
        // Polls once per frame with no timeout until this placement is ready.
        while (!Advertisement.isReady(placementId))
        {
            yield return null;
        }
        AndroidNativeUtility.HidePreloader ();
        ShowAd(placementId);
    }

    public void ShowContent(string placementId)
    {
        StartCoroutine(ReadyAd (placementId));
    }

    public void ShowAd(string placementId = "")
    {
        ShowOptions options = new ShowOptions();

        // Example: ShowAd("") shows zoneID with the reward callback attached, while any other
        // placement is shown without a callback and grants nothing.
        if (string.IsNullOrEmpty(placementId)) placementId = zoneID;
        // Only the rewarded zone grants a continue when its ad finishes.
        if (placementId == zoneID) options.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, options);
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only Finished grants the continue; Skipped and Failed are only logged.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                AdsReward(); 
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        // Saves the time scale and sets it to zero to pause the game. It waits one frame so the ad
        // can begin showing, loops while it is showing, then restores the saved value.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }

    public void AdsReward()
    {
        // Needs active objects named Cat, GameState and CatAni in the scene; only the Continue
        // lookup is checked for null.
        GameObject.Find ("Cat").GetComponent<InGameCat>().isCon = true;

        // Each finished rewarded ad increments both counters by one.
        UserManager.Shared.isContinued++;
        UserManager.Shared.ContinuedCount++;

        GameObject continueUI = GameObject.Find ("Continue");
        if(continueUI!=null)
            continueUI.SetActive (false);

        GameObject.Find ("GameState").GetComponent<InGameState> ().eGameState  = InGameState.GameState.E_GAME_NORMAL;
        GameObject.Find ("CatAni").GetComponent<Animator> ().Play ("CatRun");

        // SetTimer runs before StartTimer, so the timer starts from a freshly set value.
        MenuAdsTimer.Shared.SetTimer();
        MenuAdsTimer.Shared.StartTimer();

        // Restores the BGM and SFX volumes from the saved enable settings.
        SoundManager.Shared.SetVolBGMSound(GameDataManager.Shared.isEnableBGM ());
        SoundManager.Shared.SetVolSFXSound(GameDataManager.Shared.isEnableSFX ());

        // The reported score is game score plus bonus; for example, 120 plus 30 sends 150.
        int score = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
        string eventName = "WatchAD";
        Dictionary<string, object> eventValue = new Dictionary<string, object>() {
            { "Score", score },
        };
        Analytics.CustomEvent(eventName, eventValue);
    }
}
