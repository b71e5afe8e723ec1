/*
 * Covers start-up, sound settings and the title screen, driving the game through Game's text
 * commands and checking its scenes, the log and SoundManager state. Game.Start and Game.ToTitle
 * return the save folder, and passing it back restarts on the same saved files, which lets a test
 * check that scores and settings persist.
 */
using Xunit;

public class StartUpTests
{
    [Fact]
    public void StartUpLoadsTheTitleAndASecondStartReadsTheSavedFiles()
    {
        // Start opens in CIScene; the 6-second wait then reaches the title in TestScene.
        string dir = Game.Start();
        Assert.Contains("scene CIScene", Game.Do("show"));
        string title = Game.Do("wait 6", "show");
        Assert.Contains("scene TestScene", title);
        Assert.Contains("UI Root/GameInfoObj/HighScoreLabel label \"0\"", title);
        Assert.Contains("UI Root/Start sprite UI_BTN_Start", title);
        Assert.Contains("UI Root/Logo sprite UI_Logo", title);
        // Each of these service calls must be logged during start-up.
        foreach (string call in new[] { "PlayGamesPlatform.Authenticate", "SPTwitter.Init", "Advertisement.Initialize", "AndroidInAppPurchaseManager.loadStore" })
            Assert.Contains(call, Game.Log);

        GameDataManager.Shared.SetBestScore(321);
        // Restarting on the same folder must read the saved best score. A tap and one second are
        // enough here to show 321 on the title.
        Game.Start(dir);
        Assert.Contains("HighScoreLabel label \"321\"", Game.Do("tap", "wait 1", "show"));
    }

    [Fact]
    public void MusicAndSoundSettingsHoldAcrossARestart()
    {
        string dir = Game.ToTitle();
        // Turns both music and sound off from the option panel.
        Game.Do("click MenuButton", "wait 1", "click OptionButton", "click MusicButton", "click SoundButton");
        Assert.False(SoundManager.Shared.BGMState);
        Assert.Equal(0f, SoundManager.Shared.BGM_Source.volume);

        // After a restart on the same folder, both settings stay off and the sound volume stays 0.
        Game.ToTitle(dir);
        Assert.False(SoundManager.Shared.BGMState);
        Assert.False(SoundManager.Shared.SFXState);
        Assert.Equal(0f, SoundManager.Shared.SFX_Source.volume);
        string option = Game.Do("click MenuButton", "wait 1", "click OptionButton", "wait 0.1", "show");
        Assert.Contains("Option/MusicButton/BGMOff sprite UI_Icon_Off", option);

        // Turning music back on restores the music volume to 1.
        Game.Do("click MusicButton");
        Assert.True(SoundManager.Shared.BGMState);
        Assert.Equal(1f, SoundManager.Shared.BGM_Source.volume);
    }

    [Fact]
    public void TitleMenusPanelsAndLinksWork()
    {
        Game.ToTitle();
        Game.Do("click MenuButton", "wait 1");
        // The second argument names the failing button in the assertion message.
        foreach (string b in new[] { "OptionButton", "GooglePlayButton", "FacebookButton", "MoreGamesButton" }) Assert.True(Game.Active(b), b);
        Game.Do("click MenuButton", "wait 0.1");
        Assert.False(Game.Active("OptionButton"));

        Game.Do("click EveryPlayButton", "wait 1");
        Assert.True(Game.Active("RECButton") && Game.Active("CameraButton"));
        Game.Do("click EveryPlayButton", "wait 0.1");
        Assert.False(Game.Active("RECButton"));

        // Each link or service button only logs its call, so the log order is checked.
        Game.Do("click MenuButton", "wait 1", "click FacebookButton", "click MoreGamesButton", "click GooglePlayButton", "click LeaderB", "click AchivementB");
        Assert.Contains("Application.OpenURL: https://www.facebook.com/examplegamepage\nAnalytics.CustomEvent FanPage", Game.Log);
        Assert.Contains("Playhaven.sendContentRequest more_games", Game.Log);
        Assert.Contains("PlayGamesPlatform.ShowLeaderboardUI\nPlayGamesPlatform.ShowAchievementsUI", Game.Log);
        // A second GooglePlay click closes its leaderboard and achievement buttons.
        Game.Do("click GooglePlayButton");
        Assert.False(Game.Active("LeaderB"));

        // Opening the credits switches the music to the credit track, and closing them brings back
        // the title track.
        Game.Do("click OptionButton", "wait 0.1", "click CreditButton");
        Assert.True(Game.Active("CreditText"));
        Assert.Equal("E_BGM_CREDIT", SoundManager.Shared.BGM_Source.clip.name);
        Game.Do("click CloseCredit", "click OptionBackButton");
        Assert.False(Game.Active("CreditText") || Game.Active("OptionBackButton"));
        Assert.Equal("E_BGM_MAINTITLE", SoundManager.Shared.BGM_Source.clip.name);

        // The command runner does not know Back and just reports it, so no quit popup opens;
        // Escape opens it.
        Assert.Equal("unknown key: Back\n", Game.Do("key Back").Replace("\r", ""));
        Assert.False(Game.Active("QuitPopUp"));
        Game.Do("key Escape");
        Assert.True(Game.Active("QuitPopUp"));
        Game.Do("click No");
        Assert.False(Game.Active("QuitPopUp"));
        Game.Do("key Escape", "click Yes");
        // Answering Yes requests the engine to quit.
        Assert.True(UnityEngine.Engine.QuitRequested);
    }
}
