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

    /// <summary>
    /// Each resume from pause counts as another app open. Pausing itself sends nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            Playhaven.requestAppOpen();
        }
    }

    public void SendContentMoreGames()
    {
        Playhaven.sendContentRequest("more_games", true, true);
    }
}
