// Stand-in for the Google Play Games plugin: signs in, and logs achievements, scores and the
// UIs that it is asked for, answering each as done.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("PlayGamesPlatform.Authenticate");
            authenticated = true;
            callback(true);
        }

        public void SignOut() { Debug.Log("PlayGamesPlatform.SignOut"); authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("PlayGamesPlatform.ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("PlayGamesPlatform.ReportScore " + score + " " + board);
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI() { Debug.Log("PlayGamesPlatform.ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { Debug.Log("PlayGamesPlatform.ShowLeaderboardUI"); }
    }
}
