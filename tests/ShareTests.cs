/*
 * Tests the screen recording, face camera, Facebook and Twitter buttons by clicking them and
 * reading the Everyplay state, the sprites printed by show and the plugin calls written to the
 * engine log.
 */
using UnityEngine;
using Xunit;
using static InGameState.GameState;

public class ShareTests
{
    [Fact]
    public void RecordingShowsThroughTheRunAndTheShareButtonUploadsIt()
    {
        Game.ToTitle();
        Game.Do("click EveryPlayButton", "wait 1", "click RECButton");
        Assert.True(Everyplay.IsRecording());
        Assert.Contains("EveryPlayButtons/RECButton sprite UI_BTN_EveryPlay_REC_On", Game.Do("show"));
        Assert.True(Game.Active("RECShow"));
        // The second click stops recording and hides RECShow; the third turns it back on so the
        // run below is recorded.
        Game.Do("click RECButton");
        Assert.False(Everyplay.IsRecording() || Game.Active("RECShow"));
        Game.Do("click RECButton");

        Game.StartRun();
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6");
        // After the game over the share button blinks, swapping its normal sprite every half
        // second; either phase may come first.
        Assert.True(Game.Active("isRecorded") && Game.Active("RECShow"));
        UIButton share = Game.Find<UIButton>("EveryShareButton");
        string blinks = share.normalSprite;
        Game.Do("wait 0.5");
        blinks += " " + share.normalSprite;
        Game.Do("wait 0.5");
        blinks += " " + share.normalSprite;
        Assert.True(blinks == "UI_BTN_BG UI_BTN_BG_On UI_BTN_BG" || blinks == "UI_BTN_BG_On UI_BTN_BG UI_BTN_BG_On", blinks);

        int score = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
        // Sharing stops recording and sets the score metadata just before the sharing modal;
        // within 0.1 seconds the upload completes and EveryRECState is cleared.
        Game.Do("click EveryShareButton");
        Assert.False(Everyplay.IsRecording());
        Assert.Contains("Everyplay.SetMetadata Score=" + score + "\nEveryplay.ShowSharingModal", Game.Log);
        Game.Do("wait 0.1");
        Assert.Contains("Upload Complete", Game.Log);
        Assert.False(UserManager.Shared.EveryRECState);
        Game.Do("click EveryShareButton", "click StreamButton");
        // The added newline lets a last log line match, and the newline right after Show keeps
        // ShowSharingModal out, so 2 means the second share and StreamButton each called Show.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Game.Log + "\n", "Everyplay.Show\n").Count);
    }

    [Fact]
    public void TheFaceCamAsksForPermissionOnceThenTogglesTheSession()
    {
        Game.ToTitle();
        // The first camera click asks for permission and the session starts within 0.1 seconds;
        // later clicks toggle it off and on without asking again.
        Game.Do("click EveryPlayButton", "wait 1", "click CameraButton");
        Assert.Contains("Everyplay.FaceCamRequestRecordingPermission", Game.Log);
        Game.Do("wait 0.1");
        Assert.True(Everyplay.FaceCamIsSessionRunning());
        Assert.Contains("CameraButton sprite UI_BTN_EveryPlay_Camera_On", Game.Do("show"));
        Game.Do("click CameraButton", "wait 0.1");
        Assert.False(Everyplay.FaceCamIsSessionRunning());
        Assert.Contains("CameraButton sprite UI_BTN_EveryPlay_Camera_Off", Game.Do("show"));
        Game.Do("click CameraButton", "wait 0.1");
        Assert.True(Everyplay.FaceCamIsSessionRunning());
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Game.Log, "FaceCamRequestRecordingPermission"));
    }

    [Fact]
    public void FacebookSignsInThenPostsTheScoreAndTwitterPostsAScreenshot()
    {
        Game.ToTitle();
        Game.StartRun();
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6");
        int score = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
        // With no login yet, the first click only logs in with email and publish_actions; the
        // second posts the score text with the game's link.
        Game.Do("click FacebookSButton");
        Assert.Contains("SPFacebook.Login email,publish_actions", Game.Log);
        Assert.DoesNotContain("SPFacebook.Post", Game.Log);
        Game.Do("click FacebookSButton");
        Assert.Contains("SPFacebook.Post http://fenvora.example/redirect.php?game=donutcat I GOT " + score + "Point!", Game.Log);
        Assert.Contains("Posting complete", Game.Log);

        // Twitter posts the same score text, with the link logged after the post call.
        Game.Do("click TwitterButton");
        Assert.Contains("SPTwitter.Post I GOT " + score + "Point!", Game.Log);
        Assert.Contains("http://fenvora.example/redirect.php?game=donutcat", Game.Log.Substring(Game.Log.IndexOf("SPTwitter.Post")));
    }
}
