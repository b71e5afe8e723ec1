using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections;


public class GPGSMgr : MonoBehaviour
{

#if UNITY_IPHONE
    [DllImport ("__Internal")]
    private static extern void _ReportAchievement(string achievementID, float progress);
#endif

    public string[] IDiOS;
    public string[] IDAndroid;
    
    private static GPGSMgr _shared;

    void Awake()
    {
        _shared = this;
    }

    public IEnumerator InitGPGS()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
        SignIn();
        yield return null;
    }

    public bool IsSignIn()
    {
        return Social.localUser.authenticated;
    }

    public bool SignIn()
    {
        if (IsSignIn())
        {
            SignOut();
            return false;
        }
        else
        {
            bool result = false;

            Social.localUser.Authenticate((bool success) =>
            {
                result = success;
            });
            return result;
        }
    }
    public void SignOut()
    {
        if (Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
        }
    }

    public void ShowLeaderboard()
    {
        if (IsSignIn())
        {
            Social.ShowLeaderboardUI();
        }
        else
            SignIn();
    }
    public void ShowAchievement()
    {
        if (IsSignIn())
        {
            Social.ShowAchievementsUI();
        }
        else
            SignIn();
    }

    public void ArchievementProgress(int index)
    {
#if UNITY_IPHONE
        string[] ids = IDiOS;
#else
        string[] ids = IDAndroid;
#endif
        Social.ReportProgress(ids[index], 100.00, (bool result) =>
        {
            if (result)
            {
                Debug.Log("Successfully reported achievement progress");
            }
            else
            {
                Debug.Log("Failed to report achievement");
            }
        });

    }

    public void LeaderboardProgress(long Score)
    {
        Social.ReportScore(Score, "YOUR_LEADERBOARD_ID", null);
    }
}
