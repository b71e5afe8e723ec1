/*
 * Posts to Facebook through the SPFacebook singleton and shares screenshots through an Android
 * share intent. Start subscribes to its init, auth and post events before calling Init, and
 * OnDestroy removes the same three handlers. Login state is mirrored in the static IsAuntificated
 * flag, which the init and auth callbacks set and LogOut clears. PostMessage checks it and, when
 * it is false, only starts the login, so posting needs a second call.
 */
using UnityEngine;
using System.Collections;

public class FBManagerNative : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this component and is shared by every instance.
    /// </summary>
    static bool IsAuntificated = false;

    void Awake()
    {
    }
    void Start()
    {
        SA_Singleton<SPFacebook>.instance.OnInitCompleteAction += OnInit;
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction += OnAuth;
        SA_Singleton<SPFacebook>.instance.OnPostingCompleteAction += OnPost;
        SA_Singleton<SPFacebook>.instance.Init();
    }

    void OnDestroy()
    {
        SA_Singleton<SPFacebook>.instance.OnInitCompleteAction -= OnInit;
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction -= OnAuth;
        SA_Singleton<SPFacebook>.instance.OnPostingCompleteAction -= OnPost;
    }

    void OnInit()
    {
        if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            IsAuntificated = true;
        }
    }

    void OnAuth(FBResult result)
    {
        if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            IsAuntificated = true;
        }
        else
        {
            Debug.Log("Failed to log in");
        }
    }

    public IEnumerator PostFBScreenshot()
    {
        Debug.Log("FBScreenshot");
        // ReadPixels copies the rendered frame, so the capture waits until rendering for this
        // frame is done.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        AndroidSocialGate.StartShareIntent("Share Intent", "share", tex, "facebook.katana");
        Destroy(tex);
    }

    /// <summary>
    /// Toggles the login: logs in with email and publish permissions when not authenticated,
    /// otherwise logs out.
    /// </summary>
    void Connect()
    {
        if (!IsAuntificated)
        {
            SA_Singleton<SPFacebook>.instance.Login("email,publish_actions");
        }
        else
        {
            LogOut();
        }
    }


    void LogOut()
    {
        IsAuntificated = false;
        SA_Singleton<SPFacebook>.instance.Logout();
    }

    void OnPost(FBPostResult res)
    {
        if (res.IsSucceeded)
        {
            Debug.Log("Posting complete");
            Debug.Log("Posy id: " + res.PostId);
        }
        else
        {
            Debug.Log("Oops, post failed, something was wrong");
        }
    }


    public void PostMessage()
    {
        if (!IsAuntificated)
        {
            Connect();
            return;
        }

        // Same score text as the other sharing paths: the combined game and bonus score.
        string tempScore = (UserManager.Shared.BonusScore + UserManager.Shared.GameScore).ToString();

        string FeedLinkDescription = "I GOT " + tempScore + "Point!  " + System.Environment.NewLine + System.Environment.NewLine;

        SA_Singleton<SPFacebook>.instance.Post(string.Empty, "http://fenvora.example/redirect.php?game=donutcat", FeedLinkDescription,
            "#Donut Cat", "Catch the weird two-footed donut!", "http://discopandacdn.fenvora.example/DonutCat_FB_Posting_image.png", string.Empty,
            string.Empty, string.Empty);
    }
}
