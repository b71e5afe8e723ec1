/*
 * Plays whole runs through the Game helper, from the title to the end: the intro and scrolling,
 * lane flips and pickups, idle achievements, the crash paths to the fish, the continue popup or
 * the rating popup, the game-over box and its buttons, and the stage-result ad. Each test starts a
 * player in a new folder; some first raise a counter, through GameDataManager or the static
 * InGameState.GameDoneCount, so a single run reaches a threshold. Assertions read scene objects by
 * name, UserManager and GameDataManager values, played sounds and the engine log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static InGameState.GameState;

public class RunTests
{
    [Fact]
    public void StartSlidesTheTitleAwayAndTheWorldScrollsThroughStages()
    {
        Game.ToTitle();
        // Start plays E_SFX_START and enters E_GAME_INTRO on the click itself; the run proper
        // begins within five seconds.
        Game.Do("click Start");
        Assert.EndsWith("E_SFX_START", Game.Played);
        Assert.Equal(E_GAME_INTRO, Game.State.eGameState);
        Game.Until(E_GAME_NORMAL, 5);
        Assert.Contains("nextState:E_GAME_INTRO\n", Game.Log);
        Assert.True(Game.Active("Donut"));
        Assert.True(Game.Cat.isSurp);
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);
        Game.Dodge(1);
        Assert.False(Game.Active("Logo") || Game.Active("Start"));

        // Tree3 falling 1.4 to 1.7 units in half a second puts the scroll at about 2.8 to 3.4
        // units a second.
        Transform tree = GameObject.Find("Tree3").transform;
        float y = tree.position.y;
        Game.Dodge(0.5f);
        Assert.InRange(y - tree.position.y, 1.4f, 1.7f);
        Game.Dodge(1.5f);
        // After three seconds of play the score passes 20, the stage speed passes 3 and the music
        // pitch rises above 1.
        int score = int.Parse(Game.Find<UILabel>("ScoreLabel").text);
        Assert.True(score > 20, "score " + score);
        Assert.True(Game.State.Stage.speed > 3.0f);
        Assert.True(SoundManager.Shared.BGM_Source.pitch > 1f);
        // An active block sits in the left pool at exactly x = -0.97.
        Assert.Contains(GameObject.Find("LBlocks").GetComponent<InGameCollectionBlock>().Blocks, b => b.activeSelf && b.transform.position.x == -0.97f);
    }

    [Fact]
    public void PlayFlipsTheCatAndCollectsCoinsItemsAndBeer()
    {
        Game.ToTitle();
        Game.StartRun();
        // Each tap flips the lane: the first puts the cat on the right at x 0.32, the second back
        // on the left at -0.19.
        Game.Do("tap", "wait 0.1");
        Assert.Equal(InGameCat.CatPosition.E_CAT_RIGHT, Game.Cat.eCatPosition);
        Assert.Equal(0.32f, Game.Cat.transform.position.x);
        Game.Do("tap", "wait 0.1");
        Assert.Equal(-0.19f, Game.Cat.transform.position.x);

        UserManager user = UserManager.Shared;
        // Dodge stops at the first frame with 5 or more coins, and that frame finds 10 with
        // BonusL3 showing; the same check at 100 finds 111 and BonusR1.
        Game.Dodge(10, () => user.GameCoin >= 5);
        Assert.Equal(10, user.GameCoin);
        Assert.True(Game.Active("BonusL3"));
        Game.Dodge(10, () => user.GameCoin >= 100);
        Assert.Equal(111, user.GameCoin);
        Assert.Equal(111, user.CoinCount);
        Assert.True(Game.Active("BonusR1"));
        // Past 500 points BonusR0 shows, the camera wobbles and the music switches to
        // E_BGM_ALCHOL.
        Game.Dodge(10, () => user.GameScore >= 500);
        Assert.True(Game.Active("BonusR0"));
        Assert.True(Game.Find<MenuStageWobble>("Main Camera").RotateState);
        Assert.Equal("E_BGM_ALCHOL", SoundManager.Shared.BGM_Source.clip.name);

        // The bonus score is a positive multiple of 10.
        Assert.True(user.BonusScore >= 10 && user.BonusScore % 10 == 0);
        Assert.True(Game.Active("BonusL2") || Game.Active("BonusR2"));
        Assert.Equal(E_GAME_NORMAL, Game.State.eGameState);

        // A cool tap from the right lane: an obstacle on the cat's side just ahead pays too.
        Game.Dodge(10, () => Game.Cat.eCatPosition == InGameCat.CatPosition.E_CAT_RIGHT && Game.ObstacleAhead(1f));
        // A tap with an obstacle under a unit ahead in the right lane adds 10 to RealScore and one
        // to the combo.
        float real = user.RealScore;
        int combo = user.ComboStack;
        Game.Do("tap");
        Assert.Equal(real + 10, user.RealScore);
        Assert.Equal(combo + 1, user.ComboStack);
    }

    [Fact]
    public void IdleAchievementsAfterOneAndThreeMinutesWithoutATouch()
    {
        Game.ToTitle();
        // Idle at the title: nothing by 59 seconds, achievement_0 at 100 by 61, achievement_1 by
        // 181.
        Game.Do("wait 59");
        Assert.DoesNotContain("achievement_0 ", Game.Log);
        Game.Do("wait 2");
        Assert.Contains("ReportProgress achievement_0 100", Game.Log);
        Game.Do("wait 120");
        Assert.Contains("ReportProgress achievement_1 100", Game.Log);
    }

    [Fact]
    public void ACrashWithFewPointsBringsTheFishAndTheGameOverBox()
    {
        string dir = Game.ToTitle();
        Game.StartRun();
        // One tap at once runs the cat into the first block, which counts as a first-block death.
        Game.Do("tap");
        Game.Until(E_GAME_STOP, 10);
        Assert.Equal(1, GameDataManager.Shared.GetconDeadCount());
        // Under 500 points the crash goes straight to the fish, with no continue popup.
        Game.Do("wait 0.75");
        Assert.Equal(E_GAME_FISH, Game.State.eGameState);
        Assert.False(Game.Active("Continue"));

        Game.Until(E_GAME_OVER, 5);
        Assert.False(Game.Active("Cat"));
        string box = Game.Do("wait 0.6", "show");
        // The box shows the run score plus the bonus, and as the first game it is also a new
        // record.
        int score = UserManager.Shared.GameScore + UserManager.Shared.BonusScore;
        Assert.Contains("Over/EndScoreLabel label \"" + score + "\"", box);
        Assert.Contains("Over/NewRecord", box);
        Assert.Equal(1, GameDataManager.Shared.GetDeadCount());
        Assert.Equal(score, GameDataManager.Shared.GetBestScore());
        Assert.Equal(1, GameDataManager.Shared.GetRecordCount());
        // The trailing spaces keep an id such as achievement_1 from matching a longer one such as
        // achievement_15.
        foreach (string id in new[] { "achievement_2 ", "achievement_15 ", "ReportScore " + score })
            Assert.Contains(id, Game.Log);
        Assert.Contains("E_SFX_FEAT1,E_SFX_FEAT2", Game.Played);

        // Booting again on the same folder shows the best score and the coins were saved.
        Game.ToTitle(dir);
        Assert.Equal(score, GameDataManager.Shared.GetBestScore());
        Assert.Equal(UserManager.Shared.CoinCount, GameDataManager.Shared.GetCoin());
    }

    [Fact]
    public void ACrashWithMoreThan500PointsOffersTheContinueCountdown()
    {
        Game.ToTitle();
        Game.PlayPastTheBeerAndCrash();
        // This crash is not counted as a first-block death, so the streak stays at 0.
        Assert.Equal(0, GameDataManager.Shared.GetconDeadCount());
        // At 0.7 seconds the state is still E_GAME_STOP; the popup follows within one more second,
        // counting from 3 at a price of 100.
        Game.Do("wait 0.7");
        Assert.Equal(E_GAME_STOP, Game.State.eGameState);
        Game.Until(E_GAME_CONTINUE, 1);
        Game.Do("wait 0.5");
        Assert.Equal("3", Game.Find<UILabel>("CountDown").text);
        Assert.Equal("100", Game.Find<UILabel>("ContinueLabel").text);
        // Left alone, the count runs out and the fish follows.
        Assert.StartsWith("3210", Game.CountDown());
        Assert.Equal(E_GAME_FISH, Game.State.eGameState);
    }

    [Fact]
    public void CloseOnTheContinuePopupBringsTheFishAtOnce()
    {
        Game.ToTitle();
        Game.PlayPastTheBeerAndCrash();
        Game.Until(E_GAME_CONTINUE, 2);
        // CloseBtn skips the rest of the count: the fish starts on the click, and the popup is
        // gone half a second later.
        Game.Do("wait 0.5", "click CloseBtn");
        Assert.Equal(E_GAME_FISH, Game.State.eGameState);
        Game.Do("wait 0.5");
        Assert.False(Game.Active("Continue"));
    }

    [Fact]
    public void TheFirstBlockStreakCountsFirstBlockCrashesAndEndsOnAnyOther()
    {
        Game.ToTitle();
        // Two first-block deaths counted ahead, so this run's makes three, which reports
        // achievement_8 but not achievement_9.
        GameDataManager.Shared.conDeadCountPlus();
        GameDataManager.Shared.conDeadCountPlus();
        Game.StartRun();
        Game.Do("tap");
        Game.Until(E_GAME_STOP, 10);
        Assert.Equal(3, GameDataManager.Shared.GetconDeadCount());
        Assert.Contains("ReportProgress achievement_8 ", Game.Log);
        Assert.DoesNotContain("achievement_9 ", Game.Log);

        Game.Until(E_GAME_OVER, 5);
        // GoStart on the box starts the next run without the title; that run, with no tap, crashes
        // on a later block and resets the streak to 0.
        Game.Do("wait 0.6", "click GoStart", "wait 0.1");
        Assert.False(Game.Active("Start"));
        Game.Until(E_GAME_NORMAL, 5);
        Game.Until(E_GAME_STOP, 15);
        Assert.Equal(0, GameDataManager.Shared.GetconDeadCount());
    }

    [Fact]
    public void AnAdShowsAtEveryFifthGameOverAfterTheFirst()
    {
        Game.ToTitle();
        // With GameDoneCount at 4, the first game over here shows no stageResult ad; the second,
        // which leaves the count at 6, shows one.
        InGameState.GameDoneCount = 4;
        Game.StartRun();
        Game.Until(E_GAME_OVER, 20);
        Assert.DoesNotContain("Advertisement.Show stageResult", Game.Log);
        Game.Do("wait 0.6", "click GoStart", "wait 0.5");
        Game.Until(E_GAME_OVER, 20);
        Assert.Contains("Advertisement.Show stageResult", Game.Log);
        Assert.Equal(6, InGameState.GameDoneCount);
        Assert.DoesNotContain("Exception", Game.Log);
    }

    [Fact]
    public void AMirroredPatternSwapsItsSidesAndLeavesTheTableAsItIs()
    {
        Game.ToTitle();
        GameDataManager data = GameDataManager.Shared;
        // Key -1 holds a one-line pattern in each table; both getters return it with its sides
        // swapped on each of two calls, while the stored line stays (0, 9).
        data.patternDic[-1] = new System.Collections.Generic.List<BlockLine> { new BlockLine(0, 9) };
        data.feverPatternDic[-1] = new System.Collections.Generic.List<BlockLine> { new BlockLine(1, 9) };
        for (int call = 0; call < 2; call++)
        {
            Assert.Equal(new BlockLine(9, 0), data.GetPattern(-1)[0]);
            Assert.Equal(new BlockLine(9, 1), data.GetFeverPattern(-1)[0]);
        }
        Assert.Equal(new BlockLine(0, 9), data.patternDic[-1][0]);
    }

    /// <summary>Ten more deaths counted, then a run (from the title, or again from the box) that
    /// ends in the eleventh.</summary>
    static void DieToTheRatingPopup(bool fromTheBox)
    {
        for (int i = 0; i < 10; i++) GameDataManager.Shared.DeadCountPlus();
        if (fromTheBox) Game.Do("click GoStart", "wait 0.5");
        else Game.StartRun();
        // The popup comes in place of E_GAME_OVER, so the wait is for E_GAME_RATING.
        Game.Until(E_GAME_RATING, 20);
    }

    [Fact]
    public void EveryEleventhDeathShowsTheRatingPopupInsteadOfTheBox()
    {
        Game.ToTitle();
        DieToTheRatingPopup(false);
        // The rating popup shows instead of the box; Yes opens the rating page and the thanks
        // popup, and OK then brings the box.
        Game.Do("wait 0.6");
        Assert.True(Game.Active("RatePopUp"));
        Assert.False(Game.Active("Over"));
        Game.Do("click YesButton");
        Assert.Contains("Application.OpenURL: http://studio.example/redirect.php?game=donutcat", Game.Log);
        Assert.True(Game.Active("ThanksPopUp") && !Game.Active("RatePopUp"));
        Game.Do("click OKThxButton", "wait 0.6");
        Assert.True(Game.Active("Over"));
        Assert.True(GameDataManager.Shared.isEnableRate());
    }

    [Fact]
    public void RemindShowsTheBoxAndAsksAgainWhileNoAsksNeverAgain()
    {
        Game.ToTitle();
        DieToTheRatingPopup(false);
        Game.Do("wait 0.6", "click RemindButton", "wait 0.6");
        Assert.True(Game.Active("Over") && !Game.Active("RatePopUp"));
        // Remind leaves isEnableRate false, so another eleventh death opens the popup again.
        Assert.False(GameDataManager.Shared.isEnableRate());

        DieToTheRatingPopup(true);
        Game.Do("wait 0.6", "click NoButton", "wait 0.6");
        Assert.True(Game.Active("Over"));
        // No sets it true, as Yes does, and the eleventh death after that shows the plain box.
        Assert.True(GameDataManager.Shared.isEnableRate());

        for (int i = 0; i < 10; i++) GameDataManager.Shared.DeadCountPlus();
        Game.Do("click GoStart", "wait 0.5");
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6");
        Assert.True(Game.Active("Over") && !Game.Active("RatePopUp"));
    }

    [Fact]
    public void AfterTheBoxToMainGoesToTheTitleAndReStartSavesCoinsAndFadesOut()
    {
        Game.ToTitle();
        Game.StartRun();
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6", "click ToMain", "wait 1");
        // ToMain returns to the title in E_GAME_MENU with just one GameState and one TreeManager
        // in the scene.
        Assert.True(Game.Active("Start") && Game.Active("Logo"));
        Assert.Equal(E_GAME_MENU, Game.State.eGameState);
        Assert.Single(Engine.SceneOrder(), go => go.name == "GameState");
        Assert.Single(Engine.SceneOrder(), go => go.name == "TreeManager");

        Game.StartRun();
        Game.Dodge(10, () => UserManager.Shared.GameCoin >= 5);
        Game.Until(E_GAME_OVER, 20);
        Game.Do("wait 0.6");
        int coins = UserManager.Shared.CoinCount;
        // ReStart saves the coins, and its load of ResultScene logs that the scene couldn't be
        // loaded.
        Game.Do("click ReStart", "wait 0.5");
        Assert.Equal(coins, GameDataManager.Shared.GetCoin());
        Assert.Contains("Scene 'ResultScene' couldn't be loaded", Game.Log);
    }
}
