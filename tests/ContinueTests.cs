/*
 * Tests the continue popup offered after a crash past 500 points: paying coins for it, watching a
 * rewarded ad for it, and the ad cooldown timer that a sleep during a pause or a restart shortens.
 * Each test boots a player to the title through Game, which steps frames, clicks and waits, then
 * asserts on scene objects, the shared UserManager, GameDataManager and MenuAdsTimer, and the
 * engine log. Later steps in a test rely on what earlier ones left on those singletons, such as a
 * raised price or a running cooldown, so the steps must keep their order.
 */
using System;
using UnityEngine;
using Xunit;
using static InGameState.GameState;

public class ContinueTests
{
    /// <summary>
    /// Ends with the popup up: a run past 500 points crashes, up to two seconds pass until
    /// E_GAME_CONTINUE, then 0.7 seconds more before anything reads or clicks it.
    /// </summary>
    static void ToContinuePopup()
    {
        Game.PlayPastTheBeerAndCrash();
        Game.Until(E_GAME_CONTINUE, 2);
        Game.Do("wait 0.7");
    }

    [Fact]
    public void ContinueForCoinsTakesThePriceAndTheNextCostsMore()
    {
        Game.ToTitle();
        ToContinuePopup();
        UserManager user = UserManager.Shared;
        int coins = user.CoinCount;
        // The coin button shows UI_BTN_BG7 here; the second popup, where a click takes no coins,
        // shows UI_BTN_BG9 at alpha 0.7.
        Assert.Contains("ContinueBtn/ContinueBG sprite UI_BTN_BG7", Game.Do("show"));
        Game.Do("wait 1");
        // The count reads 3 at 0.7 seconds into the popup and 2 a second later.
        Assert.Equal("2", Game.Find<UILabel>("CountDown").text);
        Game.Do("click ContinueBtn");
        // The first continue costs 100, taken from both the in-memory count and the saved coins.
        Assert.Equal(coins - 100, user.CoinCount);
        Assert.Equal(coins - 100, GameDataManager.Shared.GetCoin());
        Assert.EndsWith("E_SFX_USECOIN", Game.Played);
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);
        Assert.False(Game.Active("Continue"));
        // The continued cat keeps isCon and half alpha at one second, and has lost both by 3.1
        // seconds.
        Assert.True(Game.Cat.isCon);
        Game.Do("wait 1");
        Assert.Equal(0.5f, Game.Find<SpriteRenderer>("CatAni").color.a);
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);
        Game.Do("wait 2.1");
        Assert.False(Game.Cat.isCon);
        Assert.Equal(1f, Game.Find<SpriteRenderer>("CatAni").color.a);

        // A second crash: the popup now asks 200 after one paid continue, and its count is back at
        // 3.
        Game.Until(E_GAME_STOP, 15);
        Game.Until(E_GAME_CONTINUE, 2);
        Game.Do("wait 0.7");
        Assert.Equal("200", Game.Find<UILabel>("ContinueLabel").text);
        Assert.Equal("3", Game.Find<UILabel>("CountDown").text);
        string popup = Game.Do("show");
        Assert.Contains("ContinueBtn/ContinueBG sprite UI_BTN_BG9", popup);
        Assert.Equal(0.7f, Game.Find<UIPanel>("ContinueBtn").alpha);
        coins = user.CoinCount;
        // At that price the click takes no coins and only plays the tap sound; the countdown keeps
        // running, which Game.CountDown shows as 3, 2, 1, 0 in turn.
        Game.Do("click ContinueBtn");
        Assert.EndsWith("E_SFX_TAP", Game.Played);
        Assert.Equal(coins, user.CoinCount);
        Assert.Equal(E_GAME_CONTINUE, Game.State.eGameState);
        Assert.StartsWith("3210", Game.CountDown());
    }

    [Fact]
    public void AnAdGivesTheContinueAndStartsTheCooldown()
    {
        Game.ToTitle();
        ToContinuePopup();
        Assert.Contains("Continue/AD sprite UI_BTN_BG8", Game.Do("show"));
        // Clicking AD disables every collider ButtonManager holds; three seconds later all are
        // enabled again.
        Game.Do("click AD");
        Assert.All(ButtonManager.instance._col, c => Assert.False(c.enabled));
        Game.Do("wait 0.2");
        Assert.Contains("TJPlacement.RequestContent continueButton\n", Game.Log);
        // The pattern lets any lines fall between showing and hiding the preloader, but the
        // rewarded video must be shown after HidePreloader.
        Assert.Matches("ShowPreloader Loading\n(.*\n)*.*HidePreloader\nAdvertisement.Show rewardedVideoZone", Game.Log);
        Assert.Contains("Analytics.CustomEvent WatchAD", Game.Log);
        Assert.False(AndroidNativeUtility.PreloaderShown);
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);
        Assert.True(Game.Cat.isCon);
        // The ad continue is counted once and sets AdsEnable false, which starts the cooldown.
        Assert.Equal(1, UserManager.Shared.ContinuedCount);
        Assert.Equal(1, UserManager.Shared.isContinued);
        Assert.False(MenuAdsTimer.Shared.AdsEnable);
        Game.Do("wait 3");
        Assert.All(ButtonManager.instance._col, c => Assert.True(c.enabled));

        Game.Until(E_GAME_STOP, 15);
        Game.Until(E_GAME_CONTINUE, 2);
        Game.Do("wait 0.7");
        // The coin price is still 100: an ad continue does not raise it.
        Assert.Equal("100", Game.Find<UILabel>("ContinueLabel").text);
        string popup = Game.Do("show");
        // While the cooldown runs, the AD button shows UI_BTN_BG9 with the minutes left, 02, and
        // seconds from 00 to 59.
        Assert.Contains("Continue/AD sprite UI_BTN_BG9", popup);
        Assert.Contains("Continue/AD/Min label \"02\"", popup);
        Assert.Matches("Continue/AD/Sec label \"[0-5][0-9]\"", popup);
        // A click during the cooldown shows no second ad and leaves the popup up.
        Game.Do("click AD", "wait 1");
        Assert.Equal(E_GAME_CONTINUE, Game.State.eGameState);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Game.Log, "Advertisement.Show rewardedVideoZone"));

        // By 180 more seconds the cooldown has ended, and the next popup, reached by GoStart and a
        // run past 500 points, offers the ad as UI_BTN_BG8 again.
        Game.Do("wait 180");
        Assert.True(MenuAdsTimer.Shared.AdsEnable);
        Game.Do("click GoStart", "wait 0.5");
        Game.Until(E_GAME_NORMAL, 5);
        Game.Dodge(20, () => UserManager.Shared.GameScore >= 500);
        Game.Until(E_GAME_CONTINUE, 15);
        Assert.Contains("Continue/AD sprite UI_BTN_BG8", Game.Do("wait 0.7", "show"));
    }

    [Fact]
    public void PauseSchedulesTheReminderAndResumeTakesTheSleepOffTheCooldown()
    {
        string dir = Game.ToTitle();
        MenuAdsTimer.Shared.SetTimer();
        MenuAdsTimer.Shared.StartTimer();
        Game.StartRun();
        Game.Do("pause", "wait 0.6");
        Assert.Equal(E_GAME_PAUSE, Game.State.eGameState);
        Assert.True(Game.Active("Pause") && Game.Active("Resume"));
        // Pausing schedules local notification 1 with 259200; resuming cancels it.
        Assert.Equal(259200, LocalNotification.Scheduled[1]);

        // A hundred seconds asleep.
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.AddSeconds(-100).ToBinary().ToString());
        // Cooldown left in seconds; the range below allows one extra tick while the step runs.
        int left = MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second;
        Game.Do("resume");
        Assert.False(LocalNotification.Scheduled.ContainsKey(1));
        Assert.InRange(left - (MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second), 100, 101);
        // Resume takes the sleep off the cooldown and resets LastPlayTime to "0".
        Assert.Equal("0", PlayerPrefs.GetString("LastPlayTime"));
        Game.Do("click Resume");
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);
        Assert.False(Game.Active("Pause"));

        // A second run of the same start: the GameState kept from the first one resumes too.
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6", "click ToMain", "wait 1");
        Game.StartRun();
        Game.Do("pause");
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.AddSeconds(-20).ToBinary().ToString());
        left = MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second;
        Game.Do("resume");
        Assert.InRange(left - (MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second), 20, 21);

        Game.Do("pause");
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.AddSeconds(-30).ToBinary().ToString());
        left = MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second;
        // Booting again on the same folder still takes the 30 seconds off; the bound of 37 leaves
        // room for the six seconds ToTitle waits, which also tick the cooldown.
        Game.ToTitle(dir);
        Assert.InRange(left - (MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second), 30, 37);
        Assert.False(MenuAdsTimer.Shared.AdsEnable);

        // A sleep longer than the time left ends the running cooldown.
        Game.Do("pause");
        left = MenuAdsTimer.Shared.Minute * 60 + MenuAdsTimer.Shared.Second;
        // Five seconds further back than the time left, so the sleep overruns the cooldown.
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.AddSeconds(-left - 5).ToBinary().ToString());
        Game.Do("resume", "wait 1");
        Assert.True(MenuAdsTimer.Shared.AdsEnable);
    }

    [Fact]
    public void TheCooldownEndsOneTickAfterZeroAndASleepLongerThanItEndsIt()
    {
        Game.ToTitle();
        MenuAdsTimer timer = MenuAdsTimer.Shared;
        // With two seconds left, Second is 0 after two seconds yet AdsEnable is still false; only
        // the next tick sets it.
        timer.Minute = 0;
        timer.Second = 2;
        timer.StartTimer();
        Game.Do("wait 2");
        Assert.Equal(0, timer.Second);
        Assert.False(timer.AdsEnable);
        Game.Do("wait 1");
        Assert.True(timer.AdsEnable);

        timer.SetTimer();
        // SetSleepTime stores a time first, then LastPlayTime is overwritten to 200 seconds ago,
        // so AwakeGetSleepTime sees a 200-second sleep against the fresh SetTimer cooldown.
        timer.SetSleepTime();
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.AddSeconds(-200).ToBinary().ToString());
        timer.AwakeGetSleepTime();
        Assert.True(timer.AdsEnable);
    }
}
