/*
 * Drives the main scene through Game.Enter and Game.Play. It checks what a level builds, how a tap
 * launches a cosmonaut, how a crash, a cosmonaut leaving the area or the train passing ends in
 * PopupLose, and what a win saves and unlocks. Most tests store isTutor 1 so the tutorial does not
 * hold the train; TutorialStopsTheTrainUntilTheTap leaves it unset to check that hold. The saved
 * lvl and Currentlvl values choose the level Enter starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Reads the module's current speedRocket, which tests expect to be 0 while the tutorial holds
    /// the train and 0.5 after the first step.
    /// </summary>
    static float Speed(GameObject module) => module.GetComponent<Rocket>().speedRocket;

    [Fact]
    public void LevelStartBuildsTheTrainSpinsThePlanetAndShowsTheLevel()
    {
        using Game game = new Game(("lvl", 3), ("Currentlvl", 3), ("isTutor", 1));
        // With lvl and Currentlvl both 3, LevelText reads LEVEL 4, so the shown number is the
        // stored one plus one.
        GameLogicController logic = Game.Enter(1);
        Assert.Equal("earth1", logic.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("rookie", Game.Find<SpriteRenderer>("Cosmonaut0").sprite.name);
        Assert.Equal(new[] { "Cosmonaut0", "Cosmonaut1", "Cosmonaut2" }, Engine.Active().Where(o => o.GetComponent<Cosmonaut>() != null).Select(o => o.name));
        Assert.Equal(5, logic.listRocketModul.Count);
        // A flipped head sprite is what Game.Aimed reads as a train moving left.
        Assert.True(logic.listRocketModul[0].GetComponent<SpriteRenderer>().flipX);
        // Five modules spaced 0.45 apart put the last module 1.8 to the right of the head,
        // compared to 3 decimals.
        Assert.Equal(4 * 0.45f, logic.listRocketModul[4].transform.position.x - logic.listRocketModul[0].transform.position.x, 3);
        Assert.True((logic.transform.rotation * Vector3.up).x < 0);
        // There is one marker per stage. SetStage(2, 2, 4) leaves only the first marker yellow,
        // while SetStage(4, 2, 4) turns the first two green and the last yellow.
        Assert.Equal(new[] { Color.green, Color.yellow, Color.white }, Game.Find("Markers").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().color));
        Assert.Equal("LEVEL 4", Game.Find<Text>("LevelText").text);
        Assert.Equal(1, Game.Event("Level_Start")["attempt_num"]);
        Assert.True(Game.Shown("TopArt1"));
        Assert.Equal("0", Game.Find<Text>("CoinsText").text);
        Engine.Step();
        // The speed is checked only after a Step, because it reads 0.5 once a frame has run.
        Assert.Equal(0.5f, Speed(logic.listRocketModul[0]));
    }

    [Fact]
    public void StageMarkersMarkTheFirstAndLastLevels()
    {
        using Game game = new Game();
        Game.Enter(0);
        StageLvl stages = Game.Find<StageLvl>("Stages");
        stages.SetStage(2, 2, 4);
        Engine.Step();
        Assert.Equal(new[] { Color.yellow, Color.white, Color.white }, Game.Find("Markers").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().color));
        stages.SetStage(4, 2, 4);
        Engine.Step();
        Assert.Equal(new[] { Color.green, Color.green, Color.yellow }, Game.Find("Markers").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().color));
    }

    [Fact]
    public void EpisodeOfALevelOutsideEveryPlanetIsTheFirst()
    {
        using Game game = new Game();
        GameLogicController logic = Game.Enter(0);
        logic.lvl = 6;
        // Level 6 falls in episode 2, while level 40, beyond every planet's range, falls back to
        // episode 0.
        Assert.Equal(2, logic.GetCurrentEpisod());
        logic.lvl = 40;
        Assert.Equal(0, logic.GetCurrentEpisod());
    }

    [Fact]
    public void TapLaunchesTheWaitingCosmonautAndReadiesTheNext()
    {
        using Game game = new Game(("lvl", 2), ("Currentlvl", 2), ("isTutor", 1));
        Game.Enter(1);
        Engine.Click("ButtonStart");
        Cosmonaut first = Game.Find<Cosmonaut>("Cosmonaut0");
        Assert.True(first.isGo);
        // A null parent after the tap shows the launched cosmonaut has been detached; the third
        // cosmonaut is already scaled to 0.6.
        Assert.Null(first.transform.parent);
        Assert.True(first.transform.position.y > 1.2f);
        Assert.Equal(0.6f, Game.Find("Cosmonaut2").transform.localScale.x);
    }

    [Fact]
    public void TheHeadCrashesACosmonaut()
    {
        using Game game = new Game(("isTutor", 1));
        GameLogicController logic = Game.Enter(0);
        // Steps until the head module's x reaches -0.15 before tapping, so the launched cosmonaut
        // meets the head.
        while (logic.listRocketModul[0].transform.position.x < -0.15f)
        {
            Engine.Step();
        }
        Engine.Click("ButtonStart");
        Engine.Run(0.5f);
        Assert.True(Game.Find<Cosmonaut>("Cosmonaut0").isCrash);
        Assert.True(Game.Shown("PopupLose"));
    }

    [Fact]
    public void SavingEveryCosmonautWinsAndBuildsTheNextLevel()
    {
        using Game game = new Game(("lvl", 2), ("Currentlvl", 2), ("isTutor", 1));
        GameLogicController logic = Game.Enter(1);
        Assert.True(Game.Play());
        Assert.Equal("win", Game.Event("Level_End")["result"]);
        // Winning level 2 adds one to its complete count and 10 coins, and raises the highest
        // completed level to 3.
        Assert.Equal(1, GameData.Inst().GetCompleteCount(2));
        Assert.Equal(10, GameData.Inst().GetMoney());
        Assert.Equal(3, GameData.Inst().GetCurrentLvlMaxComplete());
        Assert.Equal(5, logic.listRocketModul.Count);
        // CoinsText and LevelText change only after a further 0.5 seconds.
        Engine.Run(0.5f);
        Assert.Equal("10", Game.Find<Text>("CoinsText").text);
        Assert.Equal("LEVEL 4", Game.Find<Text>("LevelText").text);
    }

    [Fact]
    public void WinningAPlanetsLastLevelOpensTheNextPlanet()
    {
        using Game game = new Game(("lvl", 1), ("Currentlvl", 1), ("isTutor", 1));
        Game.Enter(0);
        Assert.True(Game.Play());
        Engine.Step();
        Assert.Equal("menu", Engine.scene);
        // Level 1 ends planet 0 here, so after one Step the win returns to the menu and unlocks
        // planet 1.
        Assert.Equal(1, Game.Event("Planet_Unlock")["planet_id"]);
        Assert.True(Game.Find<Button>("Play1").interactable);
    }

    [Fact]
    public void ACosmonautLeavingThePlayAreaLosesOnceAndRetryRebuilds()
    {
        using Game game = new Game(("isTutor", 1));
        Game.Enter(0);
        Engine.Click("ButtonStart");
        Engine.Run(1);
        Assert.True(Game.Shown("PopupLose"));
        Assert.Equal("lose", Game.Event("Level_End")["result"]);
        // Losing requests a banner, and Retry destroys it.
        Assert.Contains("AdMob: banner YOUR_ADMOB_BANNER_AD_UNIT_ID requested", game.log.ToString());
        Engine.Run(10);
        // Ten more seconds add no second Level_End, so a loss is logged once.
        Assert.Equal(1, Game.Count("Level_End"));
        Engine.Click("Retry");
        Assert.False(Game.Shown("PopupLose"));
        Assert.Contains("AdMob: banner destroyed", game.log.ToString());
        Assert.Equal(2, Game.Event("Level_Start")["attempt_num"]);
        // Retry rebuilds level 0's train of 3 modules and logs attempt 2.
        Assert.Equal(3, GameLogicController.Inst().listRocketModul.Count);
        Engine.Click("ButtonStart");
        Engine.Run(1);
        Engine.Click("Exit");
        // Exit during the second attempt logs Surrender with level 0 and returns to the menu.
        Assert.Equal(0, Game.Event("Surrender")["level_num"]);
        Assert.Equal("menu", Engine.scene);
    }

    [Fact]
    public void TheTrainLeavingUnfinishedLosesAndPlaysTheInterstitialOnceTheAdTimerFired()
    {
        using Game game = new Game(("lvl", 1), ("Currentlvl", 1), ("isTutor", 1));
        Game.Enter(0);
        // Seventeen seconds with no tap let the train pass, ending the level with 0 cosmonauts
        // saved.
        Engine.Run(17);
        Assert.True(Game.Shown("PopupLose"));
        Assert.Equal(0, Game.Event("Level_End")["spacemen_complete_count"]);
        // Replace drops carriage returns so the two-line failure message matches on either line
        // ending.
        Assert.Contains("Ads: no ad network, video not shown\nAdManager_Failed", game.log.ToString().Replace("\r", ""));
        Assert.True(SoundsSource.Inst().mainAudioSource.isPlaying);
    }

    [Fact]
    public void HidingTheLosePopupWithAdsBoughtNeedsNoBanner()
    {
        using Game game = new Game(("isTutor", 1), ("isBuyNoAds", 1));
        Game.Enter(0);
        Engine.Click("ButtonStart");
        Engine.Run(1);
        Engine.Click("Retry");
        Assert.False(Game.Shown("PopupLose"));
        // With isBuyNoAds stored, losing and retrying log nothing from AdMob.
        Assert.DoesNotContain("AdMob", game.log.ToString());
    }

    [Fact]
    public void TutorialStopsTheTrainUntilTheTap()
    {
        using Game game = new Game();
        GameLogicController logic = Game.Enter(0);
        // Click reports false for ButtonStart right after entering the level while the tutorial is
        // on.
        Assert.False(Engine.Click("ButtonStart"));
        Engine.Run(3);
        Assert.All(logic.listRocketModul, m => Assert.Equal(0, Speed(m)));
        // After 3 seconds every module has speed 0, and the second module sits at x 0 when rounded
        // to one decimal.
        Assert.Equal(0, logic.listRocketModul[1].transform.position.x, 1);
        Engine.Run(0.6f);
        // Tap1 is shown 3.6 seconds after the level starts.
        Assert.True(Game.Shown("Tap1"));
        Engine.Click("ButtonStart");
        Assert.False(Game.Shown("TapHint"));
        // The tap marks the tutorial done, and the win moves the level from 0 to 1.
        Assert.True(GameData.Inst().GetTutor());
        Assert.True(Game.Play());
        Assert.Equal(1, logic.lvl);
    }

    [Fact]
    public void SmallViewsCountFramesAnimateArtAndFitTheCamera()
    {
        using Game game = new Game();
        Engine.Run(8);
        Assert.True(Game.Find<Animation>("Bubble").isPlaying);
        Assert.NotEqual(1, Game.Find("Star").transform.rotation.w);
        Game.Enter(0);
        // For a 1080 by 1920 screen, 550 × 1920 / 1080 / 200 is about 4.889, matched to 3
        // decimals.
        Assert.Equal(550f * 1920 / 1080 / 200, Camera.main.orthographicSize, 3);
        Engine.Run(2.5f);
        // Both FPS texts reading 30.0 show that frames advance at a steady 30 per second.
        Assert.Equal("30.0", Game.Find<Text>("FpsCurrent").text);
        Assert.Equal("30.0", Game.Find<Text>("FpsMin").text);
    }
}
