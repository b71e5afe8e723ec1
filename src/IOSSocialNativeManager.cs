/*
 * Sets up the iOS social path. Init waits for FBManager's timed Facebook initialisation,
 * PostFBScreenshot captures the rendered screen and hands it with a score caption to
 * IOSSocialManager's Facebook post, and PostFB defers to the feed post.
 */
using UnityEngine;
using System.Collections;

public class IOSSocialNativeManager : MonoBehaviour
{
    public FBManager _fbManager;

    void Awake()
    {
        // The object hides itself on wake, and Unity won't start coroutines on an inactive object
        // until something activates it again.
        gameObject.SetActive(false);
    }

    public IEnumerator Init()
    {
        yield return StartCoroutine(_fbManager.CallFBInit());
        Debug.Log("Complete");
    }
    
    public IEnumerator PostFBScreenshot(int GameScore)
    {
        yield return new WaitForEndOfFrame();

        string FeedLinkDescription = "DONUTCAT I GOT "+GameScore+"Point!  "+System.Environment.NewLine+System.Environment.NewLine + "http://fenvora.example/redirect.php?game=donutcat";
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        ISN_Singleton<IOSSocialManager>.instance.FacebookPost(FeedLinkDescription, null, tex);
        Destroy(tex);
        
    }
    
    public void PostFB()
    {
        _fbManager.CallFBFeed();
    }
}
