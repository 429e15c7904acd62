/*
 * Checks the menu scene: which planet buttons open for the saved level, the page the scroll snap
 * starts on, and the rate-me, info, in-work, shop, exit and go-back popups. It also covers the
 * sound toggle, the no-ads purchase, the coin counter and flash, and the cheat buttons. Each test
 * boots a fresh Game on its own saved values and reads results through Game.Find, Game.Shown,
 * GameData and the logged analytics events.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensReachedPlanetsAndCentresTheCurrentOne()
    {
        using Game game = new Game(("lvl", 3));
        // With lvl 3, planets 0 and 1 are open and planet 2 is locked, so level 3 lies on planet
        // 1.
        Assert.True(Game.Find<Button>("Play0").interactable);
        Assert.True(Game.Find<Button>("Play1").interactable);
        Assert.False(Game.Find<Button>("Play2").interactable);
        Assert.False(Game.Shown("Lock1"));
        // The snap starts on page 1, the current planet, which is scaled to 2 while its neighbour
        // is scaled to 1.3.
        Assert.Equal(1, HorizontalScrollSnap.Inst().CurrentPage);
        Assert.Equal(2, Game.Find("Planet1").transform.localScale.x);
        Assert.Equal(1.3f, Game.Find("Planet0").transform.localScale.x, 3);
        Assert.False(Game.Shown("PopupRateMe"));
        Engine.Click("NextPlanet");
        Assert.Equal(2, HorizontalScrollSnap.Inst().CurrentPage);
        Engine.Click("LastPlanet");
        Engine.Click("NextPlanet");
        // From page 2, LastPlanet followed by NextPlanet ends on page 3.
        Assert.Equal(3, HorizontalScrollSnap.Inst().CurrentPage);
    }

    [Fact]
    public void RateMeShowsOnceOnlyPastLevelSeven()
    {
        using Game game = new Game(("lvl", 7));
        // With lvl 7 the popup shows on the first menu, but not when the menu is loaded again in
        // the same run.
        Assert.True(Game.Shown("PopupRateMe"));
        Game.Menu();
        Assert.False(Game.Shown("PopupRateMe"));
    }

    [Fact]
    public void ChoosingAPlanetPicksItsLevel()
    {
        using Game game = new Game(("lvl", 3), ("Currentlvl", 3));
        Game.Enter(1);
        Assert.Equal("main", Engine.scene);
        Assert.Equal(3, GameData.Inst().GetCurrentLvl());
        Game.Menu();
        Game.Enter(0);
        // Entering planet 0 with Currentlvl 3 sets the current level to 0. A current level of 1,
        // already on planet 0, is kept.
        Assert.Equal(0, GameData.Inst().GetCurrentLvl());
        Game.Menu();
        GameData.Inst().SaveCurrentLvl(1);
        Game.Enter(0);
        Assert.Equal(1, GameData.Inst().GetCurrentLvl());
        Game.Menu();
        Game.Enter(3);
        // Planet 3 cannot be played: the menu stays, PopupInWork shows, and the current level
        // remains 1.
        Assert.Equal("menu", Engine.scene);
        Assert.True(Game.Shown("PopupInWork"));
        Assert.Equal(1, GameData.Inst().GetCurrentLvl());
    }

    [Fact]
    public void SoundButtonSwitchesTheSoundOffAndClicksAreHeard()
    {
        using Game game = new Game();
        Engine.Click("Sound");
        Assert.False(GameData.Inst().GetVolume());
        Assert.Equal("volumeOff", Game.Find<Button>("Sound").image.sprite.name);
        Assert.Equal(0, SoundsSource.Inst().audioSource.volume);
        Assert.Equal(0, SoundsSource.Inst().mainAudioSource.volume);
        // With the sound off both sources are at volume 0, yet the click was still sent as one
        // one-shot.
        Assert.Equal(1, SoundsSource.Inst().audioSource.oneShots);
        Engine.Click("Sound");
        // Switching the sound back on restores the music volume to 0.6.
        Assert.Equal(0.6f, SoundsSource.Inst().mainAudioSource.volume);
    }

    [Fact]
    public void ShopOpensLoggedAndCloses()
    {
        using Game game = new Game();
        Engine.Click("InfoButton");
        Engine.Click("ShopButton");
        Assert.True(Game.Shown("Shop"));
        // Opening the shop hides the info popup it was opened from, and logs one Shop_Visited.
        Assert.False(Game.Shown("PopupInfo"));
        Assert.Equal(1, Game.Count("Shop_Visited"));
        Engine.Click("ShopClose");
        Assert.False(Game.Shown("Shop"));
    }

    [Fact]
    public void InfoAndInWorkPopupsOpenAndClose()
    {
        using Game game = new Game();
        Engine.Click("InfoButton");
        Assert.True(Game.Shown("PopupInfo"));
        Engine.Click("PopupInfoClose");
        Assert.False(Game.Shown("PopupInfo"));
        Engine.Click("InWorkButton");
        Assert.True(Game.Shown("PopupInWork"));
        Engine.Click("PopupInWorkClose");
        Assert.False(Game.Shown("PopupInWork"));
    }

    [Fact]
    public void BuyingNoAdsChangesNothingUntilTheStoreCompletesIt()
    {
        using Game game = new Game();
        Engine.Click("BuyNoAds");
        // Without approval, the click leaves GetNoADS true and the button shown.
        Assert.True(GameData.Inst().GetNoADS());
        Assert.True(Game.Shown("BuyNoAds"));
        Assert.False(Game.Shown("PopupBuyOk"));
        UnityPurchasing.approveNextPurchase = true;
        Engine.Click("BuyNoAds");
        // Once approveNextPurchase is set, the second click completes the purchase: GetNoADS turns
        // false, the button hides, PopupBuyOk shows, and no revenue event is logged.
        Assert.False(GameData.Inst().GetNoADS());
        Assert.False(Game.Shown("BuyNoAds"));
        Assert.True(Game.Shown("PopupBuyOk"));
        Assert.Equal(0, Game.Count("revenue"));
    }

    [Fact]
    public void EscapeAsksToLeaveTheMenuOrTheLevel()
    {
        using Game game = new Game();
        Engine.PressKey(KeyCode.Escape);
        Assert.True(Game.Shown("PopupExit"));
        Game.Enter(0);
        Engine.PressKey(KeyCode.Escape);
        // Escape opens PopupExit on the menu and PopupGoBack in a level, and GoBackYes then
        // returns to the menu.
        Assert.True(Game.Shown("PopupGoBack"));
        Engine.Click("GoBackYes");
        Assert.Equal("menu", Engine.scene);
    }

    [Fact]
    public void ShownCoinsCountDownAndTheCoinsFlashRedTwice()
    {
        using Game game = new Game(("money", 60));
        Engine.Click("CheatCoinsMinus");
        Assert.Equal("59", Game.Find<Text>("Coins").text);
        Engine.Run(2);
        // From 60 coins the text shows 59 at once and counts down to 10 within 2 seconds, a drop
        // of 50.
        Assert.Equal("10", Game.Find<Text>("Coins").text);
        Image coins = Game.Find<Image>("CoinsImage");
        Engine.Click("CoinsImage");
        Engine.Run(0.75f);
        // The green channel drops to 0 at 0.75 seconds, returns to 1 at 1.2, drops again at 1.65,
        // and the image is white by 2.65.
        Assert.Equal(0, coins.color.g, 1);
        Engine.Run(0.45f);
        Assert.Equal(1, coins.color.g, 1);
        Engine.Run(0.45f);
        Assert.Equal(0, coins.color.g, 1);
        Engine.Run(1);
        Assert.Equal(Color.white, coins.color);
    }

    [Fact]
    public void CheatsChangeCoinsCosmonautLevelAndData()
    {
        using Game game = new Game(("money", 60));
        Engine.Click("CheatCoinsPlus");
        // CheatCoinsPlus adds 100, taking 60 to 160, and CheatResetCoins sets the money to 0.
        Assert.Equal(160, GameData.Inst().GetMoney());
        Engine.Click("CheatResetCoins");
        Assert.Equal(0, GameData.Inst().GetMoney());
        Engine.Click("CheatCosmonaut");
        Assert.Equal(1, GameData.Inst().GetCurrentCosmo());
        Engine.Click("CheatChangeLvl");
        GameLogicController logic = Game.Enter(0);
        Engine.Step();
        // CheatCosmonaut sets cosmonaut 1, which the level shows with the captain sprite after a
        // Step.
        Assert.Equal("captain", Game.Find<SpriteRenderer>("Cosmonaut0").sprite.name);
        Engine.Click("Nextlvl");
        Assert.Equal(1, logic.lvl);
        Engine.Click("Prevlvl");
        // Nextlvl moves the level from 0 to 1, and Prevlvl stores 0 as the current level.
        Assert.Equal(0, GameData.Inst().GetCurrentLvl());
        Game.Menu();
        Engine.Click("CheatChangeLvl");
        Engine.Click("CheatRemoveAll");
        // CheatRemoveAll deletes the money key, and level 0 then shows no InfoLvl.
        Assert.False(PlayerPrefs.HasKey("money"));
        Game.Enter(0);
        Engine.Step();
        Assert.False(Game.Shown("InfoLvl"));
    }
}
