/*
 * Posts a screenshot to Twitter through SPTwitter, which initTwitter must set up first with the
 * consumer key pair. TwitterPostScreenShot starts a coroutine that waits for the frame to finish
 * rendering, reads the screen into a texture, builds a caption and posts both.
 */
using UnityEngine;
using System.Collections;

public class TwitterManager : MonoBehaviour
{
    private static string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    private static string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

    private string FeedLinkDescription;

    public IEnumerator initTwitter()
    {
        SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
        yield return null;
    }

    IEnumerator PostScreenshot(bool isShop)
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
        tex.Apply();

        string GameScore = (UserManager.Shared.BonusScore + UserManager.Shared.GameScore).ToString();

        // A game-over post captions the combined score, e.g. 150 gives "I GOT 150Point!" followed
        // by a link. A shop post uses a fixed hashtag caption instead.
        if (!isShop)
            FeedLinkDescription = "I GOT " + GameScore + "Point!  " + System.Environment.NewLine + System.Environment.NewLine + "http://fenvora.example/redirect.php?game=donutcat";
        else
            FeedLinkDescription = " #Donutcat #Macaron #Fenvora #KickHero" + System.Environment.NewLine + System.Environment.NewLine + "My Pretty Donutcat!"+ System.Environment.NewLine+ System.Environment.NewLine + "http://fenvora.example/redirect.php?game=donutcat";

        SPTwitter.instance.Post(FeedLinkDescription, tex);

        Debug.Log("OpenTwitter");

        Destroy(tex);
    }

    public void TwitterPostScreenShot(bool isShop)
    {
        StartCoroutine(PostScreenshot(isShop));
    }
}
