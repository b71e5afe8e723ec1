/*
 * Drives the Facebook SDK. CallFBInit starts initialisation and yields until the completion
 * callback fires or about three seconds pass. CallFBFeed posts the player's combined score as a
 * feed story, but first starts a login when nobody is signed in.
 */
using UnityEngine;
using System.Collections;

public class FBManager : MonoBehaviour {

    public bool FBcomplete = false;

    public IEnumerator CallFBInit()
    {
        // Counts elapsed time so the wait gives up after just over 3 seconds even if
        // OnInitComplete never fires; callers can tell a timeout from success only by reading
        // FBcomplete.
        float _time = 0;
        FB.Init(OnInitComplete, OnHideUnity);
        while(!FBcomplete)
        {
            _time += Time.deltaTime;
            if (_time > 3f)
                break;
            yield return null;
        }

    }

    private void OnInitComplete()
    {
        FBcomplete = true;
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    void CallFBLogin() {
        FB.Login("email",LoginCallback);
    }

    void LoginCallback(FBResult result) {
        if (result.Error == null) {
            print("Logged In");
        }
        else if (!FB.IsLoggedIn) {
            print("Failed");
        }
    }

	public void CallFBFeed()
	{

        // Without a login this only starts one, so the player must call again to post.
        if (!FB.IsLoggedIn)
        {
            CallFBLogin();
            return;
        }

        string tempScore = (UserManager.Shared.BonusScore + UserManager.Shared.GameScore).ToString();

        string FeedLinkDescription = "I GOT " + tempScore + "Point!  " + System.Environment.NewLine + System.Environment.NewLine;

		 FB.Feed(
             string.Empty,
             "http://fenvora.example/redirect.php?game=donutcat",
             FeedLinkDescription,
             "#Donut Cat",
             "Catch the weird two-footed donut!",
             "http://discopandacdn.fenvora.example/DonutCat_FB_Posting_image.png",
             string.Empty,
             string.Empty,
             string.Empty,
             string.Empty,
             null,
             null);

	}
}
