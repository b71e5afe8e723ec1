using UnityEngine;

public class PHManager : MonoBehaviour
{
    public string androidAppToken;
    public string androidAppSecret;
    public string iosAppToken;
    public string iosAppSecret;

    public void Awake()
    {
        Playhaven.init(androidAppToken, androidAppSecret);
        Playhaven.requestAppOpen();
    }

    bool isPaused;

    /// <summary>
    /// Each resume from pause counts as another app open. Pausing itself sends nothing, nor does
    /// the unpause that the engine sends at start-up.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false && isPaused)
        {
            Playhaven.requestAppOpen();
        }
        isPaused = pauseStatus;
    }

    public void SendContentMoreGames()
    {
        Playhaven.sendContentRequest("more_games", true, true);
    }
}
