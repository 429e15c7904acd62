/*
 * Checks what booting leaves in place and what survives a restart: the logo's art and sound, the
 * switch to the menu, the analytics and FB counters, the singletons, and the GameData values read
 * back after Engine.Quit and a second Game.Boot on the same prefs file. Each test builds a fresh
 * Game, whose Dispose restores the console and deletes that file.
 */
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootShowsTheLogoThenOpensTheMenuWithTheSingletons()
    {
        using Game game = new Game(1.5f);
        // The 1.5 second boot stops while the logo is still up. The 2.5 seconds run afterwards
        // bring the total to 4, the length of a default boot, and by then the menu is open.
        Assert.Equal("logo1", Game.Find<Image>("Logo").sprite.name);
        Assert.True(Game.Find<AudioSource>("Logo").isPlaying);
        Engine.Run(2.5f);
        Assert.Equal("menu", Engine.scene);
        Assert.Contains(Amplitude.Instance.getDeviceId(), game.log.ToString());
        // App_First_Start is logged on the first run only; SavedDataOutlivesTheRun expects none
        // after a second boot on the same prefs.
        Assert.Equal(1, Game.Count("App_First_Start"));
        Assert.Equal(0, Amplitude.Instance.userProperties["days_in_game"]);
        Assert.Equal(1, FB.activations);
        Assert.True(PlayerPrefs.HasKey("currentCosmo"));
        Assert.True(SoundsSource.Inst().mainAudioSource.isPlaying);
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.appId);
        Assert.NotNull(SingletonSettings.Inst().settings);
        Assert.NotNull(PurchaseManager.Inst());
    }

    [Fact]
    public void QuitLogsTheSessionEndAndResumeActivatesFacebook()
    {
        using Game game = new Game();
        Engine.Pause(true);
        Assert.Equal(1, FB.activations);
        // Pausing leaves FB.activations at 1 and resuming raises it to 2.
        Engine.Pause(false);
        Assert.Equal(2, FB.activations);
        Engine.Quit();
        Assert.Equal("session over", Amplitude.Instance.events.Last().name);
    }

    [Fact]
    public void SavedDataOutlivesTheRun()
    {
        using Game game = new Game();
        GameData data = GameData.Inst();
        data.SaveMoney(40);
        data.SaveCurrentLvlMaxComplete(3);
        data.SaveCurrentCosmo(2);
        data.SetNoADS(true);
        data.SetTutor(true);
        data.SetBuyCosmo("2");
        data.SetAttempsLvl(3);
        data.SetCompleteCount(3);
        Engine.Quit();
        // The new run reads only what the first run wrote to the shared prefs file, so
        // GameData.Inst() is fetched again instead of reusing the old reference.
        game.Boot();
        data = GameData.Inst();
        Assert.Equal(40, data.GetMoney());
        Assert.Equal(3, data.GetCurrentLvlMaxComplete());
        Assert.Equal(2, data.GetCurrentCosmo());
        Assert.False(data.GetNoADS());
        Assert.True(data.GetTutor());
        // SetBuyCosmo appends a slash and the id, so one call with "2" reads back "/2" and two
        // calls give "/2/2".
        Assert.Equal("/2", data.GetBuyCosmo());
        // SetAttempsLvl adds one attempt to the given level per call: one call on level 3 gives 1,
        // two calls on level 2 give 2.
        Assert.Equal(1, data.GetAttempsLvl(3));
        Assert.Equal(1, data.GetCompleteCount(3));
        Assert.Equal(0, Game.Count("App_First_Start"));
    }

    [Fact]
    public void GameDataDefaultsAndCounters()
    {
        using Game game = new Game();
        GameData data = GameData.Inst();
        Assert.True(data.GetVolume());
        Assert.True(data.GetNoADS());
        Assert.False(data.GetRateMeShow());
        Assert.Equal(-1, data.GetRVCosmo(1));
        data.SaveCurrentLvlMaxComplete(5);
        Assert.Equal(5, data.GetCurrentLvl());
        data.SaveCurrentLvlMaxComplete(6);
        // The current level follows the first saved maximum of 5, but a later maximum of 6 leaves
        // it at 5.
        Assert.Equal(5, data.GetCurrentLvl());
        data.SetAttempsLvl(2);
        data.SetAttempsLvl(2);
        Assert.Equal(2, data.GetAttempsLvl(2));
        data.SetBuyCosmo("2");
        data.SetBuyCosmo("2");
        Assert.Equal("/2/2", data.GetBuyCosmo());
        data.RemoveAll();
        Assert.False(data.GetFirstStartGame());
        Assert.Equal(0, data.GetMoney());
    }

    [Fact]
    public void StoredSoundOffSilencesTheLogoAndTheMenu()
    {
        using Game game = new Game(1.5f, ("isVolume", 1));
        // A stored isVolume of 1 reads as sound off, while a missing key reads as on, so the logo
        // audio never starts.
        Assert.False(Game.Find<AudioSource>("Logo").isPlaying);
        Engine.Run(2.5f);
        Assert.Equal("volumeOff", Game.Find<Button>("Sound").image.sprite.name);
        Assert.Equal(0, SoundsSource.Inst().mainAudioSource.volume);
    }
}
